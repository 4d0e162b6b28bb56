/*
 * Builder delegate type that adds a point at x, y, returning an int.
 */
namespace Evneno.PDF
{
    internal delegate int T1_Builder_Add_Point1_Func(T1_Builder builder, long x, long y);
}
