/*
 * Stream I/O delegate type taking an offset, buffer and count, returning a ulong.
 */
namespace Evneno.PDF
{
    internal delegate ulong FT_Stream_IoFunc(FT_Stream stream, ulong offset, byte[] buffer, ulong count);
}
