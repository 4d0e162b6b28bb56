/*
 * Delegate type returning a module's T1 hints function table.
 */
namespace Evneno.PDF
{
    internal delegate T1_Hints_Funcs PSHinter_Service_get_t1_funcs(FT_Module module);
}
