/*
 * Parser delegate type that acts on a parser and returns nothing.
 */
namespace Evneno.PDF
{
    internal delegate void PS_Parser_Funcs_void_parser(PS_Parser parser);
}
