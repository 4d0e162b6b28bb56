/*
 * Keeps one image as a row-major byte array with m_nComponentCount interleaved bytes per pixel and
 * no row padding, together with its size, its libjpeg color space and an optional one-component
 * alpha image, and edits it in place. Pixels come from a solid color, from a copy of a raw buffer,
 * or from a started libjpeg decompressor. Resizing, cropping, quarter and free rotation, and
 * flipping each build or rearrange m_data, then carry the alpha image along so both keep the same
 * size. Color work (RGB and gray conversion, HSL mapping, sepia, sharpening, color replacement)
 * touches m_data only. Several of those steps do nothing unless the image has exactly three
 * components.
 */
using System;
using System.Drawing;
using System.Web;
using BitMiracle.LibJpeg;
using BitMiracle.LibJpeg.Classic;

namespace Evneno.Jpeg
{
    class CImage
    {
        /// <summary>
        /// Values run in declaration order from 0 (BELL) to 12 (TRIANGLE). STOCK_FILTERS is 13, the
        /// count: SetResampleFilter uses it as the modulus, and no case handles it.
        /// ResizeMultipleFilters maps Resize method m to value m - 3, so method 3 selects BELL and
        /// method 15 selects TRIANGLE.
        /// </summary>
        internal enum JPEG_STOCK_FILTERS
        {
            STOCK_FILTER_BELL,
            STOCK_FILTER_BOX,
            STOCK_FILTER_CATMULLROM,
            STOCK_FILTER_COSINE,
            STOCK_FILTER_CUBICCONVOLUTION,
            STOCK_FILTER_CUBICSPLINE,
            STOCK_FILTER_HERMITE,
            STOCK_FILTER_LANCZOS3,
            STOCK_FILTER_LANCZOS8,
            STOCK_FILTER_MITCHELL,
            STOCK_FILTER_QUADRATIC,
            STOCK_FILTER_QUADRATICBSPLINE,
            STOCK_FILTER_TRIANGLE,
            STOCK_FILTERS
        };

        /// <summary>
        /// Kernel signature for the resampler. It takes a signed, already scaled distance in source
        /// pixels and returns its weight; every stock filter below returns 0 outside its radius.
        /// </summary>
        internal delegate double pFnFilter(double s);

        internal int m_nWidth;
        internal int m_nHeight;

        /// <summary>
        /// Pixel (x, y) starts at (y * m_nWidth + x) * m_nComponentCount. Every operation that
        /// changes the size assigns a new array together with m_nWidth and m_nHeight.
        /// </summary>
        internal byte[] m_data;

        /// <summary>
        /// Optional one-component image kept at the same size as this one. Resize, Crop, Rotate and
        /// Flip repeat their operation on it, and RotateAnyDegree creates or updates it.
        /// </summary>
        internal CImage m_pAlpha;
        /// <summary>
        /// Bytes per pixel. The constructors set it from their source, and ToRGB and ToGrayscale
        /// change it together with m_data.
        /// </summary>
        internal int m_nComponentCount = 3;
        internal bool m_bTIFF;

        /// <summary>
        /// The constructors switch this to grayscale for one component and to CMYK for four; any
        /// other count keeps RGB.
        /// </summary>
        internal J_COLOR_SPACE m_nColorSpace = J_COLOR_SPACE.JCS_RGB;

        internal int Width
        {
            get { return m_nWidth; }
        }

        internal int Height
        {
            get { return m_nHeight; }
        }

        #region Constructors

        /// <summary>
        /// Fills a Width by Height three-component image with the low 24 bits of Color. On a
        /// little-endian host GetBytes gives the low byte first; reversing puts the unused top byte
        /// at index 0. Copying from index 1 therefore writes bits 16–23, 8–15 and 0–7 in that
        /// order. Example: 0x00FF8000 gives the bytes FF, 80, 00 for every pixel.
        /// </summary>
        internal CImage(int Width, int Height, uint Color)
        {
            m_data = new Byte[Width * Height * 3];
            byte[] ba = BitConverter.GetBytes(Color);
            Array.Reverse(ba);
            for (int n = 0; n < m_data.Length; n += 3)
            {
                Array.Copy(ba, 1, m_data, n, 3);
            }
            m_nWidth = Width;
            m_nHeight = Height;
            m_nComponentCount = 3;
        }

        /// <summary>
        /// Copies exactly Width * Height * Components bytes into a new array, so data may be longer
        /// than that but not shorter (Array.Copy throws when it is). The caller's array is not
        /// kept.
        /// </summary>
        internal CImage(byte[] data, int Width, int Height, int Components)
        {
            m_data = new Byte[Width * Height * Components];
            Array.Copy(data, m_data, m_data.Length);
            m_nWidth = Width;
            m_nHeight = Height;
            m_nComponentCount = Components;

            // Any component count other than 1 or 4, including 2, leaves the RGB default in place.
            if (Components == 1)
                m_nColorSpace = J_COLOR_SPACE.JCS_GRAYSCALE;

            if (Components == 4)
                m_nColorSpace = J_COLOR_SPACE.JCS_CMYK;
        }

        /// <summary>
        /// Reads the whole image from a decompressor that has already been started. Each
        /// jpeg_read_scanlines call fills a single reusable row buffer, which is then copied to
        /// offset nRow * Output_width * Out_color_components. Size and component count come from
        /// the decompressor's output fields, so any output scaling or color conversion chosen
        /// before starting shows up here.
        /// </summary>
        internal CImage(jpeg_decompress_struct jpegIn)
        {
            m_data = new Byte[jpegIn.Output_width * jpegIn.Output_height * jpegIn.Out_color_components];
            byte[][] row = new byte[1][];
            row[0] = new byte[jpegIn.Output_width * jpegIn.Out_color_components];
            for (int nRow = 0; nRow < jpegIn.Output_height; nRow++)
            {
                jpegIn.jpeg_read_scanlines(row, 1);
                Array.Copy(row[0], 0, m_data, jpegIn.Output_width * jpegIn.Out_color_components * nRow,
                    jpegIn.Output_width * jpegIn.Out_color_components);
            }

            m_nWidth = jpegIn.Output_width;
            m_nHeight = jpegIn.Output_height;
            m_nComponentCount = jpegIn.Out_color_components;

            if (m_nComponentCount == 1)
                m_nColorSpace = J_COLOR_SPACE.JCS_GRAYSCALE;

            if (m_nComponentCount == 4)
                m_nColorSpace = J_COLOR_SPACE.JCS_CMYK;
        }

        #endregion

        #region Resize

        /// <summary>
        /// Each destination pixel copies the source pixel at floor(newx * swidth / dw), floor(newy
        /// * sheight / dh). Example for width 2 to 5: the step is 0.4, so destination columns 0–4
        /// read source columns 0, 0, 0, 1, 1. Negative sizes leave the image unchanged. A zero size
        /// produces an empty buffer because the loops never run.
        /// </summary>
        internal void ResizeNN(int dw, int dh)
        {
           if (dw < 0 || dh < 0) {
              return;
           }

            int swidth, sheight, dwidth;
            byte[] spixels, dpixels;

            swidth = Width;
            sheight = Height;
            spixels = m_data;
            //get pixels from source
            dpixels = new byte[dw * dh * m_nComponentCount];
            //dest pixels initialized with 0(black)  
            dwidth = dw;

            double ww, hh;
            int dspix, sspix;
            int sindex, dindex;

            ww = (double)swidth / dwidth;
            hh = (double)sheight / dh;

            for (int newy = 0; newy < dh; newy++)
            {
                dspix = (int)(newy * hh);
                for (int newx = 0; newx < dwidth; newx++)
                {
                    dindex = m_nComponentCount * (newx + newy * dwidth);

                    sspix = (int)(newx * ww);
                    // Width is still the source width here because m_nWidth is replaced only after
                    // the loop. Assigning it earlier would change the source stride used by this
                    // index.
                    sindex = m_nComponentCount * (sspix + dspix * Width);

                    for (int i = 0; i < m_nComponentCount; i++)
                        dpixels[dindex++] = spixels[sindex++];
                }
            }
            m_nWidth = dwidth;
            m_nHeight = dh;
            m_data = dpixels;
        }

        /// <summary>
        /// Tent weight 1 - |x| on [-1, 1] and 0 elsewhere; x = 0 takes the first branch and returns
        /// 1. For a fraction a in [0, 1), TriangleFunction(-a) is 1 - a, while TriangleFunction(1 -
        /// a) and TriangleFunction(-(1 - a)) are both a.
        /// </summary>
        internal static float TriangleFunction(float x)
        {
            float result = 0;
            if (-1 <= x && x <= 0)
                result = x + 1;
            else if (0 < x && x <= 1)
                result = 1 - x;

            return result;
        }

