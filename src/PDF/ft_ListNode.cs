/*
 * List node linking to previous and next nodes and carrying an untyped data object.
 */
namespace Evneno.PDF
{
internal class FT_ListNode
{
    internal FT_ListNode prev ;
    internal FT_ListNode next ;
    internal object data ;
};
}
