/*
 * A point with long x and y coordinates and no behavior.
 */
namespace Evneno.PDF
{
internal class TPoint_
{
    internal long x ;
    internal long y ;
} ;
}
