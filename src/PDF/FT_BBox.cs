namespace Evneno.PDF
{
  using System ;

/*************************************************************************/
/*                                                                       */
/* <Struct>                                                              */
/*    FT_BBox                                                            */
/*                                                                       */
/* <Description>                                                         */
/*    A structure used to hold an outline's bounding box, i.e, the       */
/*    coordinates of its extrema in the horizontal and vertical          */
/*    directions.                                                        */
/*                                                                       */
/* <Fields>                                                              */
/*    xMin :: The horizontal minimum (left-most).                        */
/*                                                                       */
/*    yMin :: The vertical minimum (bottom-most).                        */
/*                                                                       */
/*    xMax :: The horizontal maximum (right-most).                       */
/*                                                                       */
/*    yMax :: The vertical maximum (top-most).                           */
/*                                                                       */
/* <Note>                                                                */
/*    The bounding box is specified with the coordinates of the lower    */
/*    left and the upper right corner.  In PostScript, those values are  */
/*    often called (llx,lly) and (urx,ury) respectively.                 */
/*                                                                       */
/*    If "yMin" is negative, this value gives the glyph's descender.     */
/*    Otherwise, the glyph doesn't descend below the baseline.           */
/*    Similarly, if "ymax" is positive, this value gives the glyph's     */
/*    ascent.                                                            */
/*                                                                       */
/*    "xMin" gives the horizontal distance from the outline's origin to  */
/*    the left edge of its bounding box.  If "xMin" is negative, the     */
/*    glyph extends to the left of the outline.                          */
/*                                                                       */
  internal class FT_BBox : FieldSetterByName
  {
    internal long xMin ;
    internal long yMin ;
    internal long xMax ;
    internal long yMax ;

    /// <summary>
    /// Ignores all names, so setting a field by name never changes the box.
    /// </summary>
    internal override void SetField ( String name, Object value, int index )
    {}
  }
}
