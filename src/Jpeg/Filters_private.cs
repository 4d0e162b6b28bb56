/*
 * Applies pixel filters to a JpegImage's decoded buffer. ApplyFilter rejects four-component
 * images, builds the filter chosen by a FilterIDs value, then calls IsValidParam and Apply in that
 * order, turning a false result from either into an AuxException that carries the filter's
 * m_bstrError. The colour-mapping filters fill 256-entry lookup tables in their constructors, and
 * Apply rewrites each sample through them in place.
 */
namespace Evneno.Jpeg {
    using System.Drawing;


    #region Base Filter Class

    internal abstract class CFilter {
        internal string m_bstrError;
        internal int m_nParam;
        internal double m_fParam;
        internal JpegImage m_pJpeg;
        internal int m_nWidth;
        internal int m_nHeight;

        /// <summary>
        /// fParam is truncated toward zero for the integer-parameter filters, so 12.9 becomes 12;
        /// varParam is passed only to the Gaussian and kernel filters.
        /// </summary>
        internal static void ApplyFilter(JpegImage pJpeg, int nFilterID, 
            double fParam, object varParam) {

            if (pJpeg.m_pImage.m_nComponentCount == 4)
                AuxException.Throw("This method cannot be used with CMYK images.",
                    JpegErrors._ERROR_INVALID_ARG);

            CFilter pFilter = null;

            switch (nFilterID) {
                 case (int)FilterIDs.EvnenoFilterBrightness:
                    pFilter = new CBrightnessFilter(pJpeg, (int)fParam);
                    break;

                 case (int)FilterIDs.EvnenoFilterContrast:
                    pFilter = new CContrastFilter(pJpeg, (int)fParam);
                    break;

                 case (int)FilterIDs.EvnenoFilterSaturation:
                    pFilter = new CSaturationFilter(pJpeg, (int)fParam);
                    break;

                 case (int)FilterIDs.EvnenoFilterGaussian:
                    pFilter = new CGaussianFilter(pJpeg, fParam, varParam);
                    break;

                 case (int)FilterIDs.EvnenoFilterSharpen:
                    pFilter = new CSharpenFilter(pJpeg, (int)fParam);
                    break;

                 case (int)FilterIDs.EvnenoFilterKernel:
                    pFilter = new CKernelFilter(pJpeg, varParam);
                    break;

                 case (int)FilterIDs.EvnenoFilterThreshold:
                    pFilter = new CThresholdFilter(pJpeg, (int)fParam);
                    break;

                 case (int)FilterIDs.EvnenoFilterEdge:
                    pFilter = new CEdgeFilter(pJpeg);
                    break;

                 default:
                    // Throws, so pFilter is never null below.
                    AuxException.Throw("Invalid Filter ID.", JpegErrors._ERROR_BADFILTERID);
                    break;
            }

            // Validation follows construction, so the constructors have already built their tables
            // from a possibly out-of-range parameter; Apply runs only if validation passes.
            if (!pFilter.IsValidParam())
                AuxException.Throw(pFilter.Error, JpegErrors._ERROR_BADFILTERID);

            if (!pFilter.Apply())
                AuxException.Throw(pFilter.Error, JpegErrors._ERROR_BADFILTERID);

        }

        internal CFilter(JpegImage pJpeg, int nParam) {
            m_pJpeg = pJpeg;
            m_nParam = nParam;
            
            m_nWidth = pJpeg.m_pImage.m_nWidth;
            m_nHeight = pJpeg.m_pImage.m_nHeight;
        }

        internal abstract bool Apply();
        internal abstract bool IsValidParam();
        /// <summary>
        /// Clamps to the byte range: 300 gives 255 and −5 gives 0.
        /// </summary>
        internal static int Truncate(int b) { 
            if (b>255)
                return 255;
            else {
                if (b < 0)
                    return 0;
                else
                    return b;
            }
        }

        internal string Error {
            get {
              return m_bstrError;
            }
        }
    }
    #endregion

    #region In-place Color Mapping Filters

    /// <summary>
    /// Base for filters that remap each sample value independently through a table; subclasses fill
    /// the tables in their constructors.
    /// </summary>
    internal abstract class CInPlaceFilter: CFilter {
        internal byte[] m_arrMapGray = new byte[256];
        internal byte[] m_arrMapR = new byte[256];
        internal byte[] m_arrMapG = new byte[256];
        internal byte[] m_arrMapB = new byte[256];

