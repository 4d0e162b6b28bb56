/*
 * Declares the callback signatures and status enums for the raster code: a pipe step, a blend over
 * source, destination and blend colors in a given color mode, and image and mask sources that fill
 * a pixel and return a bool.
 */
namespace Evneno.Jpeg
{
    internal delegate void PipeFunc(RavenPipe pipe);
    internal delegate void RavenBlendFunc(RavenColorPtr src, RavenColorPtr dest, RavenColorPtr blend, RavenColorMode cm);
    internal delegate bool RavenImageSource(object data, RavenColorPtr pixel, byte[] alphaLine);
    internal delegate bool RavenImageMaskSource(object data, RavenColorPtr pixel);

    /// <summary>
    /// ravenOk is the first member, so it is 0 and is the enum's default value.
    /// </summary>
    enum RavenError
    {
        ravenOk,
        ravenErrNoCurPt,
        ravenErrEmptyPath,
        ravenErrBogusPath,
        ravenErrNoSave,
        ravenErrOpenFile,
        ravenErrNoGlyph,
        ravenErrModeMismatch,
        ravenErrSingularMatrix,
    };

    enum RavenScreenType
    {
        ravenScreenDispersed,
        ravenScreenClustered,
        ravenScreenStochasticClustered
    };

    enum RavenClipResult
    {
        ravenClipAllInside,
        ravenClipAllOutside,
        ravenClipPartial,
    };

    /// <summary>
    /// Each member pairs an alpha and blend choice with mono or RGB output, and no member has
    /// blending without alpha.
    /// </summary>
    enum RavenPipeResultColorCtrl
    { 
        ravenPipeResultColorNoAlphaBlendMono,
        ravenPipeResultColorNoAlphaBlendRGB,
        ravenPipeResultColorAlphaNoBlendMono,
        ravenPipeResultColorAlphaNoBlendRGB,
        ravenPipeResultColorAlphaBlendMono,
        ravenPipeResultColorAlphaBlendRGB
    };

    enum RavenColorMode
    {
        ravenModeMono1,		// 1 bit per component -- monochrome only
        ravenModeMono8,		// 8 bits per component -- monochrome only
        ravenModeRGB8,		// 8 bits per component -- RGB
        ravenModeBGR8		// 8 bits per component -- BGR
    };
}
