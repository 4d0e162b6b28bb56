/*
 * Raster callback that tests the bit at row y, column x, returning an int.
 */
namespace Evneno.PDF
{
    internal delegate int FT_Raster_BitTestFunc(int y, int x, object user);
}
