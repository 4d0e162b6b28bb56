namespace Evneno.Jpeg {

    /// <summary>
    /// Base of the filters that change each pixel in HSL space; subclasses say how in
    /// ApplyCorrection.
    /// </summary>
    internal abstract class CHslFilter: CFilter {

        internal CHslFilter(JpegImage pJpeg, int nParam):
            base (pJpeg, nParam) {
        }

        internal abstract void ApplyCorrection(_HSL hsl);

        internal override bool Apply() {
            m_pJpeg.m_pImage.MapHSL(ApplyCorrection);
            return true;
        }
    }
}
