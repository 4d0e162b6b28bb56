/*
 * Delegate type storing length bytes at slot idx of a table, returning an int.
 */
namespace Evneno.PDF
{
    internal delegate int PS_Table_Funcs_add(PS_Table table, int idx, RavenColorPtr oobject, long length);
}
