namespace Evneno.PDF
{
    /// <summary>
    /// Error codes and Type 1 loader flags, under the name the Type 1 loader reads them by. The
    /// loader flags are those of FT_Constants.
    /// </summary>
    internal static class FreeTypeConstants
    {
        internal const int FT_Err_Invalid_File_Format = 0x03;
        internal const int FT_Err_Ignore = 0xA2;
        internal const int FT_ERR_MASK = 0xFF;

        internal const int T1_PRIVATE = FT_Constants.T1_PRIVATE;
        internal const int T1_FONTDIR_AFTER_PRIVATE = FT_Constants.T1_FONTDIR_AFTER_PRIVATE;
        internal const int T1_FIELD_DICT_FONTDICT = FT_Constants.T1_FIELD_DICT_FONTDICT;
        internal const int T1_FIELD_DICT_PRIVATE = FT_Constants.T1_FIELD_DICT_PRIVATE;
    }
}
