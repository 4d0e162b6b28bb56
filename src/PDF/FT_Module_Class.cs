/*
 * Describes a module type: flags, name, version, requirements, interface object, init, done and
 * interface-request callbacks, and the factory that creates its module objects.
 */
namespace Evneno.PDF
{
using System;

internal class FT_Module_Class
{
    /// <summary>
    /// Leaves every field at its default, including a null object_creator, unlike the other
    /// constructor.
    /// </summary>
    internal FT_Module_Class()
    {
    }

    internal FT_Module_Class( ulong flags, ModuleObjectCreator objCreator, string name, long version, long requires, Object interf, FT_Module_Constructor init, FT_Module_Destructor done, FT_Module_Requester get_int)
    {
        module_flags = flags ;
        object_creator = objCreator ;
        // A null factory is replaced by default_object_creator, so after this constructor
        // object_creator is set and at least yields a plain FT_Module.
        if ( object_creator == null)
            object_creator = new ModuleObjectCreator(default_object_creator);

        module_name = name ;
        module_version = version ;
        module_requires = requires ;
        module_interface = interf ;
        module_init = init ;
        module_done = done ;
        get_interface = get_int ;
    }

    static internal FT_Module default_object_creator() { return new FT_Module(); }
    internal ulong module_flags ;
    internal string module_name ;
    internal long module_version ;
    internal long module_requires ;

    internal object module_interface ;

    internal FT_Module_Constructor  module_init ;
    internal FT_Module_Destructor   module_done ;
    internal FT_Module_Requester    get_interface ;

    internal ModuleObjectCreator object_creator ;
} ;
}
