/*
 * Delegate type creating a raster from a memory object, storing it through the ref argument.
 */
namespace Evneno.PDF
{
    internal delegate int FT_Raster_NewFunc(object memory, ref FT_Raster raster);
}
