/*
 * Bounding box modes; UNSCALED and SUBPIXELS share value 0, so code cannot tell them apart.
 */
namespace Evneno.PDF
{
    internal enum FT_Glyph_BBox_Mode
    {
        FT_GLYPH_BBOX_UNSCALED = 0,
        FT_GLYPH_BBOX_SUBPIXELS = 0,
        FT_GLYPH_BBOX_GRIDFIT = 1,
        FT_GLYPH_BBOX_TRUNCATE = 2,
        FT_GLYPH_BBOX_PIXELS = 3,
    }
}
