/*
 * Delegate type that opens a hints object.
 */
namespace Evneno.PDF
{
    internal delegate void T1_Hints_OpenFunc(T1_Hints hints);
}
