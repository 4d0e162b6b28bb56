/*
 * Delegate type building hinter globals from a private dict, storing them through aglobals.
 */
namespace Evneno.PDF
{
    internal delegate int PSH_Globals_NewFunc(FT_Memory memory, ref PS_Private private_dict, ref PSH_Globals aglobals);
}
