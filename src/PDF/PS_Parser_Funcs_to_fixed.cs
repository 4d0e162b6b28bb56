/*
 * Parser delegate type reading a fixed-point value scaled by power_ten.
 */
namespace Evneno.PDF
{
    internal delegate long PS_Parser_Funcs_to_fixed(PS_Parser parser, int power_ten);
}
