/*
 * Pixel modes numbered 0 to 6 with no gaps, FT_PIXEL_MODE_NONE as the zero default and
 * FT_PIXEL_MODE_MAX = 7 one past the last mode.
 */
namespace Evneno.PDF
{
    internal enum FT_Pixel_Mode
    {
        FT_PIXEL_MODE_NONE = 0,
        FT_PIXEL_MODE_MONO = 1,
        FT_PIXEL_MODE_GRAY = 2,
        FT_PIXEL_MODE_GRAY2 = 3,
        FT_PIXEL_MODE_GRAY4 = 4,
        FT_PIXEL_MODE_LCD = 5,
        FT_PIXEL_MODE_LCD_V = 6,
        FT_PIXEL_MODE_MAX = 7,
    }
}
