/*
 * Hint flag bits, each a distinct power of two so they combine with OR.
 */
namespace Evneno.PDF
{
    internal enum PSH_Hint_Flags
    {
        PSH_HINT_GHOST = 1,
        PSH_HINT_BOTTOM = 2,
        PSH_HINT_ACTIVE = 4,
        PSH_HINT_FITTED = 8,
    }
}
