namespace Evneno.PDF
{
  /*************************************************************************/
  /*                                                                       */
  /* <Struct>                                                              */
  /*    FT_Incremental_Interface                                           */
  /*                                                                       */
  /* <Description>                                                         */
  /*    A structure used to hold the base address and useful function      */
  /*    pointers to perform incremental font loading within FreeType.      */
  /*                                                                       */
  /*    This is useful when an application is able to provide prefetch    */
  /*    info to avoid re-loading several faces at once.  Use (e.g.) in    */
  /*    your Type1/CID driver.                                             */
  /*                                                                       */
  /* <Fields>                                                              */
  /*    funcs   :: a table of functions pointers.  See the definitions     */
  /*               in "services/svincr.h"                                  */
  /*                                                                       */
  /*    object  :: A typeless pointer to some data used internally to      */
  /*               implement incremental font loading.                     */
  /*                                                                       */
  /* <Note>                                                                */
  /*    You need to derive it to something more complex that will keep     */
  /*    track of incremental info for directly load.                      */
  /*                                                                       */
internal class FT_Incremental_Interface
{
    internal FT_Incremental_Funcs funcs ;
    internal object oobject ;
} ;

internal class FT_Incremental_Funcs
{
    internal FT_Incremental_GetGlyphDataFunc get_glyph_data ;
    internal FT_Incremental_FreeGlyphDataFunc free_glyph_data ;
    internal FT_Incremental_GetGlyphMetricsFunc get_glyph_metrics ;

} ;
}
