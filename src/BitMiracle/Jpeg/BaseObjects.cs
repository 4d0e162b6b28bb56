#if !JPEG

namespace BitMiracle.Jpeg
{
        enum IMAGE_FORMATS : int
        {
            FMT_BMP,
            FMT_OS2,
        }
}

namespace Evneno.Jpeg
{
    #region Misc enums

        enum JpegErrors
        {
            _ERROR_OPENINFO = 36,
            _ERROR_OPENFORMARKERS = 35,
            _ERROR_LOGONUSER = 34,
            _ERROR_APPLYORIENTATION = 33,
            _ERROR_EXIF = 32,
            _ERROR_BMP = 31,
            _ERROR_PUTARRAY = 30,
            _ERROR_OUTOFRANGE = 29,
            _ERROR_INVALIDPARAM = 28,
            _ERROR_FREETYPE = 27,
            _ERROR_BADFILTERID = 26,
            _ERROR_ADJUST = 25,
            _ERROR_FROMHR = 24,
            _ERROR_GIF = 23,
            _ERROR_CURRUPTIMAGE = 22,
            _ERROR_FILETOOSMALL = 21,
            _ERROR_JPEG_2 = 20,
            _ERROR_INPUT_EOF = 19,
            _ERROR_TIFF_FIELD = 18,
            _ERROR_INPUT_CONSTRUCTOR = 17,
            _ERROR_INPUT_READ = 16,
            _ERROR_INPUT_SETFILEPTR = 15,
            _ERROR_INPUT = 14,
            _ERROR_PNG = 13,
            _ERROR_READFILE = 12,
            _ERROR_OPEN_EXISTING = 11,
            _ERROR_EXPIRED = 10,
            _ERROR_REVOKED = 9,
            _ERROR_OPENREGKEY = 8,
            _ERROR_HTTP_RESPONSE = 7,
            _ERROR_HTTP_CONTEXT = 6,
            _ERROR_JPEG_DECOMPRESS = 5,
            _ERROR_INVALID_ARG = 4,
            _ERROR_SAVE = 3,
            _ERROR_JPEGDECODE = 2,
            _ERROR_OPENFILE = 1,
        }; // Internal errors

        enum JpegConsts
        {
            MAX_WIDTH = 65535,
            MAX_HEIGHT = 65535,

            MIN_INTERP = 0,
            MAX_INTERP = 15,
            MAX_KERNEL_SIZE = 21,

            // Constants for Resample function
            ALIAS_SHIFT = 3,
        }; // Jpeg Consts

        enum JpegHeaders
        {
            JPEG_RST0 = 0xD0, // 11 010 000
            JPEG_EOI = 0xD9, // 11 011 001
            JPEG_APP0 = 0xE0, // 11 100 000
            JPEG_COM = 0xFE, // 11 111 110
        };

        public enum JpegImageFormat
        {
            Jpeg = 0,
            Png = 1,
            Bmp = 2
        };
        #endregion
    
}

#endif
