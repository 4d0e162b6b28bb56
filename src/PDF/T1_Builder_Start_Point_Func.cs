/*
 * Builder delegate type starting a point at x, y, returning an int.
 */
namespace Evneno.PDF
{
    internal delegate int T1_Builder_Start_Point_Func(T1_Builder builder, long x, long y);
}
