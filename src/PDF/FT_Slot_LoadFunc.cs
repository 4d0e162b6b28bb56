/*
 * Delegate type loading a glyph by index into a slot at a size with flags.
 */
namespace Evneno.PDF
{
    internal delegate int FT_Slot_LoadFunc(FT_GlyphSlot slot, FT_Size size, uint glyph_index, int load_flags);
}
