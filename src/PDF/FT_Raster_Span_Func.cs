/*
 * Callback receiving count spans for scanline y as an array, plus a user object.
 */
namespace Evneno.PDF
{
    internal delegate void FT_Raster_Span_Func(int y, int count, FT_Span[] spans, object user);
}
