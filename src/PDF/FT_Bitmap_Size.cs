namespace Evneno.PDF
{
    /// <summary>
    /// One embedded bitmap strike: x_ppem and y_ppem in 26.6 pixels, height in pixels.
    /// </summary>
    internal class FT_Bitmap_Size
    {
        internal short height;
        internal long x_ppem;
        internal long y_ppem;
    }
}
