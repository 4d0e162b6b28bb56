/*
 * Delegate type mapping a character code to a glyph index through a cmap.
 */
namespace Evneno.PDF
{
    internal delegate uint FT_CMap_CharIndexFunc(FT_CMap cmap, uint char_code);
}
