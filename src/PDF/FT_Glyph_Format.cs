/*
 * Glyph format tags; FT_GLYPH_FORMAT_NONE is 0 and every other member has its own large nonzero
 * value.
 */
namespace Evneno.PDF
{
    internal enum FT_Glyph_Format
    {
        FT_GLYPH_FORMAT_NONE = 0,
        FT_GLYPH_FORMAT_COMPOSITE = 1668246896,
        FT_GLYPH_FORMAT_BITMAP = 1651078259,
        FT_GLYPH_FORMAT_OUTLINE = 1869968492,
        FT_GLYPH_FORMAT_PLOTTER = 1886154612,
    }
}
