/*
 * Delegate type setting a size from pixel width and height, returning an int.
 */
namespace Evneno.PDF
{
    internal delegate int FT_Size_ResetPixelsFunc(FT_Size size, uint pixel_width, uint pixel_height);
}