        /// <summary>
        /// Interpolates one component between pixel (newx, newy) and its right, lower and diagonal
        /// neighbours. bpl is the bytes per row, cpl the bytes per pixel and sindex the component
        /// offset. The weights work out to (1-a)(1-b), a(1-b), (1-a)b and ab. Example: a = 0.25 and
        /// b = 0.5, with 100 at the pixel, 200 to the right, 50 below and 150 diagonal, give 37.5 +
        /// 25 + 18.75 + 18.75 = 100. The result is truncated, not rounded.
        /// </summary>
        internal static int Bilinear_Interpol
        (byte[] Image, int bpl, int cpl, int sindex, int newx, int newy, int xsize, int ysize, float a, float b)
        {
            // x111 = Image[sindex,x,y]
            int x111 = cpl * newx + newy * bpl + sindex;

            int x211;
            int x122;
            int x211_x122;
            int x111_x211 = Image[x111];

            // On the last column or row, missing neighbours are replaced by the nearest existing
            // ones. Reads therefore never leave the image, and an edge pixel is not blended with
            // the start of the next row.
            if (newx < xsize - 1)
            {
                x211 = Image[x111 + cpl];
                if (newy < ysize - 1)
                {
                    x122 = Image[x111 + bpl];
                    x211_x122 = Image[x111 + bpl + cpl];
                }
                else
                {
                    x122 = x111_x211;
                    x211_x122 = x211;
                }
            }
            else
            {
                x211 = x111_x211;
                if (newy < ysize - 1)
                    x122 = Image[x111 + bpl];
                else
                    x122 = x111_x211;

                x211_x122 = x122;
            }

            return (int)(x111_x211 * CImage.TriangleFunction(-a) * CImage.TriangleFunction(b)
            + x122 * CImage.TriangleFunction(-a) * CImage.TriangleFunction(-(1 - b))
            + x211 * CImage.TriangleFunction((1 - a)) * CImage.TriangleFunction(b)
            + x211_x122 * CImage.TriangleFunction(-(1 - a)) * CImage.TriangleFunction(-(1 - b)));
        }

        /// <summary>
        /// Bilinear resize. Each destination pixel maps to source position (newx * swidth / dw,
        /// newy * sheight / dh). The integer part picks the top-left neighbour, and the fraction
        /// becomes a and b for Bilinear_Interpol. Negative sizes return without change.
        /// </summary>
        internal void ResizeBL(int dw, int dh)
        {
            if (dw < 0 || dh < 0)
              return;

            int swidth = Width;
            int sheight = Height;
            byte[] dpixels = new byte[dw * dh * m_nComponentCount];

            // sum and count build a per-component average. The interpolated value counts once, and
            // when shrinking, source pixels that were stepped over may be added to it below.
            int[] sum = new int[m_nComponentCount];
            int[] count = new int[m_nComponentCount];
            // from_x and from_y keep their values between iterations to give the previous sample
            // position. from_x is not reset per row, so at newx = 0 prev_from_x is the previous
            // row's last position, and the column walk below adds nothing for that pixel.
            float from_x = 0;
            float from_y = 0;
            for (int newy = 0; newy < dh; newy++)
            {
                float prev_from_y = from_y;
                from_y = (float)newy * sheight / dh;
                int y = (int)from_y;

                for (int newx = 0; newx < dw; newx++)
                {
                    float prev_from_x = from_x;
                    from_x = (float)newx * swidth / dw;
                    int x = (int)from_x;

                    for (int i = 0; i < m_nComponentCount; i++)
                    {
                        sum[i] = Bilinear_Interpol(m_data, swidth * m_nComponentCount, m_nComponentCount, i, x, y, swidth, sheight, 
                            (from_x - x), (from_y - y));
                        count[i] = 1;
                    }

                    // When the step in either direction exceeds 1.5 source pixels, the pixels
                    // stepped over are also averaged in. The loops walk back from the current
                    // position in whole-pixel steps while still above the previous one. Example:
                    // width 100 to 20 with height unchanged, on row 3. from_x = 5 and prev 0 add
                    // columns 5, 4, 3, 2 and 1 of row 3, so count is 6. On row 0 from_y and
                    // prev_from_y are both 0, so no rows are walked.
                    if (from_x - prev_from_x > 1.5 || from_y - prev_from_y > 1.5)
                    {
                        for (float y_add = from_y; y_add > prev_from_y; y_add--)
                        {
                            int y_i = (int)y_add;
                            for (float x_add = from_x; x_add > prev_from_x; x_add--)
                            {
                                
                                int x_i = (int)x_add;
                                for (int i = 0; i < m_nComponentCount; i++)
                                {
                                    sum[i] = sum[i] + m_data[m_nComponentCount * (swidth * y_i + x_i) + i];
                                    count[i] = count[i] + 1;
                                }
                            }
                        }
                    }

                    // Integer division truncates the average before it is stored as a byte.
                    for(int i = 0; i < m_nComponentCount; i++) 
                        dpixels[m_nComponentCount * (newx + newy * dw) + i] = (Byte)(sum[i] / count[i]);
                }
            }

            // Size and buffer are replaced only after sampling, since the loops above read the old
            // m_data with the old width.
            m_nWidth = dw;
            m_nHeight = dh;
            m_data = dpixels;
        }

        /// <summary>
        /// Piecewise cubic in |x| with parameter a = 0.1: 1 at 0, 0 at 1 and at 2, and 0 beyond 2.
        /// The four taps still sum to 1. Example for a fraction of 0.5: taps at distances 1.5, 0.5,
        /// 0.5 and 1.5 give 0.0125 + 0.4875 + 0.4875 + 0.0125 = 1. The 1–2 piece equals
        /// a(|x|-1)(|x|-2)², which is never negative for this a.
        /// </summary>
        internal static float CubicInterpolation(float x)
        {
            float a = 0.1f;
            float x_abs;
            float x_quadratic;
            float x_cubic;
            float result = 0;
            if (x < 0)
            {
                x_abs = -x;
            }
            else
            {
                x_abs = x;
            }
            x_quadratic = x_abs * x_abs;
            x_cubic = x_quadratic * x_abs;
            if (x_abs <= 1.0)
            {
                result = (a + 2) * x_cubic - (a + 3) * x_quadratic + 1;
            }
            else if (x_abs <= 2.0)
            {
                result =  a * x_cubic - 5 * a * x_quadratic + 8 * a * x_abs - 4 * a;
            }

            return result;
        }
        /// <summary>
        /// Sums a 4 by 4 neighbourhood: columns newx-1 to newx+2 and rows newy-1 to newy+2. Each
        /// value is weighted by CubicInterpolation of its horizontal distance (weighted_x - a)
        /// times that of its vertical distance (weighted_y - b). Coordinates past an edge are
        /// clamped to the nearest edge pixel, so border pixels can count more than once. Adding 0.5
        /// before the cast rounds a non-negative sum to the nearest integer.
        /// </summary>
        internal static int Bicubic_Interpol(byte[] Image, int bpl, int cpl, int sindex, int newx, int newy, int xsize, int ysize, float a, float b)
        {
            int weighted_x;
            int weighted_y;
            float sum = 0;

            int x_add_y = cpl * newx + newy * bpl + sindex;

            int current_pixel_value = Image[x_add_y];
            float interpolation = 0;

            for (weighted_x = -1; weighted_x <= 2; weighted_x++)
            {
                for (weighted_y = -1; weighted_y <= 2; weighted_y++)
                {
                    int local_x = newx + weighted_x;
                    int local_y = newy + weighted_y;
                    if (local_x < 0) 
                        local_x = 0;
                    else if (local_x >= xsize) 
                        local_x = xsize - 1;

                    if (local_y < 0) 
                        local_y = 0;
                    else if (local_y >= ysize) 
                        local_y = ysize - 1;

                    current_pixel_value = Image[cpl * local_x + bpl * local_y + sindex];

                    interpolation = CubicInterpolation(-a + weighted_x) 
                                    * CubicInterpolation(-b + weighted_y);
                    sum = sum + current_pixel_value * interpolation;
                }
            }
            return (int)(sum + 0.5);
        }

