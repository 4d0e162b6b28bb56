/*
 * Delegate type setting a size from character dimensions and resolutions, returning an int.
 */
namespace Evneno.PDF
{
    internal delegate int FT_Size_ResetPointsFunc(FT_Size size, long char_width, long char_height, uint horz_resolution, uint vert_resolution);
}
