/*
 * Builder delegate type that adds a contour, returning an int.
 */
namespace Evneno.PDF
{
    internal delegate int T1_Builder_Add_Contour_Func(T1_Builder builder);
}
