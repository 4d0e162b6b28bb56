/*
 * Hint flag bits 1 and 2, which can be combined with OR.
 */
namespace Evneno.PDF
{
    internal enum PS_Hint_Flags
    {
        PS_HINT_FLAG_GHOST = 1,
        PS_HINT_FLAG_BOTTOM = 2,
    }
}
