/*
 * Parser delegate type filling at most max_values fixed values scaled by power_ten.
 */
namespace Evneno.PDF
{
    internal delegate int PS_Parser_Funcs_to_fixed_array(PS_Parser parser, int max_values, long[] values, int power_ten);
}
