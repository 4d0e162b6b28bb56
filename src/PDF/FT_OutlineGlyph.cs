namespace Evneno.PDF
{
using System;

  /*************************************************************************/
/*                                                                       */
/* <Type>                                                                */
/*    FT_OutlineGlyph                                                    */
/*                                                                       */
/* <Description>                                                         */
/*    A handle to an object used to model an outline glyph image.  This  */
/*    is a sub-class of FT_Glyph, and a pointer to FT_OutlineGlyphRec.   */
/*                                                                       */
/* <Note>                                                                */
/*    Since the physical outline is now part of the glyph slot for       */
/*    outlines, this glyph image type is less useful than it was in      */
/*    "early" FreeType2.  It is still very useful within environments    */
/*    composed of several faces.                                         */
/*                                                                       */
internal class FT_OutlineGlyph : FT_Glyph
{
    internal FT_Outline     outline = new FT_Outline() ;
    } ;
}
