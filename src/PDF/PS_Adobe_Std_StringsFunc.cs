/*
 * Delegate type returning the standard string for an index.
 */
namespace Evneno.PDF
{
    internal delegate string PS_Adobe_Std_StringsFunc(uint string_index);
}
