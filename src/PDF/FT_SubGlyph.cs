namespace Evneno.PDF
{
/*************************************************************************/
/*                                                                       */
/* <Struct>                                                              */
/*    FT_SubGlyph                                                        */
/*                                                                       */
/* <Description>                                                         */
/*    The subglyph is a glyph that appears in a compound glyph (an       */
/*    glyph in the 'glyf' table that is composed of sub-glyphs).  They   */
/*    contain information on how the subglyph should be transformed,     */
/*    used, etc.                                                         */
/*                                                                       */
/*    This structure is never exported to client applications, so we     */
/*    keep it as a C object, as the structure's size is not important    */
/*    then.                                                              */
/*                                                                       */
internal class FT_SubGlyph
{
  public FT_SubGlyph ()
  {
  }

  internal int      index ;

  internal ushort   flags ;
  internal int      arg1 ;
  internal int      arg2 ;

  /// <summary>
  /// Each subglyph starts with its own matrix, so transforms are never shared between subglyphs.
  /// </summary>
  internal FT_Matrix   transform = new FT_Matrix() ;
} ;
}
