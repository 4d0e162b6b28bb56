namespace Evneno.PDF
{

internal class FT_GlyphLoader
{
  public FT_GlyphLoader () {
  }

  /* memory for all sub-objects */
  internal FT_Memory memory ;

  /* current max values across all sub-objects */
  internal uint   max_points ;
  internal uint   max_contours ;
  internal uint   max_subglyphs ;

  /* tell wether the 'extra' points are used or ignored */
  internal bool  use_extra ;

  /// <summary>
  /// bbase and current are separate load records.
  /// </summary>
  internal FT_GlyphLoad       bbase = new FT_GlyphLoad() ;
  internal FT_GlyphLoad       current = new FT_GlyphLoad() ;

  internal object             other ;    /* used by hinter module */
} ;
}
