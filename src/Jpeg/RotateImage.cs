using System;

namespace Evneno.Jpeg
{
    /// <summary>
    /// Rotates packed pixel rows by any angle in degrees, clockwise as the image is seen. The new
    /// image is just large enough to hold the whole turned source; pixels that fall outside the
    /// source take the fill colour and have 0 in the alpha plane.
    /// </summary>
    internal class RotateImage
    {
        internal byte[] m_dstdib;
        internal byte[] m_alpha;
        private int m_nWidth;
        private int m_nHeight;

        internal RotateImage()
        {
        }

        internal int Width
        {
            get { return m_nWidth; }
        }

        internal int Height
        {
            get { return m_nHeight; }
        }

        /// <summary>
        /// color is 0x00RRGGBB for 3 components; other images fill with its low byte.
        /// With bExpand false the image keeps its size.
        /// </summary>
        internal bool rotate(byte[] data, int w, int h, int comps, float angle, int color, bool bExpand)
        {
            if (data == null || w <= 0 || h <= 0 || comps <= 0)
                return false;

            double rad = angle * Math.PI / 180.0;
            double cos = Math.Cos(rad);
            double sin = Math.Sin(rad);

            m_nWidth = w;
            m_nHeight = h;
            if (bExpand)
            {
                // The small tolerance keeps right angles from growing by a pixel through rounding.
                m_nWidth = Math.Max(1, (int)Math.Ceiling(Math.Abs(w * cos) + Math.Abs(h * sin) - 1e-6));
                m_nHeight = Math.Max(1, (int)Math.Ceiling(Math.Abs(w * sin) + Math.Abs(h * cos) - 1e-6));
            }

            byte[] fill = new byte[comps];
            for (int i = 0; i < comps; i++)
                fill[i] = (byte)color;
            if (comps == 3)
            {
                fill[0] = (byte)(color >> 16);
                fill[1] = (byte)(color >> 8);
            }

            m_dstdib = new byte[m_nWidth * m_nHeight * comps];
            m_alpha = new byte[m_nWidth * m_nHeight];

            int nDst = 0;
            for (int y = 0; y < m_nHeight; y++)
            {
                double dy = y + 0.5 - m_nHeight / 2.0;
                for (int x = 0; x < m_nWidth; x++)
                {
                    double dx = x + 0.5 - m_nWidth / 2.0;
                    // Inverse rotation: the source point that lands on this pixel.
                    int sx = (int)Math.Floor(cos * dx + sin * dy + w / 2.0);
                    int sy = (int)Math.Floor(-sin * dx + cos * dy + h / 2.0);

                    if (sx >= 0 && sx < w && sy >= 0 && sy < h)
                    {
                        Array.Copy(data, (sy * w + sx) * comps, m_dstdib, nDst * comps, comps);
                        m_alpha[nDst] = 255;
                    }
                    else
                        Array.Copy(fill, 0, m_dstdib, nDst * comps, comps);
                    nDst++;
                }
            }
            return true;
        }
    }
}
