/*
 * Delegate type returning a module's T2 hints function table.
 */
namespace Evneno.PDF
{
    internal delegate T2_Hints_Funcs PSHinter_Service_get_t2_funcs(FT_Module module);
}
