/*
 * Delegate type writing a slot's control box into cbox for a renderer.
 */
namespace Evneno.PDF
{
    internal delegate void FT_Renderer_GetCBoxFunc(FT_Renderer renderer, FT_GlyphSlot slot, FT_BBox cbox);
}
