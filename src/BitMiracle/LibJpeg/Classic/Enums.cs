namespace BitMiracle.LibJpeg.Classic
{
    enum DensityUnit
    {
        Unknown,
        DotsInch,
        DotsCm
    }

    enum J_COLOR_SPACE
    {
        JCS_UNKNOWN,
        JCS_GRAYSCALE,
        JCS_RGB,
        JCS_YCbCr,
        JCS_CMYK,
        JCS_YCCK,
        JCS_BG_RGB,
        JCS_BG_YCC,
        JCS_NCHANNEL
    }

    enum J_COLOR_TRANSFORM
    {
        JCT_NONE,
        JCT_SUBTRACT_GREEN
    }

    enum J_DCT_METHOD
    {
        JDCT_ISLOW,
        JDCT_IFAST,
        JDCT_FLOAT
    }

    enum J_DITHER_MODE
    {
        JDITHER_NONE,
        JDITHER_ORDERED,
        JDITHER_FS
    }

    /// <summary>
    /// JPEG_SUSPENDED means input ran out; the call is repeated once more data arrives.
    /// </summary>
    enum ReadResult
    {
        JPEG_SUSPENDED,
        JPEG_HEADER_OK,
        JPEG_HEADER_TABLES_ONLY,
        JPEG_REACHED_SOS,
        JPEG_REACHED_EOI,
        JPEG_ROW_COMPLETED,
        JPEG_SCAN_COMPLETED
    }
}

namespace BitMiracle.LibJpeg.Classic.Internal
{
    /// <summary>
    /// Pass-through streams data directly; the save modes keep a full-image buffer for later
    /// passes.
    /// </summary>
    enum J_BUF_MODE
    {
        JBUF_PASS_THRU,
        JBUF_SAVE_SOURCE,
        JBUF_CRANK_DEST,
        JBUF_SAVE_AND_PASS
    }
}
