/*
 * Factory delegate type creating a new FT_Module object.
 */
namespace Evneno.PDF
{
    internal delegate FT_Module ModuleObjectCreator();
}
