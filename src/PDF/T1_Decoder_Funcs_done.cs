/*
 * Delegate type called to finish a decoder.
 */
namespace Evneno.PDF
{
    internal delegate void T1_Decoder_Funcs_done(T1_Decoder decoder);
}
