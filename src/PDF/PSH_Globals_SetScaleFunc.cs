/*
 * Delegate type setting hinter globals' x and y scales and deltas, returning an int.
 */
namespace Evneno.PDF
{
    internal delegate int PSH_Globals_SetScaleFunc(PSH_Globals globals, long x_scale, long y_scale, long x_delta, long y_delta);
}
