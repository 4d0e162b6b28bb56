/*
 * Delegate type setting a renderer mode by tag with an untyped value.
 */
namespace Evneno.PDF
{
    internal delegate int FT_Renderer_SetModeFunc(FT_Renderer renderer, ulong mode_tag, object mode_ptr);
}
