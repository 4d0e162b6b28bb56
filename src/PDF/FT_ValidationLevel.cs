/*
 * Validation levels numbered 0 to 2, with FT_VALIDATE_DEFAULT as zero.
 */
namespace Evneno.PDF
{
    internal enum FT_ValidationLevel
    {
        FT_VALIDATE_DEFAULT = 0,
        FT_VALIDATE_TIGHT = 1,
        FT_VALIDATE_PARANOID = 2,
    }
}
