/*
 * Scaler flag bits; each is a distinct power of two, so they can be combined with OR.
 */
namespace Evneno.PDF
{
    internal enum AF_ScalerFlags
    {
        AF_SCALER_FLAG_NO_HORIZONTAL = 1,
        AF_SCALER_FLAG_NO_VERTICAL = 2,
        AF_SCALER_FLAG_NO_ADVANCE = 4,
    }
}
