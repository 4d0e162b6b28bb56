/*
 * Parser delegate type reading at most max_bytes into bytes, reporting the count through
 * pnum_bytes.
 */
namespace Evneno.PDF
{
    internal delegate int PS_Parser_Funcs_to_bytes(PS_Parser parser, RavenColorPtr bytes, long max_bytes, ref long pnum_bytes, bool delimiters);
}
