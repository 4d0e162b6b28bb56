/*
 * Delegate type returning a module's hinter globals function table.
 */
namespace Evneno.PDF
{
    internal delegate PSH_Globals_Funcs PSHinter_Service_get_globals_funcs(FT_Module module);
}
