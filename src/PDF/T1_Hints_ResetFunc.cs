/*
 * Delegate type resetting hints at end_point.
 */
namespace Evneno.PDF
{
    internal delegate void T1_Hints_ResetFunc(T1_Hints hints, uint end_point);
}
