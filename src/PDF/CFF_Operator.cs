/*
 * Charstring operator codes numbered with no gaps from cff_op_unknown = 0 up to
 * cff_op_setcurrentpoint = 58, so any code can be used directly as an array index.
 */
namespace Evneno.PDF
{
    internal enum CFF_Operator
    {
        cff_op_unknown = 0,
        cff_op_rmoveto = 1,
        cff_op_hmoveto = 2,
        cff_op_vmoveto = 3,
        cff_op_rlineto = 4,
        cff_op_hlineto = 5,
        cff_op_vlineto = 6,
        cff_op_rrcurveto = 7,
        cff_op_hhcurveto = 8,
        cff_op_hvcurveto = 9,
        cff_op_rcurveline = 10,
        cff_op_rlinecurve = 11,
        cff_op_vhcurveto = 12,
        cff_op_vvcurveto = 13,
        cff_op_flex = 14,
        cff_op_hflex = 15,
        cff_op_hflex1 = 16,
        cff_op_flex1 = 17,
        cff_op_endchar = 18,
        cff_op_hstem = 19,
        cff_op_vstem = 20,
        cff_op_hstemhm = 21,
        cff_op_vstemhm = 22,
        cff_op_hintmask = 23,
        cff_op_cntrmask = 24,
        cff_op_dotsection = 25,
        cff_op_abs = 26,
        cff_op_add = 27,
        cff_op_sub = 28,
        cff_op_div = 29,
        cff_op_neg = 30,
        cff_op_random = 31,
        cff_op_mul = 32,
        cff_op_sqrt = 33,
        cff_op_blend = 34,
        cff_op_drop = 35,
        cff_op_exch = 36,
        cff_op_index = 37,
        cff_op_roll = 38,
        cff_op_dup = 39,
        cff_op_put = 40,
        cff_op_get = 41,
        cff_op_store = 42,
        cff_op_load = 43,
        cff_op_and = 44,
        cff_op_or = 45,
        cff_op_not = 46,
        cff_op_eq = 47,
        cff_op_ifelse = 48,
        cff_op_callsubr = 49,
        cff_op_callgsubr = 50,
        cff_op_return = 51,
        cff_op_hsbw = 52,
        cff_op_closepath = 53,
        cff_op_callothersubr = 54,
        cff_op_pop = 55,
        cff_op_seac = 56,
        cff_op_sbw = 57,
        cff_op_setcurrentpoint = 58,
        /// <summary>
        /// cff_op_max = 59 is one past the last operator, so an array of 59 entries covers every
        /// code from 0 to 58; inserting a member before it shifts every later value and the table
        /// size.
        /// </summary>
        cff_op_max = 59,
    }
}
