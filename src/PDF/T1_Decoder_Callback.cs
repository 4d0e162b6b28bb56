/*
 * Decoder callback for a glyph index, returning an int.
 */
namespace Evneno.PDF
{
    internal delegate int T1_Decoder_Callback(T1_Decoder decoder, uint glyph_index);
}
