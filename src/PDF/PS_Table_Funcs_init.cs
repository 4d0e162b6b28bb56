/*
 * Delegate type initializing a table for count entries with a memory object.
 */
namespace Evneno.PDF
{
    internal delegate int PS_Table_Funcs_init(PS_Table table, int count, FT_Memory memory);
}