        /// <summary>
        /// Same walk as ResizeBL, including the extra averaging of stepped-over source pixels when
        /// a step exceeds 1.5. The base sample comes from Bicubic_Interpol instead. Negative sizes
        /// return without change.
        /// </summary>
        internal void ResizeBC(int dw, int dh)
        {
           if (dw < 0 || dh < 0) {
              return;
           }

            int swidth = Width;
            int sheight = Height;
            byte[] dpixels = new byte[dw * dh * m_nComponentCount];

            int[] sum = new int[m_nComponentCount];
            int[] count = new int[m_nComponentCount];
            float from_x = 0;
            float from_y = 0;
            for (int newy = 0; newy < dh; newy++)
            {
                float prev_from_y = from_y;
                from_y = (float)newy * sheight / dh;
                int y = (int)from_y;

                for (int newx = 0; newx < dw; newx++)
                {
                    float prev_from_x = from_x;
                    from_x = (float)newx * swidth / dw;
                    int x = (int)from_x;

                    for (int i = 0; i < m_nComponentCount; i++)
                    {
                       sum[i] = Bicubic_Interpol(m_data, swidth * m_nComponentCount, m_nComponentCount, i, x, y, swidth, sheight, 
                            (from_x - x), (from_y - y));
                       count[i] = 1;
                    }

                    if (from_x - prev_from_x > 1.5 || from_y - prev_from_y > 1.5)
                    {
                        for (float y_add = from_y; y_add > prev_from_y; y_add--)
                        {
                            int y_i = (int)y_add;
                            for (float x_add = from_x; x_add > prev_from_x; x_add--)
                            {
                                int x_i = (int)x_add;
                                for (int i = 0; i < m_nComponentCount; i++)
                                {
                                    sum[i] = sum[i] + m_data[m_nComponentCount * (swidth * y_i + x_i) + i];
                                    count[i] = count[i] + 1;
                                }
                            }
                        }
                    }

                    for (int i = 0; i < m_nComponentCount; i++)
                        dpixels[m_nComponentCount * (newx + newy * dw) + i] = (Byte)(sum[i] / count[i]);
                }
            }

            m_nWidth = dw;
            m_nHeight = dh;
            m_data = dpixels;
        }
        #endregion

        #region Resample

        /// <summary>
        /// Returns sinc(x) · sinc(x / 3), written as 3 sin(πx) sin(πx/3) / (πx)². Returning 1 at x
        /// = 0 avoids dividing by zero. From |x| = 3 on it returns 0, matching
        /// DEFAULT_LANCZOS3_RADIUS.
        /// </summary>
        internal static double Lanczos3(double x)
        {
            if (x < 0) x = -x;
            if (x == 0) return 1;
            if (x < 3)
            {
                x = x * Math.PI;
                return 3 * Math.Sin(x) * Math.Sin(x / 3) / (x * x);
            }
            return 0;
        }

        /// <summary>
        /// Same form with window 8: 8 sin(πx) sin(πx/8) / (πx)², 1 at 0 and 0 from |x| = 8,
        /// matching DEFAULT_LANCZOS8_RADIUS. Its lobes go negative, which is why Resample clamps
        /// its results to 0–255.
        /// </summary>
        internal static double Lanczos8(double x)
        {
            if (x < 0) x = -x;
            if (x == 0) return 1;
            if (x < 8)
            {
                x = x * Math.PI;
                return 8 * Math.Sin(x) * Math.Sin(x / 8) / (x * x);
            }
            return 0;
        }

        /// <summary>
        /// 2|x|³ - 3|x|² + 1 for |x| &lt; 1: 1 at 0, 0.5 at 0.5 and 0 at 1, with zero slope at both
        /// ends.
        /// </summary>
        internal static double Hermite(double x)
        {
            if (x < 0) x = -x;
            if (x < 1)
                return (2 * x - 3) * x * x + 1;
            return 0;
        }

        /// <summary>
        /// Returns 1 for |x| ≤ 0.5 with both ends included, so two source pixels exactly 0.5 away
        /// on either side both get full weight.
        /// </summary>
        internal static double Box(double x)
        {
            if (x < 0) x = -x;
            if (x <= 0.5)
                return 1;
            return 0;
        }
        /// <summary>
        /// 1 - |x| for |x| &lt; 1: the same tent as TriangleFunction, in double precision.
        /// </summary>
        internal static double Triangle(double x)
        {
            if (x < 0) x = -x;
            if (x < 1)
                return 1 - x;
            return 0;
        }

        /// <summary>
        /// 0.75 - x² up to 0.5, then 0.5 (|x| - 1.5)² up to 1.5. Both pieces give 0.5 at |x| = 0.5,
        /// so the curve is continuous. Example: x = 1 returns 0.125.
        /// </summary>
        internal static double Bell(double x)
        {
            if (x < 0) x = -x;
            if (x < 0.5)
                return 0.75 - x * x;
            if (x < 1.5)
                return 0.5 * Math.Pow(x - 1.5, 2);
            return 0;
        }

        /// <summary>
        /// Gives 2/3 at 0, 1/6 at |x| = 1 from either piece, and 0 from 2 on; no value is negative.
        /// </summary>
        internal static double CubicSpline(double x)
        {
            if (x < 0) x = -x;
            if (x < 1)
            {
                double tt = x * x;
                return (0.5 * tt * x - tt + (2.0 / 3.0));
            }
            else if (x < 2)
            {
                x = 2 - x;
                return (Math.Pow(x, 3) / 6);
            }
            return 0;
        }

        /// <summary>
        /// Both pieces are divided by 6. Values are about 0.889 at 0, exactly 1/18 at |x| = 1 from
        /// either piece, and 0 at 2.
        /// </summary>
        internal static double Mitchell(double x)
        {
            if (x < 0) x = -x;
            double tt = x * x;
            if (x < 1)
            {
                x = (7.0 * (x * tt)) + (-12.0 * tt) + (16.0 / 3.0);
                return x / 6.0;
            }
            else if (x < 2)
            {
                x = (-(7.0 / 3.0)) * (x * tt) + (12.0 * tt) + (-20.0 * x) + (32.0 / 3.0);
                return x / 6.0;
            }
            return 0;
        }

        /// <summary>
        /// (cos(πx) + 1) / 2 on [-1, 1]: 1 at 0, 0.5 at ±0.5 and 0 at ±1. It tests the range
        /// directly instead of folding the sign, which gives the same values because cos is even.
        /// </summary>
        internal static double Cosine(double x)
        {
            if ((x >= -1) && (x <= 1))
                return (Math.Cos(x * Math.PI) + 1.0) / 2.0;
            return 0;
        }

        /// <summary>
        /// Gives 1 at 0 and 0 at 1 and at 2, so a sample exactly on a source pixel reproduces that
        /// pixel. The 1–2 piece is negative, e.g. -0.0625 at 1.5, and Resample's clamp to 0–255
        /// absorbs the overshoot.
        /// </summary>
        internal static double CatmullRom(double x)
        {
            if (x < 0) x = -x;

            double tt = x * x;

            if (x <= 1)
            {
                return (1.5 * tt * x - 2.5 * tt + 1);
            }
            else if (x <= 2)
            {
                return (-0.5 * tt * x + 2.5 * tt - 4 * x + 2);
            }

            return 0;
        }

        /// <summary>
        /// Two quadratic pieces that meet at 0.5 with value 0.5. It gives 1 at 0 and 0 at 1.5, and
        /// is negative between 1 and 1.5 (e.g. -0.0625 at 1.25).
        /// </summary>
        internal static double Quadratic(double x)
        {
            if (x < 0) x = -x;
            if (x <= 0.5)
            {
                return (-2 * x * x + 1);
            }
            else if (x <= 1.5)
            {
                return (x * x - 2.5 * x + 1.5);
            }
            return 0;
        }

        /// <summary>
        /// Gives 0.75 at 0, 0.5 at |x| = 0.5 from either piece, and 0 at 1.5. The outer piece
        /// equals 0.5 (|x| - 1.5)², so it returns the same values as Bell.
        /// </summary>
        internal static double QuadraticBSpline(double x)
        {
            if (x < 0) x = -x;
            if (x <= 0.5)
            {
                return (-x * x + 0.75);
            }
            else if (x <= 1.5)
            {
                return (0.5 * x * x - 1.5 * x + 1.125);
            }
            return 0;
        }

        /// <summary>
        /// Three cubic pieces covering |x| up to 3. It gives 1 at 0 and 0 at 1, 2 and 3, and
        /// adjacent pieces agree at those points.
        /// </summary>
        internal static double CubicConvolution(double x)
        {
            if (x < 0) x = -x;
            double tt = x * x;

            if (x <= 1)
            {
                return ((4.0 / 3.0) * tt * x - (7.0 / 3.0) * tt + 1);
            }
            else if (x <= 2)
            {
                return (-(7.0 / 12.0) * tt * x + 3 * tt - (59.0 / 12.0) * x + 2.5);
            }
            else if (x <= 3)
            {
                return ((1.0 / 12.0) * tt * x - (2.0 / 3.0) * tt + (7.0 / 4.0) * x - 1.5);
            }

            return 0;
        }

