namespace Evneno.PDF
{
  /*************************************************************************/
  /*                                                                       */
  /* <Struct> FT_ServiceCache                                              */
  /*                                                                       */
  /* <Description>                                                         */
  /*    A simple structure used to store pointers to service structures    */
  /*    used by various FreeType 2 modules. These are used to implement    */
  /*    a very simple service mechanism.                                   */
  /*                                                                       */
  /* <Fields>                                                              */
  /*    postscript_name :: used by the PostScript name service.            */
  /*                                                                       */
  /*    multi_masters   :: used by the multiple-masters service.           */
  /*                                                                       */
  /*    glyph_dict      :: used by the glyph dict table service.           */
  /*                                                                       */
  /*    pfr_metrics     :: used by the pfr font driver module.             */
  /*                                                                       */
  /*    winfnt          :: used by the winfonts table service.             */
  /*                                                                       */

internal class FT_ServiceCache
{
	internal object service_POSTSCRIPT_FONT_NAME ;
	internal object service_MULTI_MASTERS;
	internal object service_GLYPH_DICT;
	internal object service_PFR_METRICS ;
	internal object service_WINFNT ;

}
}
