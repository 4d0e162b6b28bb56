/*
 * A point stored as a value type with double x and y.
 */
namespace Evneno.Jpeg
{
    internal struct RavenXPathPoint
    {
        internal double x;
        internal double y;
    };
}
