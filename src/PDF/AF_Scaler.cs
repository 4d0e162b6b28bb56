namespace Evneno.PDF
{
    /// <summary>
    /// The scales (16.16) and deltas (26.6) from a face's font units to pixels that the
    /// auto-hinter works with.
    /// </summary>
    internal class AF_Scaler
    {
        internal FT_Face face;
        internal long x_scale;
        internal long y_scale;
        internal long x_delta;
        internal long y_delta;
        internal FT_Render_Mode render_mode;
    }
}
