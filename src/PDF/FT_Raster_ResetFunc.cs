/*
 * Delegate type resetting a raster with a byte pool and its size.
 */
namespace Evneno.PDF
{
    internal delegate void FT_Raster_ResetFunc(FT_Raster raster, byte[] pool_base, ulong pool_size);
}
