/*
 * Delegate type rendering with a raster and its parameters, returning an int.
 */
namespace Evneno.PDF
{
    internal delegate int FT_Raster_RenderFunc(FT_Raster raster, FT_Raster_Params parrams);
}
