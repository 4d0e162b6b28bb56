/*
 * Field locations numbered 0 to 8 with no gaps, starting at T1_FIELD_LOCATION_CID_INFO as zero.
 */
namespace Evneno.PDF
{
    internal enum T1_FieldLocation
    {
        T1_FIELD_LOCATION_CID_INFO = 0,
        T1_FIELD_LOCATION_FONT_DICT = 1,
        T1_FIELD_LOCATION_FONT_EXTRA = 2,
        T1_FIELD_LOCATION_FONT_INFO = 3,
        T1_FIELD_LOCATION_PRIVATE = 4,
        T1_FIELD_LOCATION_BBOX = 5,
        T1_FIELD_LOCATION_LOADER = 6,
        T1_FIELD_LOCATION_FACE = 7,
        T1_FIELD_LOCATION_BLEND = 8,
        /// <summary>
        /// T1_FIELD_LOCATION_MAX = 9 is one past the last, so it can size an array indexed by
        /// location.
        /// </summary>
        T1_FIELD_LOCATION_MAX = 9,
    }
}
