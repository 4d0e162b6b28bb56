/*
 * Delegate type recording a stem hint in one dimension from coordinates.
 */
namespace Evneno.PDF
{
    internal delegate void T1_Hints_SetStemFunc(T1_Hints hints, uint dimension, RavenPtr<long> coords);
}