        /// <summary>
        /// Chooses a kernel and its radius for a filter index. The index is first reduced modulo
        /// STOCK_FILTERS (13), so 20 selects LANCZOS3 (7), and every value 0–12 has a case that
        /// returns true. C# keeps the sign in %, so a negative index stays negative. It then hits
        /// default, returns false and leaves both ref arguments as they were.
        /// </summary>
        internal static bool SetResampleFilter(JPEG_STOCK_FILTERS dwFilter, ref pFnFilter ppFnFilter, ref double pdRadius)
        {
            bool rv = true;
            dwFilter = (JPEG_STOCK_FILTERS)(((int)dwFilter) % ((int)JPEG_STOCK_FILTERS.STOCK_FILTERS));
            switch (dwFilter)
            {
                case JPEG_STOCK_FILTERS.STOCK_FILTER_LANCZOS3:
                    ppFnFilter = Lanczos3; pdRadius = DEFAULT_LANCZOS3_RADIUS;
                    break;
                case JPEG_STOCK_FILTERS.STOCK_FILTER_LANCZOS8:
                    ppFnFilter = Lanczos8; pdRadius = DEFAULT_LANCZOS8_RADIUS;
                    break;
                case JPEG_STOCK_FILTERS.STOCK_FILTER_HERMITE:
                    ppFnFilter = Hermite; pdRadius = DEFAULT_HERMITE_RADIUS;
                    break;
                case JPEG_STOCK_FILTERS.STOCK_FILTER_BOX:
                    ppFnFilter = Box; pdRadius = DEFAULT_BOX_RADIUS;
                    break;
                case JPEG_STOCK_FILTERS.STOCK_FILTER_TRIANGLE:
                    ppFnFilter = Triangle; pdRadius = DEFAULT_TRIANGLE_RADIUS;
                    break;
                case JPEG_STOCK_FILTERS.STOCK_FILTER_BELL:
                    ppFnFilter = Bell; pdRadius = DEFAULT_BELL_RADIUS;
                    break;
                case JPEG_STOCK_FILTERS.STOCK_FILTER_CUBICSPLINE:
                    ppFnFilter = CubicSpline; pdRadius = DEFAULT_CUBICSPLINE_RADIUS;
                    break;
                case JPEG_STOCK_FILTERS.STOCK_FILTER_MITCHELL:
                    ppFnFilter = Mitchell; pdRadius = DEFAULT_MITCHELL_RADIUS;
                    break;
                case JPEG_STOCK_FILTERS.STOCK_FILTER_COSINE:
                    ppFnFilter = Cosine; pdRadius = DEFAULT_COSINE_RADIUS;
                    break;
                case JPEG_STOCK_FILTERS.STOCK_FILTER_CATMULLROM:
                    ppFnFilter = CatmullRom; pdRadius = DEFAULT_CATMULLROM_RADIUS;
                    break;
                case JPEG_STOCK_FILTERS.STOCK_FILTER_QUADRATIC:
                    ppFnFilter = Quadratic; pdRadius = DEFAULT_QUADRATIC_RADIUS;
                    break;
                case JPEG_STOCK_FILTERS.STOCK_FILTER_QUADRATICBSPLINE:
                    ppFnFilter = QuadraticBSpline; pdRadius = DEFAULT_QUADRATICBSPLINE_RADIUS;
                    break;
                case JPEG_STOCK_FILTERS.STOCK_FILTER_CUBICCONVOLUTION:
                    ppFnFilter = CubicConvolution; pdRadius = DEFAULT_CUBICCONVOLUTION_RADIUS;
                    break;
                default:
                    rv = false;
                    break;
            }
            return rv;
        }

        /// <summary>
        /// Each radius equals the distance from which its kernel returns 0, e.g. 0.5 for Box and 3
        /// for CubicConvolution. Resample uses it to bound how many source pixels each output
        /// visits.
        /// </summary>
        private const double DEFAULT_LANCZOS8_RADIUS = 8.0;
        private const double DEFAULT_LANCZOS3_RADIUS = 3.0;
        private const double DEFAULT_HERMITE_RADIUS = 1.0;
        private const double DEFAULT_BOX_RADIUS = 0.5;
        private const double DEFAULT_TRIANGLE_RADIUS = 1.0;
        private const double DEFAULT_BELL_RADIUS = 1.5;
        private const double DEFAULT_CUBICSPLINE_RADIUS = 2.0;
        private const double DEFAULT_MITCHELL_RADIUS = 2.0;
        private const double DEFAULT_COSINE_RADIUS = 1.0;
        private const double DEFAULT_CATMULLROM_RADIUS = 2.0;
        private const double DEFAULT_QUADRATIC_RADIUS = 1.5;
        private const double DEFAULT_QUADRATICBSPLINE_RADIUS = 1.5;
        private const double DEFAULT_CUBICCONVOLUTION_RADIUS = 3.0;


