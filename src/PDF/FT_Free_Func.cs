/*
 * Delegate type that frees a block through a memory object.
 */
namespace Evneno.PDF
{
    internal delegate void FT_Free_Func(FT_Memory memory, object block);
}
