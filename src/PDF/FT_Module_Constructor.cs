/*
 * Delegate type that constructs a module, returning an int.
 */
namespace Evneno.PDF
{
    internal delegate int FT_Module_Constructor(FT_Module module);
}
