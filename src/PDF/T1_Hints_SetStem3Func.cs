/*
 * Delegate type recording a stem3 hint in one dimension from coordinates.
 */
namespace Evneno.PDF
{
    internal delegate void T1_Hints_SetStem3Func(T1_Hints hints, uint dimension, RavenPtr<long> coords);
}
