/*
 * Parser delegate type that reads and returns a long value.
 */
namespace Evneno.PDF
{
    internal delegate long PS_Parser_Funcs_long_parser(PS_Parser parser);
}
