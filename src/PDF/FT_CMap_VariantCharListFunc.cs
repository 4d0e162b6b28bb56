/*
 * Delegate type returning the character codes a cmap lists for one variant selector.
 */
namespace Evneno.PDF
{
    internal delegate uint[] FT_CMap_VariantCharListFunc(FT_CMap cmap, FT_Memory mem, uint variant_selector);
}
