/*
 * Delegate type initializing a decoder with face, size, slot, glyph names, blend, hint mode and
 * callback.
 */
namespace Evneno.PDF
{
    internal delegate int T1_Decoder_Funcs_init(T1_Decoder decoder, FT_Face face, FT_Size size, FT_GlyphSlot slot, string[] glyph_names, PS_Blend blend, bool hinting, FT_Render_Mode hint_mode, T1_Decoder_Callback callback);
}
