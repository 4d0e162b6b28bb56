/*
 * Delegate type initializing a size object, returning an int.
 */
namespace Evneno.PDF
{
    internal delegate int FT_Size_InitFunc(FT_Size size);
}
