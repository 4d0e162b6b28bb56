/*
 * Delegate type selecting a size by index, returning an int.
 */
namespace Evneno.PDF
{
    internal delegate int FT_Size_SelectFunc(FT_Size size, ulong size_index);
}
