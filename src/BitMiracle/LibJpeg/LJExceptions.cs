using BitMiracle.LibJpeg.Classic;

#if !JPEG
namespace BitMiracle.LibJpeg
{
    #region enums
    /// <summary>
    /// specifies color scheme of the image
    /// </summary>
    enum Colorspace
    {
        /// <summary>
        /// image color space is unknown
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// image is grayscale
        /// </summary>
        Grayscale = 1,

        /// <summary>
        /// image is RGB
        /// </summary>
        RGB = 2,

        /// <summary>
        /// image is YCbCr
        /// </summary>
        YCbCr = 3,

        /// <summary>
        /// image is CMYK
        /// </summary>
        CMYK = 4,

        /// <summary>
        /// image is YCCK
        /// </summary>
        YCCK = 5
    }

    /// <summary>
    /// specifies alorithm used by forward/inverse discrete cosine transformation (DCT)
    /// </summary>
    enum DCTMethod
    {
        /// <summary>
        /// integer slow DCT
        /// </summary>
        IntegerSlow,

        /// <summary>
        /// integer fast DCT
        /// </summary>
        IntegerFast,

        /// <summary>
        /// floating point DCT
        /// </summary>
        Float
    }

    /// <summary>
    /// specifies dithering algorithm
    /// </summary>
    enum DitherMode
    {
        /// <summary>
        /// no dithering
        /// </summary>
        None,

        /// <summary>
        /// ordered
        /// </summary>
        Ordered,

        /// <summary>
        /// Floyd-Steinberg
        /// </summary>
        FloydSteinberg
    }
    #endregion // enums
}
#endif
