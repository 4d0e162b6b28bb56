/*
 * Delegate type setting a builder up for a face, size and slot, with hinting on or off.
 */
namespace Evneno.PDF
{
    internal delegate void T1_Builder_Funcs_init(T1_Builder builder, FT_Face face, FT_Size size, FT_GlyphSlot slot, bool hinting);
}
