/*
 * Delegate type setting a raster mode with an untyped argument, returning an int.
 */
namespace Evneno.PDF
{
    internal delegate int FT_Raster_SetModeFunc(FT_Raster raster, ulong mode, object args);
}
