#if !JPEG
namespace Evneno.Jpeg
{
    enum TiffTags
    {
        TIFF_TAG_PHOTOMETRIC = 262,
        TIFF_TAG_COMPRESSION = 259,
        TIFF_TAG_WIDTH = 256,
        TIFF_TAG_LENGTH = 257,
        TIFF_TAG_STRIPOFFSETS = 273,
        TIFF_TAG_STRIPBYTECOUNTS = 279,
        TIFF_TAG_XRESOLUTION = 282,
        TIFF_TAG_YRESOLUTION = 283,
        TIFF_TAG_RESOLUTIONUNIT = 296,
        TIFF_TAG_ROWSPERSTRIP = 278,
        TIFF_TAG_SAMPLESPERPIXEL = 277,
        TIFF_TAG_EXTRASAMPLES = 338,
        TIFF_TAG_BITSPERSAMPLE = 258,
        TIFF_TAG_COLORMAP = 320,
        TIFF_TAG_PREDICTOR = 0x13d,
        TIFF_TAG_FILLORDER = 266,
        TIFF_TAG_WHITEPOINT = 318,
        TIFF_TAG_PRIMARYCHROM = 319,
        TIFF_TAG_TRANSFERRANGE = 342,
        TIFF_TAG_TRANSFERFUNC = 301,
        TIFF_TAG_REFBLACKWHITE = 532,
        TIFF_TAG_T4OPTIONS = 292,
        TIFF_TAG_EXIF_IFD_PTR = 34665,
        TIFF_TAG_GPS_IFD_PTR = 34853,
        TIFF_TAG_GPS_VERSION_ID = 0x0,
				TIFF_TAG_GPS_LATITUDE_REF = 0x1,
				TIFF_TAG_GPS_LATITUDE = 0x2,
				TIFF_TAG_GPS_LONGITUDE_REF = 0x3,
				TIFF_TAG_GPS_LONGITUDE = 0x4,
				TIFF_TAG_GPS_ALTITUDE_REF = 0x5,
				TIFF_TAG_GPS_ALTITUDE = 0x6,
				TIFF_TAG_GPS_DESTLATITUDE_REF = 0x13,
				TIFF_TAG_GPS_DESTLATITUDE = 0x14,
				TIFF_TAG_GPS_DESTLONGITUDE_REF = 0x15,
				TIFF_TAG_GPS_DESTLONGITUDE = 0x16,
				TIFF_TAG_GPS_TIMESTAMP = 0x7,
        TIFF_TAG_PLANARCONFIG = 284,
        TIFF_TAG_EXIF_INTEROP_IDF = 0xA005,
    }

    /// <summary>
    /// TIFF field types, by their codes in an IFD entry.
    /// </summary>
    enum TiffFieldType
    {
        TIFF_BYTE = 1,
        TIFF_ASCII = 2,
        TIFF_SHORT = 3,
        TIFF_LONG = 4,
        TIFF_RATIONAL = 5,
        TIFF_SBYTE = 6,
        TIFF_UNDEFINED = 7,
        TIFF_SSHORT = 8,
        TIFF_SLONG = 9,
        TIFF_SRATIONAL = 10,
        TIFF_FLOAT = 11,
        TIFF_DOUBLE = 12,
    }

    enum TiffCompressions
    {
        TIFF_COMPRESSION_NONE = 1,
        TIFF_COMPRESSION_HUFFMAN = 2,
        TIFF_COMPRESSION_GROUP3 = 3,
        TIFF_COMPRESSION_GROUP4 = 4,
        TIFF_COMPRESSION_LZW = 5,
        TIFF_COMPRESSION_JPEG = 6,
        TIFF_COMPRESSION_FLATE = 8,
        TIFF_COMPRESSION_PACKBITS = 32773,
        TIFF_COMPRESSION_GROUP3_2D = 99,
    }

    enum Group4Modes
    { 
        modePass,
        modeH,
        modeV,
        modeVR1,
        modeVR2,
        modeVR3,
        modeVL1,
        modeVL2,
        modeVL3,
        modeExt,
        modeError,
        modeEOL
    }
}
#endif
