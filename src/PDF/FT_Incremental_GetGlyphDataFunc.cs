/*
 * Delegate type fetching a glyph's data by index from an incremental source into adata.
 */
namespace Evneno.PDF
{
    internal delegate int FT_Incremental_GetGlyphDataFunc(object incremental, uint glyph_index, FT_Data adata);
}
