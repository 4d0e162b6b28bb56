/*
 * An FT_Raster with one extra field, a TWorker_ named worker_.
 */
namespace Evneno.PDF
{
internal class TRaster_ : FT_Raster
{
    internal TWorker_ worker_ ;
} ;
}
