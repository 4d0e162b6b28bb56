/*
 * Delegate type applying a size request to a size object, returning an int.
 */
namespace Evneno.PDF
{
    internal delegate int FT_Size_RequestFunc(FT_Size size, FT_Size_Request req);
}
