/*
 * Delegate type returning the variant selectors a cmap lists for one character code.
 */
namespace Evneno.PDF
{
    internal delegate uint[] FT_CMap_CharVariantListFunc(FT_CMap cmap, FT_Memory mem, uint char_code);
}
