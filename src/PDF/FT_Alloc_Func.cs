/*
 * Delegate type that allocates a block of the given size through a memory object.
 */
namespace Evneno.PDF
{
    internal delegate object FT_Alloc_Func(FT_Memory memory, long size);
}
