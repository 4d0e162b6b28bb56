/*
 * Delegate type that tears down a module; returns nothing.
 */
namespace Evneno.PDF
{
    internal delegate void FT_Module_Destructor(FT_Module module);
}
