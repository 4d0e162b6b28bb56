/*
 * Delegate type fetching horizontal or vertical metrics for a glyph into ametrics.
 */
namespace Evneno.PDF
{
    internal delegate int FT_Incremental_GetGlyphMetricsFunc(object incremental, uint glyph_index, bool vertical, FT_Incremental_Metrics ametrics);
}
