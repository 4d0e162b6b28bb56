/*
 * Holds a numeric value and an object pointer for a stream descriptor.
 */
namespace Evneno.PDF
{
internal class FT_StreamDesc
{
    internal long value ;
    internal object      pointer ;

} ;
}
