/*
 * Point flag bits, each a distinct power of two for OR-ing into one mask; 8 is unused, so STRONG
 * follows INFLEX at 16.
 */
namespace Evneno.PDF
{
    internal enum PSH_Point_Enum
    {
        PSH_POINT_OFF = 1,
        PSH_POINT_SMOOTH = 2,
        PSH_POINT_INFLEX = 4,
        PSH_POINT_STRONG = 16,
        PSH_POINT_FITTED = 32,
        PSH_POINT_EXTREMUM = 64,
        PSH_POINT_POSITIVE = 128,
        PSH_POINT_NEGATIVE = 256,
        PSH_POINT_EDGE_MIN = 512,
        PSH_POINT_EDGE_MAX = 1024,
    }
}
