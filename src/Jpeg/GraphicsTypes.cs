#if !JPEG
namespace Evneno.Jpeg
{
    enum ClipType
    {
        clipNone = 0,
        clipNormal = 1,
        clipEO = 2
    }

    enum enumBlendMode
    {
        bmBlendNormal = 0,
        bmBlendMultiply = 1,
        bmBlendScreen = 2,
        bmBlendOverlay = 3,
        bmBlendDarken = 4,
        bmBlendLighten = 5,
        bmBlendColorDodge = 6,
        bmBlendColorBurn = 7,
        bmBlendHardLight = 8,
        bmBlendSoftLight = 9,
        bmBlendDifference = 10,
        bmBlendExclusion = 11,
        bmBlendHue = 12,
        bmBlendSaturation = 13,
        bmBlendColor = 14,
        bmBlendLuminosity = 15

    }

    enum enumColorSpaceMode
    {
        csDeviceGray = 0,
        csCalGray = 1,
        csDeviceRGB = 2,
        csCalRGB = 3,
        csDeviceCMYK = 4,
        csLab = 5,
        csICCBased = 6, 
        csIndexed = 7,
        csSeparation = 8,
        csDeviceN = 9,
        csPattern = 10
    }

    struct PngPoint
    {
        public int x;
        public int y;
    };
}
#endif
