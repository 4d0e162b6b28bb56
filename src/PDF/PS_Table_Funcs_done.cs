/*
 * Delegate type called to finish a table.
 */
namespace Evneno.PDF
{
    internal delegate void PS_Table_Funcs_done(PS_Table table);
}
