/*
 * Raster callback that sets the bit at row y, column x.
 */
namespace Evneno.PDF
{
    internal delegate void FT_Raster_BitSetFunc(int y, int x, object user);
}
