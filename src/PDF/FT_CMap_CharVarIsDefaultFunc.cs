/*
 * Delegate type that tells whether a character's variant selector is the default.
 */
namespace Evneno.PDF
{
    internal delegate bool FT_CMap_CharVarIsDefaultFunc(FT_CMap cmap, uint char_code, uint variant_selector);
}
