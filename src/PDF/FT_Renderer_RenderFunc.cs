/*
 * Delegate type rendering a glyph slot with a mode and origin, returning an int.
 */
namespace Evneno.PDF
{
    internal delegate int FT_Renderer_RenderFunc(FT_Renderer renderer, FT_GlyphSlot slot, uint mode, FT_Vector origin);
}
