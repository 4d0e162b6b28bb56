/*
 * Hint types numbered 1 and 2 with no zero member, so a default value names neither.
 */
namespace Evneno.PDF
{
    internal enum PS_Hint_Type
    {
        PS_HINT_TYPE_1 = 1,
        PS_HINT_TYPE_2 = 2,
    }
}
