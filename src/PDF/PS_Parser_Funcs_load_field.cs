/*
 * Delegate type loading one field into target setters, updating pflags by reference.
 */
namespace Evneno.PDF
{
    internal delegate int PS_Parser_Funcs_load_field(PS_Parser parser, T1_Field field, FieldSetterByName[] objects, uint max_objects, ref ulong pflags);
}
