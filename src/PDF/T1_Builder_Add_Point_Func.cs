/*
 * Builder delegate type that adds a point at x, y with a flag byte.
 */
namespace Evneno.PDF
{
    internal delegate void T1_Builder_Add_Point_Func(T1_Builder builder, long x, long y, byte flag);
}