        /// <summary>
        /// Resamples with stock filter method - 3, so method 3 is BELL and method 16 wraps back to
        /// BELL. method must be at least 3 so that SetResampleFilter finds a filter; its bool
        /// result is not checked here.
        /// </summary>
        internal void ResizeMultipleFilters(int nWidth, int nHeight, int method)
        {
            pFnFilter ppFnFilter = null;
            double pdRadius = 0.0;

            SetResampleFilter((JPEG_STOCK_FILTERS)(method - 3),ref ppFnFilter, ref pdRadius);

            byte[] ibuf = m_data;
            byte[] obuf = new byte[nWidth * nHeight * m_nComponentCount];

            // Resample only reads ibuf and writes a separate obuf, so m_data and the size fields
            // are swapped only after it returns.
            Resample(ibuf, m_nWidth, m_nHeight, obuf, nWidth, nHeight, ppFnFilter, pdRadius, m_nComponentCount);

            m_nWidth = nWidth;
            m_nHeight = nHeight;
            m_data = obuf;
        }
        /// <summary>
        /// Separable two-pass resampler. Pass one filters each source row horizontally into tempim
        /// (ow by ih). Pass two filters tempim vertically into obuf (ow by oh). Each pass first
        /// builds a table of contributing source indices and weights for every output position.
        /// Each output value is the weighted sum divided by that table's weight total, so a
        /// filter's weights need not sum to 1.
        /// </summary>
        private void Resample(byte[] ibuf, int iw, int ih, byte[] obuf, int ow, int oh, 
            pFnFilter filter, double dRadius, int nComponents)
        {
            int x, y, i, n;
            double xscale, yscale;
            uint accpix;
            int val;
            double[] kernel;
            int[] kkstop, kkindex;
            double[] kwidth, kraddi;
            double[] kf;
            int[] kl, kwsize;
            // Per-component accumulators; only the first nComponents entries are used. The uint
            // packing below holds at most four 8-bit components per pixel.
            double[] xtot = new double[5];
            uint[] tempim;
            int ptr;

            xscale = (double)ow / iw;
            yscale = (double)oh / ih;

            kernel = null;
            kkstop = null;
            kkindex = null;
            kwidth = null;
            kraddi = null;
            kf = null;
            kl = null;
            kwsize = null;

            //  *** Pre-compute filter contributions for each x position
            tempim = new uint[ow * ih];

            double center, scale;
            // When enlarging (xs > 1) the kernel is used unchanged. When shrinking it is stretched
            // by 1/xs: rad widens and scale compresses the argument, so each output covers the
            // source pixels it spans. Example: 100 to 50 columns with Triangle (radius 1) gives
            // scale 0.5, rad 2 and n = 5 slots per output column.
            double xs = xscale, rad = dRadius;
            if (xs > 1.0)
            {
                scale = 1;
                rad = dRadius;
            }
            else
            {
                scale = xs;
                rad = dRadius / xs;
            }

            // Slots reserved per output position. The in-range source positions from xMin to xMax
            // that get stored number at most (int)(2 * rad) + 1, which equals n.
            n = (int)(rad * 2 + 1);

            kernel = new double[ow * n];
            kkstop = new int[ow * n];
            kkindex = new int[ow];
            kwidth = new double[ow];
            for (i = 0; i < ow; i++)
            {
                // Output column i owns the n-slot slice of kernel and kkstop that starts at i * n.
                // kkindex[i] counts the slots filled, and kwidth[i] sums their weights.
                RavenPtr<double> rkernel = new RavenPtr<double>(kernel, i * n);
                RavenPtr<int> rkkstop = new RavenPtr<int>(kkstop, i * n);
                kkindex[i] = 0;
                kwidth[i] = 0.0;

                // center is output column i in source coordinates. Continuing the example, i = 10
                // gives center 20 and scans x from 18 to 22, with weights 0 (skipped), 0.5, 1, 0.5
                // and 0 (skipped). kwidth is 2, so the output is (0.5·p19 + p20 + 0.5·p21) / 2.
                center = i / xs;
                int xMin = (int)(center + 0.5 - rad);
                int xMax = (int)(xMin + 2 * rad);

                for (x = xMin; x <= xMax; x++)
                {
                    // Source positions outside the row, and zero weights, are left out rather than
                    // clamped. Edge outputs therefore use fewer taps and are normalised by their
                    // smaller kwidth.
                    if (x < 0 || x >= iw)
                        continue;

                    double w = filter((center - x) * scale);
                    if (w == 0)
                        continue;

                    int index = kkindex[i];
                    rkkstop[index] = x;
                    rkernel[index] = w;
                    kwidth[i] = kwidth[i] + w;
                    kkindex[i]++;
                }
            }
            for (x = 0; x < ow; x++)
            {
                RavenPtr<double> rkernel = new RavenPtr<double>(kernel, x * n);
                RavenPtr<int> rkkstop = new RavenPtr<int>(kkstop, x * n);

                for (y = 0; y < ih; y++)
                {
                    for (i = 0; i < nComponents; i++)
                        xtot[i] = 0.0;

                    for (int k = 0; k < kkindex[x]; k++)
                    {
                        double w = rkernel[k];
                        ptr = nComponents * (rkkstop[k] + y * iw);

                        for (i = 0; i < nComponents; i++)
                        {
                            xtot[i] = xtot[i] + (ibuf[ptr] & 0xFF) * w;
                            ptr++;
                        }
                    }

                    // Packs the filtered components into one uint, 8 bits each, with component 0
                    // in the low byte; for RGB the value is b << 16 | g << 8 | r. Each value is
                    // clamped to 0–255 first because kernels with negative lobes can overshoot.
                    accpix = 0;
                    for (i = 0; i < nComponents; i++)
                    {
                        accpix <<= 8;
                        val = (int)(xtot[nComponents - i - 1] / kwidth[x]);
                        if (val < 0)
                            val = 0;
                        else if (val > 0xFF)
                            val = 0xFF;

                        accpix |= (uint)val;
                    }

                    tempim[x + y * ow] = accpix;
                }
            }

            // The second pass repeats the table construction for rows, using yscale. kf, kl,
            // kwsize and kraddi play the roles of kernel, kkstop, kkindex and kwidth, and n is
            // recomputed for the vertical radius.
            if (yscale > 1.0)
            {
                scale = 1.0;
                rad = dRadius;
            }
            else
            {
                scale = yscale;
                rad = dRadius / yscale;
            }

            n = (int)(rad * 2.0 + 1.0);

            kf = new double[oh * n];
            kl = new int[oh * n];
            kwsize = new int[oh];
            kraddi = new double[oh];
            for (i = 0; i < oh; i++)
            {
                RavenPtr<double> rkf = new RavenPtr<double>(kf, i * n);
                RavenPtr<int> rkl = new RavenPtr<int>(kl, i * n);
                kwsize[i] = 0;
                kraddi[i] = 0.0;

                center = i / yscale;
                int xMin = (int)(center + 0.5 - rad);
                int xMax = (int)(xMin + 2 * rad);

                for (x = xMin; x <= xMax; x++)
                {
                    if (x < 0 || x >= ih)
                        continue;

                    double w = filter((center - x) * scale);
                    if (w == 0)
                        continue;

                    int index = kwsize[i];
                    rkl[index] = x;
                    rkf[index] = w;
                    kraddi[i] = kraddi[i] + w;
                    kwsize[i]++;
                }
            }

            for (x = 0; x < ow; x++)
            {
                for (y = 0; y < oh; y++)
                {
                    RavenPtr<double> rkf = new RavenPtr<double>(kf, y * n);
                    RavenPtr<int> rkl = new RavenPtr<int>(kl, y * n);

                    for (i = 0; i < nComponents; i++)
                        xtot[i] = 0.0;

                    for (int k = 0; k < kwsize[y]; k++)
                    {
                        double w = rkf[k];
                        // Unpacking takes the low byte first, so xtot[i] again gathers component
                        // i.
                        accpix = tempim[x + ow * rkl[k]];
                        for (i = 0; i < nComponents; i++)
                        {
                            xtot[i] = xtot[i] + (accpix & 0xFF) * w;
                            accpix >>= 8;
                        }
                    }

                    // ptr starts one past this pixel's last byte and is pre-decremented, so
                    // component order is kept. Example for three components at pixel p: slots
                    // 3p+2, 3p+1 and 3p receive xtot[2], xtot[1] and xtot[0].
                    ptr = nComponents * (x + y * ow + 1);
                    for (i = 0; i < nComponents; i++)
                    {
                        val = (int)(xtot[nComponents - i - 1] / kraddi[y]);
                        if (val < 0)
                            val = 0;
                        else if (val > 0xFF)
                            val = 0xFF;

                        obuf[--ptr] = (Byte)val;
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Methods 0, 1 and 2 pick nearest-neighbour, bilinear and bicubic sampling; any other
        /// value goes to the filter resampler as filter method - 3. The alpha image, when present,
        /// is resized afterwards with the same method so it keeps the new size.
        /// </summary>
        internal void Resize(int newW, int newH, int method)
        {
            switch (method)
            {
                case 0:
                    ResizeNN(newW, newH);
                    break;
                case 1:
                    ResizeBL(newW, newH);
                    break;
                case 2:
                    ResizeBC(newW, newH);
                    break;
                default:
                    ResizeMultipleFilters(newW, newH, method);
                    break;
            }

            if (m_pAlpha != null)
            {
                // note, Alpha keeping equal compare to RGB
                m_pAlpha.Resize(newW, newH, method);
            }
        }

        #region Rotation

        /// <summary>
        /// Rotates by fAngle through RotateImage, passing Color as the fill. On success the image
        /// takes RotateImage's output size and a copy of its buffer. RI.m_alpha is read as one byte
        /// per output pixel.
        /// </summary>
        internal bool RotateAnyDegree(float fAngle, uint Color)
        {
            RotateImage RI = new RotateImage();
            if (RI.rotate(m_data, Width, Height, m_nComponentCount, fAngle, (int)Color, true))
            {
                m_nWidth = RI.Width;
                m_nHeight = RI.Height;

                m_data = new byte[RI.m_dstdib.Length];
                Array.Copy(RI.m_dstdib, m_data, RI.m_dstdib.Length);

                // With an alpha image present, it is rotated through this same method and then set
                // to 0 wherever RI.m_alpha is 0. That nested call finds no alpha on the alpha
                // image, so it takes the else branch and gives the alpha image one of its own.
                // Without an alpha image, RI.m_alpha becomes a new one-component alpha. The main
                // image is already replaced when the nested call runs, so a false return does not
                // mean nothing changed.
                if (m_pAlpha != null)
                {
                    if (!m_pAlpha.RotateAnyDegree(fAngle, Color))
                        return false;

                    for (int i = 0; i < Width * Height; i++)
                    {
                        if (RI.m_alpha[i] == 0)
                            m_pAlpha.m_data[i] = 0;
                    }
                }
                else
                    m_pAlpha = new CImage(RI.m_alpha, Width, Height, 1);

                return true;
            }
            return false;
        }

        #endregion

        /// <summary>
        /// Cuts the rectangle from x0 to x1 - 1 and from y0 to y1 - 1. The rectangle may reach past
        /// the image, and parts outside it are filled with BrushColor. It returns without change
        /// for an empty or inverted rectangle, for no pixel data, or for a rectangle equal to the
        /// whole image.
        /// </summary>
        internal void Crop(int x0, int y0, int x1, int y1, uint BrushColor)
        {
            if (x0 >= x1)
                return;

            if (y0 >= y1)
                return;

            if (m_data == null)
                return;

            if (x0 == 0 && x1 == Width && y0 == 0 && y1 == Height)
                return;

            int w = x1 - x0;
            int h = y1 - y0;

            byte[] buf = new byte[w * m_nComponentCount * h];
            // For three components the fill takes red from bits 16–23, green from 8–15 and blue
            // from 0–7 of BrushColor. For any other count, including the alpha image, every byte
            // gets the low byte.
            if (m_nComponentCount == 3)
            {
                int ii = 0;

                byte btB = (byte)(BrushColor & 0x00FF);
                byte btG = (byte)((BrushColor & 0xFF00) >> 8);
                byte btR = (byte)((BrushColor & 0xFF0000) >> 16);
                for (int jj = 0; jj < h; jj++)
                {
                    for (int kk = 0; kk < w; kk++)
                    {
                        buf[ii + 2] = btB;
                        buf[ii + 1] = btG;
                        buf[ii] = btR;
                        ii += m_nComponentCount;
                    }
                }
            }
            else
            {
                for (int i = 0; i < w * m_nComponentCount * h; i++)
                    buf[i] = (byte)(BrushColor & 0xFF);
            }

            // Copies only the overlap of the rectangle and the image, row by row, shifted by how
            // far the rectangle starts before the image. Example: a 10 by 10 image cropped to (-2,
            // -2)–(5, 5) gives a 7 by 7 result. Source rows and columns 0–4 land at buffer rows
            // and columns 2–6, and the rest keeps BrushColor.
            if (x0 < this.Width && x1 > 0 && y0 < this.Height && y1 > 0)
            {
                int newX0 = Math.Max(0, x0);
                int newY0 = Math.Max(0, y0);
                int newX1 = Math.Min(Width, x1);
                int newY1 = Math.Min(Height, y1);
                int xBufOffset = -Math.Min(0, x0);
                int yBufOffset = -Math.Min(0, y0);
                int newW = newX1 - newX0;
                int newH = newY1 - newY0;
                if (newW > 0 && newH > 0)
                {
                    for (int j = 0; j < newH; j++)
                    {
                        Array.Copy(m_data, ((j + newY0) * Width + newX0) * m_nComponentCount,
                            buf, ((j + yBufOffset) * (w) + xBufOffset) * m_nComponentCount, newW * m_nComponentCount);
                    }
                }
            }

            m_nWidth = w;
            m_nHeight = h;
            m_data = buf;

            if (m_pAlpha != null)
            {
                // note, Alpha keeping equal compare to RGB
                m_pAlpha.Crop(x0, y0, x1, y1, BrushColor);
            }
        }

        /// <summary>
        /// Quarter turn into a new buffer, after which width and height swap. Clockwise sends
        /// source (w, h) to column Height - 1 - h, row w; counter-clockwise sends it to column h,
        /// row Width - 1 - w. Example on a 3 by 2 image: the top-left pixel goes to (1, 0) in the
        /// new 2 by 3 image, or to (0, 2).
        /// </summary>
        internal void Rotate(bool ClockWise)
        {
            if (m_data == null)
                return;

            byte[] buf = new byte[Width * Height * m_nComponentCount];
            for (int h = 0; h < Height; h++)
            {
                for (int w = 0; w < Width; w++)
                {
                    for (int i = 0; i < m_nComponentCount; i++)
                    {
                        if (ClockWise)
                            buf[(Height - h - 1 + w * Height) * m_nComponentCount + i] =
                                m_data[(w + h * Width) * m_nComponentCount + i];
                        else
                            buf[(h + (Width - w - 1) * Height) * m_nComponentCount + i] =
                                m_data[(w + h * Width) * m_nComponentCount + i];
                    }
                }
            }

            int tmp = Width;
            m_nWidth = Height;
            m_nHeight = tmp;

            m_data = buf;

            if (m_pAlpha != null)
            {
                // note, Alpha keeping equal compare to RGB
                m_pAlpha.Rotate(ClockWise);
            }
        }

        /// <summary>
        /// Grayscale is expanded by copying each value into three bytes. Four components are
        /// converted in place through IccProfile.CMYK2RGB. Images with any other count are left
        /// alone.
        /// </summary>
        internal void ToRGB()
        {
            if (m_nComponentCount == 1)
            {
                m_nComponentCount = 3;
                m_nColorSpace = J_COLOR_SPACE.JCS_RGB;
                byte[] buf = new byte[Width * Height * m_nComponentCount];
                int ii = 0;
                for (int i = 0; i < Height * Width; i++)
                {
                    buf[ii++] = m_data[i];
                    buf[ii++] = m_data[i];
                    buf[ii++] = m_data[i];
                }
                m_data = buf;
            }
            else if (m_nComponentCount == 4)
            {
                // The profile is loaded on every call, before the pixel loop.
                IccProfile iccInLink = new IccProfile();
                iccInLink.LoadProfileFromResource();

                byte[] outRGB = new byte[3];
                double[] src = new double[4];
                int nCurrent = 0;
                // Each byte is inverted (x ^ 255 equals 255 - x) and scaled to 0–1, so 0 becomes
                // 1.0 and 255 becomes 0.0. RGB results go back into m_data at 3 bytes per pixel
                // while reading at 4, so writes stay behind reads. m_data keeps its
                // four-byte-per-pixel length; only the first Width * Height * 3 bytes are
                // meaningful afterwards.
                for (int i = 0; i < Height * Width * m_nComponentCount; i += 4)
                {
                    src[0] = (m_data[i] ^ (byte)255) / 255.0;
                    src[1] = (m_data[i + 1] ^ (byte)255) / 255.0;
                    src[2] = (m_data[i + 2] ^ (byte)255) / 255.0;
                    src[3] = (m_data[i + 3] ^ (byte)255) / 255.0;

                    iccInLink.CMYK2RGB(src, outRGB);

                    m_data[nCurrent] = outRGB[0];
                    m_data[nCurrent + 1] = outRGB[1];
                    m_data[nCurrent + 2] = outRGB[2];
                    nCurrent += 3;
                }

                m_nComponentCount = 3;
                m_nColorSpace = J_COLOR_SPACE.JCS_RGB;
            }
        }

        /// <summary>
        /// Swaps pixels in place across the vertical axis, the horizontal axis, or both. Width / 2
        /// and Height / 2 round down, so the middle column or row of an odd size stays put. Example
        /// for width 5: columns 0 and 1 swap with 4 and 3, and column 2 stays.
        /// </summary>
        internal void Flip(bool hflip, bool vflip)
        {
            if (m_data == null)
                return;

            if (hflip)
            {
                for (int h = 0; h < Height; h++)
                {
                    for (int w = 0; w < Width / 2; w++)
                    {
                        int XMirrored = Width - 1 - w;

                        for (int i = 0; i < m_nComponentCount; i++)
                        {
                            byte btTemp = m_data[(XMirrored + h * Width) * m_nComponentCount + i];
                            m_data[(XMirrored + h * Width) * m_nComponentCount + i] = m_data[(w + h * Width) * m_nComponentCount + i];
                            m_data[(w + h * Width) * m_nComponentCount + i] = btTemp;
                        }
                    }
                }
            }

            if (vflip)
            {
                for (int h = 0; h < Height / 2; h++)
                {
                    for (int w = 0; w < Width; w++)
                    {
                        int YMirrored = Height - 1 - h;

                        for (int i = 0; i < m_nComponentCount; i++)
                        {
                            byte btTemp = m_data[(w + YMirrored * Width) * m_nComponentCount + i];
                            m_data[(w + YMirrored * Width) * m_nComponentCount + i] = m_data[(w + h * Width) * m_nComponentCount + i];
                            m_data[(w + h * Width) * m_nComponentCount + i] = btTemp;
                        }
                    }
                }
            }

            if (m_pAlpha != null)
            {
                // note, Alpha keeping equal compare to RGB
                m_pAlpha.Flip(hflip, vflip);
            }
        }

        /// <summary>
        /// Replaces the first three components of each pixel (fewer if the image has fewer) with
        /// one gray value and keeps the component count, so a fourth component is untouched.
        /// Methods 1 and 2 on three components use integer weights that sum to 1025, then shift
        /// right by 10. Example for method 1 and (200, 100, 50): 61400 + 60100 + 5850 = 127350, and
        /// &gt;&gt; 10 gives 124. Every other case averages with integer division, giving 116 for
        /// the same pixel.
        /// </summary>
        internal void Grayscale(int nMethod)
        {
            int nColors = m_nComponentCount > 3 ? 3 : m_nComponentCount;

            int nij = 0;
            for (int jj = 0; jj < Height; jj++)
            {
                for (int ii = 0; ii < Width; ii++)
                {
                    int nSpectrum;
                    if (nMethod == 1 && nColors == 3)
                        nSpectrum = (307 * m_data[nij] + 601 * m_data[nij + 1] + 117 * m_data[nij + 2]) >> 10;
                    else if (nMethod == 2 && nColors == 3)
                        nSpectrum = (218 * m_data[nij] + 733 * m_data[nij + 1] + 74 * m_data[nij + 2]) >> 10;
                    else
                    {
                        nSpectrum = 0;
                        for (int i = 0; i < nColors; i++)
                            nSpectrum += m_data[nij + i];
                        nSpectrum /= nColors;
                    }

                    for (int i = 0; i < nColors; i++)
                    {
                        m_data[nij + i] = (byte)nSpectrum;
                    }
                    nij += m_nComponentCount;
                }
            }
        }

        /// <summary>
        /// Converts to RGB first, so one- and four-component images become three, then grays a
        /// separate copy and keeps the first byte of each pixel as the single component. The copy's
        /// constructor takes exactly Width * Height * m_nComponentCount bytes, so the leftover tail
        /// from a CMYK conversion is dropped.
        /// </summary>
        internal void ToGrayscale(int nMethod)
        {
            ToRGB();

            byte[] buf = new byte[m_nWidth * m_nHeight];

            // Convert according to defined rules
            CImage img = new CImage(m_data, m_nWidth, m_nHeight, m_nComponentCount);
            img.Grayscale(nMethod);

            int f = 0;

            for (int i = 0; i < m_nWidth * m_nHeight * m_nComponentCount; i += m_nComponentCount)
            {
                buf[f++] = img.m_data[i];
            }

            m_data = buf;
            m_nComponentCount = 1;
            m_nColorSpace = J_COLOR_SPACE.JCS_GRAYSCALE;
        }


        /// <summary>
        /// Maps luminance and saturation linearly from the input range to the output range,
        /// clamping values at or beyond the input ends to the output ends. Example: input luminance
        /// 0.2–0.8 to output 0–1 gives slope ≈ 1.667 and offset ≈ -0.333, so 0.5 stays 0.5 and 0.1
        /// becomes 0. When an input range has equal ends, the clamping branches catch every value.
        /// Only three-component images change, because MapHSL returns early otherwise.
        /// </summary>
        internal void AdjustLuminanceSaturation(double InLuminanceMin, double InLuminanceMax,
                            double OutLuminanceMin, double OutLuminanceMax, double InSaturationMin,
                            double InSaturationMax, double OutSaturationMin, double OutSaturationMax)
        {
            double lum_slope = 0;
            double lum_offset = 0;
            double sat_slope = 1;
            double sat_offset = 0;

            if (InLuminanceMax != InLuminanceMin)
            {
                lum_slope = (OutLuminanceMax - OutLuminanceMin) / (InLuminanceMax - InLuminanceMin);
                lum_offset = OutLuminanceMin - lum_slope * InLuminanceMin;
            }
            if (InSaturationMax != InSaturationMin)
            {
                sat_slope = (OutSaturationMax - OutSaturationMin) / (InSaturationMax - InSaturationMin);
                sat_offset = OutSaturationMin - sat_slope * InSaturationMin;
            }

            MapHSL(delegate(_HSL HSL)
            {
                    // <---Output Calculate Value--->
                    // l = lum_slope*l+lum_offset
                    // s = sat_slope*s+sat_offset
                    if (HSL.Luminance >= InLuminanceMax)
                        HSL.Luminance = OutLuminanceMax;
                    else if (HSL.Luminance <= InLuminanceMin)
                        HSL.Luminance = OutLuminanceMin;
                    else
                        HSL.Luminance = lum_slope * HSL.Luminance + lum_offset;

                    if (HSL.Saturation >= InSaturationMax)
                        HSL.Saturation = OutSaturationMax;
                    else if (HSL.Saturation <= InSaturationMin)
                        HSL.Saturation = OutSaturationMin;
                    else
                        HSL.Saturation = sat_slope * HSL.Saturation + sat_offset;
            });
        }

        /// <summary>
        /// Turns each pixel into HSL, lets fnCorrect change it, and writes it back as RGB.
        /// </summary>
        internal void MapHSL(Action<_HSL> fnCorrect)
        {
            // Effect makes no sense for one component (Grayscale Image)
            if (m_nComponentCount != 3)
                return;

            int nij = 0;
            // A single _RGB and a single _HSL object are reused for all pixels. fnCorrect must
            // change the passed HSL in place, and any reference it keeps will see later pixels'
            // values.
            _RGB RGB = new _RGB();
            _HSL HSL = new _HSL();
            for (int jj = 0; jj < Height; jj++)
            {
                for (int ii = 0; ii < Width; ii++)
                {
                    RGB.Red = m_data[nij];
                    RGB.Green = m_data[nij + 1];
                    RGB.Blue = m_data[nij + 2];
                    AuxColorConverter.RGB2HSL(RGB, HSL);

                    fnCorrect(HSL);

                    AuxColorConverter.HSL2RGB(HSL, RGB);

                    m_data[nij] = RGB.Red;
                    m_data[nij + 1] = RGB.Green;
                    m_data[nij + 2] = RGB.Blue;
                    nij += m_nComponentCount;
                }
            }
        }

        /// <summary>
        /// Turns each pixel into a tinted gray, then stretches its luminance about 0.5 unless
        /// dblContrast is 1. The input luminance range 0.5 ± 0.5 / dblContrast is mapped to 0–1.
        /// Contrast 2 gives 0.25–0.75, slope 2 and offset -0.5; contrast 0.5 gives -0.5–1.5, slope
        /// 0.5 and offset 0.25. A contrast of 0 or less is raised to 0.000001 so the division is
        /// defined.
        /// </summary>
        internal void Sepia(double dblHue, double dblContrast)
        {
            // Adjust Luminance & Saturation
            // Input  --> Luminance Min/Max, Saturation Min/Max 
            double InLuminanceMin = 0;
            double InLuminanceMax = 1;
            double InSaturationMin = 0;
            double InSaturationMax = 1;

            // Output --> Luminance Min/Max, Saturation Min/Max 
            double OutLuminanceMin = 0;
            double OutLuminanceMax = 1;
            double OutSaturationMin = 0;
            double OutSaturationMax = 1;

            if (dblContrast <= 0)
                dblContrast = 0.000001;

            if (dblContrast > 1)
            {
                InLuminanceMin = 0.5 - 0.5 / dblContrast;
                InLuminanceMax = 0.5 + 0.5 / dblContrast;
            }
            else
            {
                InLuminanceMin = 0.5 - 0.5 / dblContrast;
                InLuminanceMax = 0.5 + 0.5 / dblContrast;
            }

            double lum_slope = 0;
            double lum_offset = 0;
            double sat_slope = 1;
            // The saturation map keeps these defaults, input 0–1 to output 0–1 with slope 1, so
            // the loop leaves saturation as it is and only luminance changes.
            double sat_offset = 0;

            if (InLuminanceMax != InLuminanceMin)
            {
                lum_slope = (OutLuminanceMax - OutLuminanceMin) / (InLuminanceMax - InLuminanceMin);
                lum_offset = OutLuminanceMin - lum_slope * InLuminanceMin;
            }

            // Effect makes no sense for one component (Grayscale Image)
            if (m_nComponentCount != 3)
                return;

            int nij = 0;
            // the Adding Values in decending order are R,G,B
            int nRed = (int)(dblHue * 0.956);
            // Tint offsets are truncated to ints. Example: dblHue 20 gives red +19, green -5 and
            // blue -22, so a gray of 100 becomes (119, 95, 78).
            int nGreen = (int)(dblHue * 0.272);
            int nBlue = (int)(dblHue * 1.105);

            _RGB RGB = new _RGB();
            _HSL HSL = new _HSL();
            int ii, jj;
            for (jj = 0; jj < Height; jj++)
            {
                for (ii = 0; ii < Width; ii++)
                {
                    // The gray is a weighted sum whose weights add to 1, so it stays within 0–255
                    // before the cast truncates it. The comparisons clamp: red becomes 255 when
                    // adding nRed would pass 255, and green or blue become 0 when the subtraction
                    // would go below 0.
                    byte byteColor = (byte)(0.299 * m_data[nij] + 0.587 * m_data[nij + 1] + 0.114 * m_data[nij + 2]);
                    m_data[nij] = byteColor > 255 - nRed ? (byte)255 : (byte)(byteColor + nRed);
                    m_data[nij + 1] = byteColor < nGreen ? (byte)0 : (byte)(byteColor - nGreen);
                    m_data[nij + 2] = byteColor < nBlue ? (byte)0 : (byte)(byteColor - nBlue);

                    // Repeats the AdjustLuminanceSaturation mapping inline for this pixel. It is
                    // skipped at contrast 1, where the luminance map is the identity.
                    if (dblContrast != 1)
                    {
                        RGB.Red = m_data[nij];
                        RGB.Green = m_data[nij + 1];
                        RGB.Blue = m_data[nij + 2];
                        AuxColorConverter.RGB2HSL(RGB, HSL);

                        // <---Output Calculate Value--->
                        // l = lum_slope*l+lum_offset
                        // s = sat_slope*s+sat_offset
                        if (HSL.Luminance >= InLuminanceMax)
                            HSL.Luminance = OutLuminanceMax;
                        else if (HSL.Luminance <= InLuminanceMin)
                            HSL.Luminance = OutLuminanceMin;
                        else
                            HSL.Luminance = lum_slope * HSL.Luminance + lum_offset;

                        if (HSL.Saturation >= InSaturationMax)
                            HSL.Saturation = OutSaturationMax;
                        else if (HSL.Saturation <= InSaturationMin)
                            HSL.Saturation = OutSaturationMin;
                        else
                            HSL.Saturation = sat_slope * HSL.Saturation + sat_offset;

                        AuxColorConverter.HSL2RGB(HSL, RGB);

                        m_data[nij] = RGB.Red;
                        m_data[nij + 1] = RGB.Green;
                        m_data[nij + 2] = RGB.Blue;
                    }
                    nij += m_nComponentCount;
                }
            }

        }

        /// <summary>
        /// Valid coordinates are 0 ≤ X &lt; m_nWidth and 0 ≤ Y &lt; m_nHeight. Anything else is
        /// reported through AuxException.Throw with _ERROR_INVALID_ARG.
        /// </summary>
        internal void CheckCoordinates(int X, int Y)
        {
            if( X < 0 || X >= m_nWidth || Y < 0 || Y >= m_nHeight ) {
                AuxException.Throw(String.Format("The X and Y coordinates must be in the ranges [0, {0}] and [0, {1}] respectively.", m_nWidth-1, m_nHeight-1), JpegErrors._ERROR_INVALID_ARG);
            }
        }

        /// <summary>
        /// Reads or writes one pixel's components at (y * m_nWidth + x) * m_nComponentCount. The
        /// getter returns a new array each time, so changing that array does not change the image.
        /// The setter requires exactly m_nComponentCount values.
        /// </summary>
        internal Byte[] this[int x, int y] 
        {
            get
            {
                CheckCoordinates(x, y);
                byte[] pixel = new byte[m_nComponentCount];
                int nPos = (y*m_nWidth+x)*m_nComponentCount;
                for(int j = 0; j < m_nComponentCount; j++) {
                    pixel[j] = m_data[nPos++];
                }
                return pixel;
            }
            set
            {
                CheckCoordinates(x, y);
                if( value.Length != m_nComponentCount ) {
                    AuxException.Throw("The number of elements in the array does not match the number of color components in this image.", JpegErrors._ERROR_INVALID_ARG);
                }
                int nPos = (y*m_nWidth+x)*m_nComponentCount;
                for(int j = 0; j < m_nComponentCount; j++) {
                    m_data[nPos++] = value[j];
                }
            }
        }

        /// <summary>
        /// A positive kradius gives 2·ceil(kradius) + 1, e.g. 1.2 gives 5. Otherwise the width
        /// grows from 5 in steps of 2 until the outermost Gaussian weight for sigma, divided by the
        /// sum and scaled to 255, truncates to 0. The last width before that is returned. Example
        /// for sigma 1: the edge weight is about 13 at width 5, 1 at width 7 and 0 at width 9, so
        /// it returns 7. If width 5 already reaches 0 the result is 3.
        /// </summary>
        internal int GetKernelWidth(double kradius, double sigma)
        {
            double sum;
            int w;

            if (kradius > 0)
                return (int)(2 * Math.Ceiling(kradius) + 1);

            w = 5;
            while (true)
            {
                sum = 0;
                for (int i = -w / 2; i <= w / 2; i++)
                    sum += Math.Exp(-((i * i) / (2 * sigma * sigma)));
                if ((int)((Math.Exp(-(((w / 2) * (w / 2)) / (2 * sigma * sigma))) / sum) * 255) <= 0)
                    break;
                w += 2;
            }
            return w - 2;
        }

        /// <summary>
        /// Convolves every component with a ksize by ksize kernel stored row by row. Results go to
        /// a new buffer, so all sums read the unchanged m_data. The alpha image is not touched. An
        /// even ksize is reported through AuxException.Throw.
        /// </summary>
        internal void ApplyKernel(int ksize, double[] kernel)
        {
            if (ksize % 2 == 0)
                AuxException.Throw("Kernel must be an odd number.", JpegErrors._ERROR_INVALID_ARG);

            int i, j, k, l, istop, jstop, x;
            byte[] out_buff = new byte[Width * m_nComponentCount * Height];
            double[] sum = new double[m_nComponentCount];

            RavenPtr<double> K = null;

            int mid = ksize / 2;
            // The image is walked in ksize by ksize tiles, with jstop and istop cutting the last
            // tile at each edge. Each pixel is still computed once and independently, so the
            // tiling only changes the visit order.
            for (j = 0; j < Height; j += ksize)
            {
                int xx, yy;
                jstop = Math.Min(Height - j, ksize);
                for (l = 0; l < Width; l += ksize)
                {
                    istop = Math.Min(Width - l, ksize);
                    for (i = 0; i < jstop; i++)
                    {
                        for (k = 0; k < istop; k++)
                        {
                            x = l + k;
                            int y = j + i;
                            for (int col = 0; col < m_nComponentCount; col++)
                                sum[col] = 0.0;

                            // K starts at the first kernel element for each pixel and advances one
                            // element per tap, in the same row-then-column order as the loops. Tap
                            // (xx, yy) therefore uses kernel[(yy + mid) * ksize + (xx + mid)].
                            K = new RavenPtr<double>(kernel);
                            // Pixels at least mid away from every edge read their neighbours
                            // directly. All others clamp each neighbour's row and column to the
                            // image, repeating edge pixels.
                            if (x >= mid && x < Width - mid && y >= mid && y < Height - mid)
                            {
                                for (yy = -mid; yy <= mid; yy++)
                                    for (xx = -mid; xx <= mid; xx++)
                                    {
                                        for (int col = 0; col < m_nComponentCount; col++)
                                            sum[col] = sum[col] + K.ptr * m_data[Width * m_nComponentCount * (y + yy) + m_nComponentCount * (x + xx) + col];
                                        K++;
                                    }
                            }
                            else
                            {
                                for (yy = -mid; yy <= mid; yy++)
                                    for (xx = -mid; xx <= mid; xx++)
                                    {
                                        int row, col;
                                        row = y + yy;
                                        row = row < 0 ? 0 : (row >= Height ? Height - 1 : row);
                                        col = x + xx;
                                        col = col < 0 ? 0 : (col >= Width ? Width - 1 : col);
                                        for (int m = 0; m < m_nComponentCount; m++)
                                            sum[m] = sum[m] + K.ptr * m_data[Width * m_nComponentCount * row + m_nComponentCount * col + m];
                                        K++;
                                    }
                            }
                            // Sums are clamped to 0–255 and rounded by adding 0.5 before the byte
                            // cast.
                            for (int f = 0; f < m_nComponentCount; f++)
                                out_buff[Width * m_nComponentCount * y + m_nComponentCount * x + f] = (byte)(sum[f] < 0.0 ? 0.0 :
                                    sum[f] > 255 ? 255 : sum[f] + 0.5);

                        }
                    }
                }
            }
            m_data = out_buff;
        }

        /// <summary>
        /// The sigma argument matters only to GetKernelWidth when kradius ≤ 0. It is then replaced
        /// by sqrt(|2·ksize² / ln 0.1|), about 2.80 for ksize 3. Images smaller than the kernel in
        /// either direction are left alone.
        /// </summary>
        internal void Sharpen(double kradius, double sigma, double enforce)
        {
            double[] K;
            int i, j, ksize;
            double temp;

            ksize = GetKernelWidth(kradius, sigma);

            if ((Width < ksize) || (Height < ksize))
                return;

            K = new double[ksize * ksize];
            sigma = Math.Sqrt(Math.Abs((2 * ksize * ksize) / Math.Log(0.1)));
            i = 0;
            temp = 0.0;
            // Every tap gets -enforce times its Gaussian weight, and temp collects the plain
            // Gaussian sum. The centre (index ksize² / 2, e.g. 4 for ksize 3) then gains
            // temp·(enforce + 1), so the kernel sums to temp. Dividing by temp below makes the sum
            // 1, which leaves flat areas unchanged; the centre ends at (enforce + 1) - enforce /
            // temp.
            for (j = -ksize / 2; j <= ksize / 2; j++)
            {
                for (int k = -ksize / 2; k <= ksize / 2; k++)
                {
                    K[i] = -Math.Exp(-((k * k + j * j) / (sigma * sigma)));
                    temp = temp - K[i];
                    K[i] *= enforce;
                    i++;
                }
            }
            K[i / 2] = K[i / 2] + temp * (enforce + 1);

            i = 0;
            for (j = -ksize / 2; j <= ksize / 2; j++)
            {
                for (int k = -ksize / 2; k <= ksize / 2; k++)
                {
                    K[i++] /= temp;
                }
            }

            ApplyKernel(ksize, K);
        }

        /// <summary>
        /// Only three-component images are handled. Each pixel is packed as first byte &lt;&lt; 16
        /// | second &lt;&lt; 8 | third and compared with nOldColor after its top byte is masked
        /// off; e.g. 0xFF123456 matches bytes 12, 34, 56. On a match, btBlue goes into the first
        /// byte, btGreen into the second and btRed into the third.
        /// </summary>
        internal void ReplaceColor(uint nOldColor, uint nNewColor)
        {
            if (m_nComponentCount != 3)
                return;

            byte btRed   = AuxRGB.GetRValue(nNewColor);
            byte btGreen = AuxRGB.GetGValue(nNewColor);
            byte btBlue  = AuxRGB.GetBValue(nNewColor);

            nOldColor &= 0x00FFFFFF;

            for (int i = 0; i < Height * Width * m_nComponentCount; i += m_nComponentCount)
            {
                if (nOldColor == ((m_data[i + 2]) | (m_data[i + 1] << 8) | (m_data[i] << 16)))
                {
                    m_data[i + 2] = btRed;
                    m_data[i + 1] = btGreen;
                    m_data[i] = btBlue;
                }
            }
        }
    }
}
