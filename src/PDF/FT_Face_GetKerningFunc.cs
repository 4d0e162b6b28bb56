/*
 * Delegate type writing the kerning between two glyph indices into a vector.
 */
namespace Evneno.PDF
{
    internal delegate int FT_Face_GetKerningFunc(FT_Face face, uint left_glyph, uint right_glyph, FT_Vector kerning);
}
