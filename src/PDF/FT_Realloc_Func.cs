/*
 * Delegate type resizing a block from cur_size to new_size through a memory object.
 */
namespace Evneno.PDF
{
    internal delegate object FT_Realloc_Func(FT_Memory memory, long cur_size, long new_size, object block);
}
