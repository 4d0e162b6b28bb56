/*
 * List anchor that holds references to its first and last FT_ListNode.
 */
namespace Evneno.PDF
{
internal class FT_List
{
    internal FT_ListNode head ;
    internal FT_ListNode tail ;
} ;
}
