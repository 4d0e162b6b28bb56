/*
 * Delegate type parsing len bytes of charstrings from bbase, returning an int.
 */
namespace Evneno.PDF
{
    internal delegate int T1_Decoder_Funcs_parse_charstrings(T1_Decoder decoder, RavenColorPtr bbase, uint len);
}
