/*
 * Delegate type called to release a table.
 */
namespace Evneno.PDF
{
    internal delegate void PS_Table_Funcs_release(PS_Table table);
}
