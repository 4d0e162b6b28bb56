/*
 * Screen types numbered 0 to 2, with ravenScreenDispersed as zero.
 */
namespace Evneno.PDF
{
    internal enum RavenScreenType
    {
        ravenScreenDispersed = 0,
        ravenScreenClustered = 1,
        ravenScreenStochasticClustered = 2,
    }
}
