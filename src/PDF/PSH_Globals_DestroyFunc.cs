/*
 * Delegate type that destroys a hinter globals object.
 */
namespace Evneno.PDF
{
    internal delegate void PSH_Globals_DestroyFunc(PSH_Globals globals);
}
