/*
 * Encoding kinds numbered 0 to 4, with T1_ENCODING_TYPE_NONE as the zero default.
 */
namespace Evneno.PDF
{
    internal enum T1_EncodingType
    {
        T1_ENCODING_TYPE_NONE = 0,
        T1_ENCODING_TYPE_ARRAY = 1,
        T1_ENCODING_TYPE_STANDARD = 2,
        T1_ENCODING_TYPE_ISOLATIN1 = 3,
        T1_ENCODING_TYPE_EXPERT = 4,
    }
}
