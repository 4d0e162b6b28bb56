/*
 * Delegate type called to finish a size object.
 */
namespace Evneno.PDF
{
    internal delegate void FT_Size_DoneFunc(FT_Size size);
}
