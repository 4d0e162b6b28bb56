/*
 * Delegate type called to finish a raster object.
 */
namespace Evneno.PDF
{
    internal delegate void FT_Raster_DoneFunc(FT_Raster raster);
}
