/*
 * Delegate type setting a parser up over the range from bbase to limit with memory.
 */
namespace Evneno.PDF
{
    internal delegate void PS_Parser_Funcs_init(PS_Parser parser, RavenColorPtr bbase, RavenColorPtr limit, FT_Memory memory);
}
