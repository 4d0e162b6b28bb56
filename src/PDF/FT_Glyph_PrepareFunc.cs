/*
 * Delegate type that prepares a glyph against a glyph slot, returning an int.
 */
namespace Evneno.PDF
{
    internal delegate int FT_Glyph_PrepareFunc(FT_Glyph glyph, FT_GlyphSlot slot);
}
