/*
 * Delegate type initializing a glyph slot, returning an int.
 */
namespace Evneno.PDF
{
    internal delegate int FT_Slot_InitFunc(FT_GlyphSlot slot);
}
