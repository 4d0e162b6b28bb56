/*
 * Stream state: cursor and limit, a base buffer with its size and current position, two
 * descriptors, read and close callbacks, and a memory object.
 */
namespace Evneno.PDF
{
internal class FT_Stream
{
    internal RavenColorPtr cursor;
    internal RavenColorPtr limit;
    internal byte[] bbase;
    internal ulong size;
    internal ulong pos;

    internal FT_StreamDesc descriptor ;
    internal FT_StreamDesc pathname ;
    internal FT_Stream_IoFunc read ;
    internal FT_Stream_CloseFunc close ;

    internal FT_Memory memory ;

} ;
}
