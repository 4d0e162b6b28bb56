/*
 * Operator codes numbered with no gaps from op_none = 0 to op_unknown15 = 26, so each code works
 * as an array index.
 */
namespace Evneno.PDF
{
    internal enum T1_Operator
    {
        op_none = 0,
        op_endchar = 1,
        op_hsbw = 2,
        op_seac = 3,
        op_sbw = 4,
        op_closepath = 5,
        op_hlineto = 6,
        op_hmoveto = 7,
        op_hvcurveto = 8,
        op_rlineto = 9,
        op_rmoveto = 10,
        op_rrcurveto = 11,
        op_vhcurveto = 12,
        op_vlineto = 13,
        op_vmoveto = 14,
        op_dotsection = 15,
        op_hstem = 16,
        op_hstem3 = 17,
        op_vstem = 18,
        op_vstem3 = 19,
        op_div = 20,
        op_callothersubr = 21,
        op_callsubr = 22,
        op_pop = 23,
        op_return = 24,
        op_setcurrentpoint = 25,
        op_unknown15 = 26,
        /// <summary>
        /// op_max = 27 is one past the last operator, so an array of 27 entries covers every code
        /// from 0 to 26.
        /// </summary>
        op_max = 27,
    }
}
