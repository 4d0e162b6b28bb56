/*
 * Delegate type called to finish a glyph slot.
 */
namespace Evneno.PDF
{
    internal delegate void FT_Slot_DoneFunc(FT_GlyphSlot slot);
}
