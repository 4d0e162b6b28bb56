/*
 * Render modes numbered 0 to 4, with FT_RENDER_MODE_MAX = 5 one past the last.
 */
namespace Evneno.PDF
{
    internal enum FT_Render_Mode
    {
        FT_RENDER_MODE_NORMAL = 0,
        FT_RENDER_MODE_LIGHT = 1,
        FT_RENDER_MODE_MONO = 2,
        FT_RENDER_MODE_LCD = 3,
        FT_RENDER_MODE_LCD_V = 4,
        FT_RENDER_MODE_MAX = 5,
    }
}