        internal CInPlaceFilter(JpegImage pJpeg, int nParam):
            base (pJpeg, nParam) {
        }

        internal override bool Apply() {

            CImage pImage = m_pJpeg.m_pImage;
            int nComponentCount = pImage.m_nComponentCount;

            // One-component images use the gray table on every byte. Otherwise samples are
            // interleaved, and the first three samples of each pixel go through the R, G and B
            // tables while any further component is left as it is.
            if (nComponentCount == 1)       // Gray
                for (int i=0; i<pImage.m_nWidth * pImage.m_nHeight; i++)
                    pImage.m_data[i] = m_arrMapGray[pImage.m_data[i]];
            else
                for (int i=0; i<pImage.m_nWidth * pImage.m_nHeight * nComponentCount;
                    i+=nComponentCount) {
                        pImage.m_data[i+0] = m_arrMapR[pImage.m_data[i+0]];
                        pImage.m_data[i+1] = m_arrMapG[pImage.m_data[i+1]];
                        pImage.m_data[i+2] = m_arrMapB[pImage.m_data[i+2]];
                }
            return true;
        }

        internal abstract override bool IsValidParam();
    }

    internal class CBrightnessFilter: CInPlaceFilter {

        internal CBrightnessFilter(JpegImage pJpeg, int nParam):
            base (pJpeg, nParam) {

            int i;
            for (i=0; i<256; i++) {
                // With nParam 50, for example, 230 maps to 255 and 10 maps to 60.
                int b = Truncate(i + nParam);
                m_arrMapGray[i] = (byte)b;
                m_arrMapR[i] = (byte)b;
                m_arrMapG[i] = (byte)b;
                m_arrMapB[i] = (byte)b;
            }
        }

        internal override bool IsValidParam() {
            if (m_nParam < -255 || m_nParam > 255) {
                m_bstrError = "Brightness parameter must be in the range [-255, 255].";
                return false;
            }
            return true;
        }
    }

    internal class CConstrastFilter: CInPlaceFilter {

        internal CConstrastFilter(JpegImage pJpeg, int nParam):
            base (pJpeg, nParam) {

            // formula: [259 * (nParam + 255)] / [255 * (259 - nParam)]
            double fParam = 259.0 * (nParam + 255) / (255.0 * (259 - nParam));

            int i;
            for (i=0; i<256; i++) {
                // Values are stretched around mid-gray 128: with a factor of 2.97, input 150 maps
                // to 2.97·22 + 128 ≈ 193.
                int b = Truncate( (int)(fParam * (i - 128) + 128) );
                m_arrMapGray[i] = (byte)b;
                m_arrMapR[i] = (byte)b;
                m_arrMapG[i] = (byte)b;
                m_arrMapB[i] = (byte)b;
            }
        }

        internal override bool IsValidParam() {
            if (m_nParam < -255 || m_nParam > 255) {
                m_bstrError = "Contrast parameter must be in the range [-255, 255].";
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// Overrides ApplyCorrection to shift saturation by nParam percent instead of using a lookup
    /// table.
    /// </summary>
    internal class CSaturationFilter: CHslFilter {

        internal CSaturationFilter(JpegImage pJpeg, int nParam):
            base (pJpeg, nParam) {

            // Set after the base constructor returns; 40, for example, becomes 0.4.
            m_fParam = nParam / 100.0f;
        }

        internal override void ApplyCorrection(_HSL hsl) {
            // The shifted saturation is clamped to [0, 1], so 0.8 + 0.4 ends at 1.
            hsl.Saturation += m_fParam;

            if (hsl.Saturation > 1.0)
                hsl.Saturation = 1.0;
            else
                if (hsl.Saturation < 0.0)
                    hsl.Saturation = 0.0;
        }

        internal override bool IsValidParam() {
            if (m_nParam < -100 || m_nParam > 100) {
                m_bstrError = "Saturation parameter must be in the range [-100, 100].";
                return false;
            }
            return true;
        }
    }
    #endregion // CInPlaceFilter
}
