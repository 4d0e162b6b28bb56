/*
 * Delegate type looking up a glyph index from a glyph name.
 */
namespace Evneno.PDF
{
    internal delegate uint FT_GlyphDict_NameIndexFunc(FT_Face face, string glyph_name);
}
