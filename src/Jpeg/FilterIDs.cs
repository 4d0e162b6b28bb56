/*
 * Numeric filter identifiers that CFilter.ApplyFilter switches on to choose which filter class to
 * build.
 */
namespace Evneno.Jpeg {
    internal enum FilterIDs {
        EvnenoFilterBrightness = 1,
        EvnenoFilterContrast = 2,
        EvnenoFilterSaturation = 3,
        EvnenoFilterGaussian = 4,
        EvnenoFilterSharpen = 5,
        EvnenoFilterKernel = 6,
        EvnenoFilterThreshold = 7,
        EvnenoFilterEdge = 8
    }
}
