/*
 * Delegate type loading a field table into target setters, updating pflags by reference.
 */
namespace Evneno.PDF
{
    internal delegate int PS_Parser_Funcs_load_field_table(PS_Parser parser, T1_Field field, FieldSetterByName[] objects, uint max_objects, ref ulong pflags);
}
