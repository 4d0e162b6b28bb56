/*
 * Parser delegate type reading the next token into the given token object.
 */
namespace Evneno.PDF
{
    internal delegate void PS_Parser_Funcs_to_token(PS_Parser parser, T1_Token token);
}
