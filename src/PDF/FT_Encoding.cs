namespace Evneno.PDF
{
    /// <summary>
    /// Each value is its four-letter tag read as a big-endian number; NONE is 0.
    /// </summary>
    internal enum FT_Encoding
    {
        FT_ENCODING_NONE = 0,
        FT_ENCODING_UNICODE = (int)FT_Constants.FT_ENCODING_UNICODE,      /* 'unic' */
        FT_ENCODING_ADOBE_STANDARD = 0x41444F42,                          /* 'ADOB' */
        FT_ENCODING_ADOBE_EXPERT = 0x41444245,                            /* 'ADBE' */
        FT_ENCODING_ADOBE_CUSTOM = 0x41444243,                            /* 'ADBC' */
        FT_ENCODING_ADOBE_LATIN_1 = 0x6C617431,                           /* 'lat1' */
        FT_ENCODING_APPLE_ROMAN = 0x61726D6E,                             /* 'armn' */
    }
}
