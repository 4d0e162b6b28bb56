/*
 * Delegate type run to finalize an arbitrary object.
 */
namespace Evneno.PDF
{
    internal delegate void FT_Generic_Finalizer(object obj);
}
