/*
 * Field types numbered 0 to 10 with no gaps; T1_FIELD_TYPE_NONE is the zero default.
 */
namespace Evneno.PDF
{
    internal enum T1_FieldType
    {
        T1_FIELD_TYPE_NONE = 0,
        T1_FIELD_TYPE_BOOL = 1,
        T1_FIELD_TYPE_INTEGER = 2,
        T1_FIELD_TYPE_FIXED = 3,
        T1_FIELD_TYPE_FIXED_1000 = 4,
        T1_FIELD_TYPE_STRING = 5,
        T1_FIELD_TYPE_KEY = 6,
        T1_FIELD_TYPE_BBOX = 7,
        T1_FIELD_TYPE_INTEGER_ARRAY = 8,
        T1_FIELD_TYPE_FIXED_ARRAY = 9,
        T1_FIELD_TYPE_CALLBACK = 10,
        /// <summary>
        /// T1_FIELD_TYPE_MAX = 11 is one past T1_FIELD_TYPE_CALLBACK, the last real type.
        /// </summary>
        T1_FIELD_TYPE_MAX = 11,
    }
}
