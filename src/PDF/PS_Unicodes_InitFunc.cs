/*
 * Delegate type building a Unicode map for num_glyphs glyphs using name get and free callbacks.
 */
namespace Evneno.PDF
{
    internal delegate int PS_Unicodes_InitFunc(FT_Memory memory, PS_Unicodes unicodes, uint num_glyphs, PS_GetGlyphNameFunc get_glyph_name, PS_FreeGlyphNameFunc free_glyph_name, object glyph_data);
}
