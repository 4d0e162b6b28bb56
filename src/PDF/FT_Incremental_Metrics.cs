/*
 * Four metric values: x and y bearing, plus horizontal and vertical advance.
 */
namespace Evneno.PDF
{
internal class FT_Incremental_Metrics
{
    internal long bearing_x ;
    internal long bearing_y ;
    internal long advance ;
    internal long advance_v ;
} ;
}
