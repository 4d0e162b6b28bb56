/*
 * Delegate type writing a glyph's bounding box into the given box object.
 */
namespace Evneno.PDF
{
    internal delegate void FT_Glyph_GetBBoxFunc(FT_Glyph glyph, FT_BBox abbox);
}
