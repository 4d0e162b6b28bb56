namespace Evneno.PDF
{
    /// <summary>
    /// x_scale and y_scale are 16.16 factors from font units to 26.6 pixels; the other lengths are
    /// in 26.6 pixels.
    /// </summary>
    internal class FT_Size_Metrics
    {
        internal ushort x_ppem;
        internal ushort y_ppem;

        internal long x_scale;
        internal long y_scale;

        internal long ascender;
        internal long descender;
        internal long height;
        internal long max_advance;
    }
}
