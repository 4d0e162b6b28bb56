/*
 * Delegate type called to close a stream.
 */
namespace Evneno.PDF
{
    internal delegate void FT_Stream_CloseFunc(FT_Stream stream);
}
