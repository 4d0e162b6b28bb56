/*
 * Parser delegate type filling at most max_tokens tokens, reporting the count through pnum_tokens.
 */
namespace Evneno.PDF
{
    internal delegate void PS_Parser_Funcs_to_token_array(PS_Parser parser, T1_Token[] tokens, uint max_tokens, ref int pnum_tokens);
}
