/*
 * Delegate type returning the name stored at a given name index.
 */
namespace Evneno.PDF
{
    internal delegate string PS_Macintosh_NameFunc(uint name_index);
}
