/*
 * Delegate type transforming a slot by a matrix and delta for a renderer.
 */
namespace Evneno.PDF
{
    internal delegate int FT_Renderer_TransformFunc(FT_Renderer renderer, FT_GlyphSlot slot, FT_Matrix matrix, FT_Vector delta);
}
