/*
 * Delegate type transforming a glyph by a matrix and a delta vector.
 */
namespace Evneno.PDF
{
    internal delegate void FT_Glyph_TransformFunc(FT_Glyph glyph, FT_Matrix matrix, FT_Vector delta);
}
