namespace Evneno.PDF
{
  internal class FT_Glyph
  {

  public FT_Glyph ()
  {
  }

/*************************************************************************/
/*                                                                       */
/* The root glyph structure contains a given glyph image plus           */
/* transformation.  It also contains need 'format-specific' fields for   */
/* the text module which controls glyph management.                      */
/*                                                                       */
  internal FT_Library       library ;
  internal FT_Glyph_Class   clazz ;
  internal FT_Glyph_Format  format ;
  internal FT_Vector        advance = new FT_Vector() ;
  } ;
}
