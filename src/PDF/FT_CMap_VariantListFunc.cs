/*
 * Delegate type returning the list of variant selectors a cmap supports.
 */
namespace Evneno.PDF
{
    internal delegate uint[] FT_CMap_VariantListFunc(FT_CMap cmap, FT_Memory mem);
}
