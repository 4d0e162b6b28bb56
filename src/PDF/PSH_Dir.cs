/*
 * Directions where each opposite pair is negated: UP -1/DOWN 1, LEFT -2/RIGHT 2; NONE is 4.
 */
namespace Evneno.PDF
{
    internal enum PSH_Dir
    {
        PSH_DIR_NONE = 4,
        PSH_DIR_UP = -1,
        PSH_DIR_DOWN = 1,
        PSH_DIR_LEFT = -2,
        PSH_DIR_RIGHT = 2,
    }
}
