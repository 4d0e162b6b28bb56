/*
 * Delegate type that looks up a named interface on a module, returning an object.
 */
namespace Evneno.PDF
{
    internal delegate object FT_Module_Requester(FT_Module module, string name);
}
