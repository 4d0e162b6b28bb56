/*
 * Builder delegate type that checks points against count, returning an int.
 */
namespace Evneno.PDF
{
    internal delegate int T1_Builder_Check_Points_Func(T1_Builder builder, int count);
}
