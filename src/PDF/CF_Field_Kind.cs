/*
 * Field value kinds numbered 0 to 7 with no gaps.
 */
namespace Evneno.PDF
{
    internal enum CF_Field_Kind
    {
        cff_kind_none = 0,
        cff_kind_num = 1,
        cff_kind_fixed = 2,
        cff_kind_fixed_thousand = 3,
        cff_kind_string = 4,
        cff_kind_bool = 5,
        cff_kind_delta = 6,
        cff_kind_callback = 7,
        /// <summary>
        /// cff_kind_max = 8 is one past cff_kind_callback, the last real kind.
        /// </summary>
        cff_kind_max = 8,
    }
}
