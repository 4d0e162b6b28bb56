/*
 * Delegate type closing hints at end_point, returning an int.
 */
namespace Evneno.PDF
{
    internal delegate int T1_Hints_CloseFunc(T1_Hints hints, uint end_point);
}
