namespace Evneno.PDF
{
  using System ;

  /*************************************************************************/
  /*                                                                       */
  /* <Struct>                                                              */
  /*    FT_Driver                                                          */
  /*                                                                       */
  /* <Description>                                                         */
  /*    A handle to a given FreeType font driver object.  Each font        */
  /*    driver is a used to open and manage fonts of a given format.       */
  /*                                                                       */
  /*    Each driver can support one or more glyph image types (like        */
  /*    vector outlines, bitmaps, etc.).                                   */
  /*                                                                       */
  /* <Note>                                                                */
  /*    This object model has changed since FreeType 2.1.  It is now       */
  /*    based on FT_Module objects.                                        */
  /*                                                                       */

internal class FT_Driver : FT_Module
{
    internal Object extensions ;    /* extensions registered with this driver, if any */
    internal FT_GlyphLoader glyph_loader ;
    internal FT_List faces_list = new FT_List() ;
}
}
