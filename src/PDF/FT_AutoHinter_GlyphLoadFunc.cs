/*
 * Delegate type loading a glyph by index into a slot at a size with load flags, returning an int.
 */
namespace Evneno.PDF
{
    internal delegate int FT_AutoHinter_GlyphLoadFunc(FT_AutoHinter hinter, FT_GlyphSlot slot, FT_Size size, uint glyph_index, int load_flags);
}
