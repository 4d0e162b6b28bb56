/*
 * Kerning modes numbered 0 to 2, with FT_KERNING_DEFAULT as zero.
 */
namespace Evneno.PDF
{
    internal enum FT_Kerning_Mode
    {
        FT_KERNING_DEFAULT = 0,
        FT_KERNING_UNFITTED = 1,
        FT_KERNING_UNSCALED = 2,
    }
}
