/*
 * Delegate type that decrypts length bytes of a buffer with a 16-bit seed.
 */
namespace Evneno.PDF
{
    internal delegate void PSAux_Service_t1_decrypt(RavenColorPtr buffer, long length, ushort seed);
}
