/*
 * Delegate type mapping a long character code to a glyph index through a charmap.
 */
namespace Evneno.PDF
{
    internal delegate uint FT_CharMap_CharIndexFunc(FT_CharMap charmap, long charcode);
}
