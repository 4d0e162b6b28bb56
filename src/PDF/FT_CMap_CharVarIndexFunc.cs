/*
 * Delegate type returning a uint index for a character and variant selector.
 */
namespace Evneno.PDF
{
    internal delegate uint FT_CMap_CharVarIndexFunc(FT_CMap cmap, FT_CMap unicode_cmap, uint char_code, uint variant_selector);
}
