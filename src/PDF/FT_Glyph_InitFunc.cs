/*
 * Delegate type initializing a glyph from a glyph slot, returning an int.
 */
namespace Evneno.PDF
{
    internal delegate int FT_Glyph_InitFunc(FT_Glyph glyph, FT_GlyphSlot slot);
}
