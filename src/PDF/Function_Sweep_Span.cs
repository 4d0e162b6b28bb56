/*
 * Sweep callback for one span on row y between x1 and x2, bounded by left and right profiles.
 */
namespace Evneno.PDF
{
    internal delegate void Function_Sweep_Span(TWorker_ worker, short y, long x1, long x2, TProfile_ left, TProfile_ right);
}
