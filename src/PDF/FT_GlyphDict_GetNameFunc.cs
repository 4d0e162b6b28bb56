/*
 * Delegate type writing a glyph's name into a buffer with a buffer_max limit, returning an int.
 */
namespace Evneno.PDF
{
    internal delegate int FT_GlyphDict_GetNameFunc(FT_Face face, uint glyph_index, object buffer, uint buffer_max);
}
