/*
 * Samples a source RGB buffer, with an optional one-byte-per-pixel alpha plane, at fractional
 * coordinates by bilinear interpolation. ComputeCTM fits the six affine coefficients a to f from
 * three point pairs (x,y) to (X,Y), and Convert then applies them to any point. GetPixel either
 * wraps coordinates to tile the source when a scale other than 1 is set or clamps them to the
 * edges, optionally shifts brightness through AdjustLuminance, and blends over the colour passed
 * in when alpha data exists. GetEdgeAlpha gives a coverage factor that fades toward 0 where
 * neighbouring pixels fall outside the source.
 */
using System;

namespace Evneno.Jpeg
{
	internal class Context3D
	{
		/// <summary>
		/// Pixels laid out row by row with m_nSrcComponents bytes each; only the first three bytes
		/// of each pixel are read.
		/// </summary>
		internal Byte[] m_pSrc;
		internal int m_nSrcWidth;
		internal int m_nSrcHeight;
		internal int m_nSrcComponents;
		/// <summary>
		/// Optional alpha plane with one byte per source pixel; null makes GetPixel write the
		/// sample without blending.
		/// </summary>
		internal Byte[] m_pAlphaSrc;
		internal double x1;
		internal double y1;
		internal double x2;
		internal double y2;
		internal double x3;
		internal double y3;
		internal double X1;
		internal double Y1;
		internal double X2;
		internal double Y2;
		internal double X3;
		internal double Y3;
		/// <summary>
		/// Affine coefficients written by ComputeCTM: X = a*x + c*y + e and Y = b*x + d*y + f.
		/// </summary>
		internal double a;
		internal double b;
		internal double c;
		internal double d;
		internal double e;
		internal double f;
		internal double m_fShadingIntensity;
		internal bool m_bShading;
		internal bool m_bDisplayShading;
		internal double m_fBrightnessMin;
		internal double m_fBrightnessMax;
		/// <summary>
		/// A value other than 1 on either axis makes GetPixel wrap coordinates, repeating the
		/// source as tiles.
		/// </summary>
		internal double m_fScaleX;
		internal double m_fScaleY;

		internal Context3D()
		{
			m_pAlphaSrc = null;
			m_bShading = false;
			m_bDisplayShading = false;
			m_fScaleX = m_fScaleY = 1;
		}
		/// <summary>
		/// Solves two 3x3 systems sharing the matrix of rows [xi yi 1], which fails when the three
		/// source points are collinear; if the second fails, a, c and e are already overwritten.
		/// Example: mapping (0,0),(1,0),(0,1) to (10,0),(11,0),(10,1) gives a=1, c=0, e=10 and b=0,
		/// d=1, f=0.
		/// </summary>
		internal bool ComputeCTM()
		{
			if (!Solve3x3(x1, y1, 1, -X1, x2, y2, 1, -X2, x3, y3, 1, -X3, ref a, ref c, ref e))
			{
				return false;
			}
			if (!Solve3x3(x1, y1, 1, -Y1, x2, y2, 1, -Y2, x3, y3, 1, -Y3, ref b, ref d, ref f))
			{
				return false;
			}
			return true;
		}
		internal bool Solve3x3(
			double a11, double a12, double a13,
			double b1,

			double a21, double a22, double a23,
			double b2,

			double a31, double a32, double a33,
			double b3,

			ref double x1,
			ref double x2,
			ref double x3)
		{
			// Cramer's rule: delta is the determinant of the coefficient matrix, and each
			// numerator is the negated determinant with that column replaced by b, so the result
			// satisfies A*x + b = 0, which is why ComputeCTM passes -X.
			double delta = (
				a11 * a22 * a33 +
				a12 * a31 * a23 +
				a13 * a21 * a32 -
				(
				a11 * a23 * a32 +
				a12 * a21 * a33 +
				a13 * a22 * a31
				)
				);
			// Only an exact zero is rejected; nearly singular matrices pass and yield very large
			// coefficients.
			if (delta == 0)
			{
				return false;
			}
			x1 = (a12 * a33 * b2 + a13 * a22 * b3 + b1 * a23 * a32 - (a12 * a23 * b3 + a13 * a32 * b2 + b1 * a22 * a33)) / delta;
			x2 = (a11 * a23 * b3 + a13 * a31 * b2 + b1 * a21 * a33 - (a11 * a33 * b2 + a13 * a21 * b3 + b1 * a23 * a31)) / delta;
			x3 = (a11 * a32 * b2 + a12 * a21 * b3 + b1 * a22 * a31 - (a11 * a22 * b3 + a12 * a31 * b2 + b1 * a21 * a32)) / delta;
			return true;
		}
		internal void Convert(double x, double y, ref double outX, ref double outY)
		{
			outX = a * x + c * y + e;
			outY = b * x + d * y + f;
		}
		internal void GetEdgeAlpha(double xPrime, double yPrime, ref double pAlpha)
		{
			int xpi = (int)Math.Floor(xPrime);
			int ypi = (int)Math.Floor(yPrime);
			int xpci = (int)Math.Ceiling(xPrime);
			int ypci = ypi;
			int xpfi = xpi;
			int ypfi = (int)Math.Ceiling(yPrime);
			int xpcfi = xpci;
			int ypcfi = ypfi;
			// Each corner is 255 if inside the source bounds and 0 if outside: vall is (floor x,
			// ceil y), valr (floor x, floor y), valrf (ceil x, ceil y), valrc (ceil x, floor y).
			uint vall = (uint)(((xpfi < 0) || (xpfi >= m_nSrcWidth) || (ypfi < 0) || (ypfi >= m_nSrcHeight)) ? 0 : 255);
			uint valr = (uint)(((xpi < 0) || (xpi >= m_nSrcWidth) || (ypi < 0) || (ypi >= m_nSrcHeight)) ? 0 : 255);
			uint valrf = (uint)(((xpcfi < 0) || (xpcfi >= m_nSrcWidth) || (ypcfi < 0) || (ypcfi >= m_nSrcHeight)) ? 0 : 255);
			uint valrc = (uint)(((xpci < 0) || (xpci >= m_nSrcWidth) || (ypci < 0) || (ypci >= m_nSrcHeight)) ? 0 : 255);
			// All four corners inside means full coverage, so the interpolation is skipped.
			if ((vall == 255) && (valr == 255) && (valrf == 255) && (valrc == 255))
			{
				pAlpha = 1;
				return;
			}
			double ws;
			double wc;
			if (xpcfi == xpfi)
			{
				ws = 1;
				wc = 0;
			}
			else
			{
				// Weights for the floor and ceiling columns; at an integer x both columns coincide
				// and the floor column takes weight 1.
				ws = ((double)(xpcfi) - xPrime) / ((double)(xpcfi) - (double)(xpfi));
				wc = (xPrime - xpfi) / ((double)(xpcfi) - (double)(xpfi));
			}
			double hzl, hzr;//Interpolacion horizontal
			hzl = ((ws) * vall + (wc) * valrf);
			hzr = ((ws) * valr + (wc) * valrc);
			//Interpolacion vertical
			double ws2, wc2;
			if (ypi == ypfi)
			{
				ws2 = 1;
				wc2 = 0;
			}
			else
			{
				// ypi - ypfi is -1 here, so ws2 becomes y - floor(y), the weight of the ceiling
				// row held in hzl. Example: x = -0.5 at an integer y: column -1 is outside (0),
				// column 0 inside (255), each weighted 0.5, giving 127 and an alpha of about
				// 0.498.
				ws2 = ((double)(ypi) - yPrime) / ((double)(ypi) - (double)(ypfi));
				wc2 = (yPrime - ypfi) / ((double)(ypi) - (double)(ypfi));
			}
			uint Val2 = (uint)((ws2) * hzl + (wc2) * hzr);
			Val2 = Math.Min(255, Val2);
			Val2 = Math.Max(0, Val2);
			pAlpha = Val2 / 255.0;
		}
		internal void GetPixel(
			double xPrime, double yPrime,
			ref byte pR, ref byte pG, ref byte pB)
		{
			//
			// Translation!
			if ((m_fScaleX != 1 || m_fScaleY != 1))
			{
				// With scaling active, coordinates wrap by whole widths and heights so sampling
				// repeats the source; otherwise out-of-range points are clamped to the edge pixels
				// below.
				while (xPrime >= m_nSrcWidth)
				{
					xPrime -= m_nSrcWidth;
				}
				while (xPrime < 0)
				{
					xPrime += m_nSrcWidth;
				}
				while (yPrime < 0)
				{
					yPrime += m_nSrcHeight;
				}
				while (yPrime >= m_nSrcHeight)
				{
					yPrime -= m_nSrcHeight;
				}
			}

			//
			// Bottom-left coords.
			int xpi = (int)Math.Floor(xPrime);
			int ypi = (int)Math.Floor(yPrime);
			// Clamping keeps all four neighbour indices inside the buffer, so points past an edge
			// repeat the edge pixel.
			xpi = Math.Max(0, xpi);
			ypi = Math.Max(0, ypi);
			xpi = Math.Min(m_nSrcWidth - 1, xpi);
			ypi = Math.Min(m_nSrcHeight - 1, ypi);

			//
			// Bottom-right coords.
			int xpci = (int)Math.Ceiling(xPrime);
			int ypci = ypi;
			xpci = Math.Min(m_nSrcWidth - 1, xpci);
			xpci = Math.Max(0, xpci);

			//
			// Top-left coords.
			int xpfi = xpi;
			int ypfi = (int)Math.Ceiling(yPrime);
			ypfi = Math.Min(m_nSrcHeight - 1, ypfi);
			ypfi = Math.Max(0, ypfi);

			//
			// Top-Right coords:
			int xpcfi = xpci;
			int ypcfi = ypfi;

			int tmp;
			//
			// Get the pixels around the point.
			//
			// Top-left
			tmp = (ypfi * m_nSrcWidth + xpfi) * m_nSrcComponents;
			// valrl and valrr are the ceiling-row and floor-row pixels of the floor column; valrfr
			// and valrcr are those of the ceiling column.
			uint valrl = m_pSrc[tmp++];
			uint valgl = m_pSrc[tmp++];
			uint valbl = m_pSrc[tmp++];
			tmp = (ypi * m_nSrcWidth + xpi) * m_nSrcComponents;
			uint valrr = m_pSrc[tmp++];
			uint valgr = m_pSrc[tmp++];
			uint valbr = m_pSrc[tmp++];
			//
			// Top-Right
			tmp = (ypcfi * m_nSrcWidth + xpcfi) * m_nSrcComponents;
			uint valrfr = m_pSrc[tmp++];
			uint valgfr = m_pSrc[tmp++];
			uint valbfr = m_pSrc[tmp++];
			//
			// Bottom-right
			tmp = (ypci * m_nSrcWidth + xpci) * m_nSrcComponents;
			uint valrcr = m_pSrc[tmp++];
			uint valgcr = m_pSrc[tmp++];
			uint valbcr = m_pSrc[tmp++];

			double ws2, wc2;

			if (xpcfi == xpfi)
			{
				ws2 = 1;
				wc2 = 0;
			}
			else
			{
				ws2 = ((double)xpcfi - xPrime) / ((double)xpcfi - (double)xpfi);
				wc2 = (xPrime - (double)xpfi) / ((double)xpcfi - (double)xpfi);
			}
			//
			// Interpolate horizontally
			double rr = ws2 * valrl + wc2 * valrfr;
			// rr, gr and br hold the ceiling-row blend and rl, gl and bl the floor-row blend.
			double gr = ws2 * valgl + wc2 * valgfr;
			double br = ws2 * valbl + wc2 * valbfr;
			double rl = ws2 * valrr + wc2 * valrcr;
			double gl = ws2 * valgr + wc2 * valgcr;
			double bl = ws2 * valbr + wc2 * valbcr;

			double ws3, wc3;
			if (ypi == ypfi)
			{
				ws3 = 1;
				wc3 = 0;
			}
			else
			{
				// As in GetEdgeAlpha, ws3 works out to y - floor(y) and weights the ceiling-row
				// values.
				ws3 = ((double)ypi - yPrime) / ((double)ypi - (double)ypfi);
				wc3 = (yPrime - (double)ypfi) / ((double)ypi - (double)ypfi);
			}
			uint pr = (uint)(ws3 * rr + wc3 * rl);
			uint pg = (uint)(ws3 * gr + wc3 * gl);
			uint pb = (uint)(ws3 * br + wc3 * bl);


			// Shading runs before the clamp so that a brightness shift past 255 is capped.
			if (m_bShading)
			{
				AdjustLuminance(ref pr, ref pg, ref pb);
			}
			pr = Math.Min(255, pr);
			pr = Math.Max(0, pr);
			pg = Math.Min(255, pg);
			pg = Math.Max(0, pg);
			pb = Math.Min(255, pb);
			pb = Math.Max(0, pb);

			if (m_pAlphaSrc == null)
			{
				pR = (byte)pr;
				pG = (byte)pg;
				pB = (byte)pb;
				return;
			}

			uint alpha = 0;
			// xPrime and yPrime are already wrapped or unwrapped exactly as for the colour, so
			// alpha tiles the same way.
			GetAlphaPixel(xPrime, yPrime, ref alpha);

			double alpha2 = alpha / 255.0;
			// pR, pG and pB enter as the background colour and leave blended as old*(1-alpha) +
			// sample*alpha. Example: alpha 128, old 0, sample 200 gives 100.
			pR = (byte)(pR * (1 - alpha2) + pr * alpha2);
			pG = (byte)(pG * (1 - alpha2) + pg * alpha2);
			pB = (byte)(pB * (1 - alpha2) + pb * alpha2);
		}
		internal void AdjustLuminance(ref uint pR, ref uint pG, ref uint pB)
		{
			// factor runs linearly from m_fBrightnessMin to m_fBrightnessMax as
			// m_fShadingIntensity goes from 0 to 1, truncated to an int. Example: min -40, max 40,
			// intensity 0.25 gives -20.
			int factor = (int)(m_fBrightnessMin +
				(m_fBrightnessMax - m_fBrightnessMin) *
				m_fShadingIntensity);
			if (factor < 0)
			{
				// The comparison stops unsigned values from wrapping below zero: with factor -20,
				// 10 becomes 0 and 100 becomes 80.
				pR = (uint)(pR > -factor ? pR + factor : 0);
				pG = (uint)(pG > -factor ? pG + factor : 0);
				pB = (uint)(pB > -factor ? pB + factor : 0);
			}
			else
			{
				// Positive shifts may exceed 255; GetPixel clamps afterwards.
				pR += (uint)factor;
				pG += (uint)factor;
				pB += (uint)factor;
			}
		}
		internal void GetAlphaPixel(double xPrime, double yPrime, ref uint pVal)
		{
			// Same clamped bilinear sampling as GetPixel, but over one byte per pixel, so indices
			// are not multiplied by a component count; the result stays within 0 to 255.
			int xpi = (int)Math.Floor(xPrime);
			int ypi = (int)Math.Floor(yPrime);
			xpi = Math.Max(0, xpi);
			ypi = Math.Max(0, ypi);
			xpi = Math.Min(m_nSrcWidth - 1, xpi);
			ypi = Math.Min(m_nSrcHeight - 1, ypi);

			int xpci = (int)Math.Ceiling(xPrime);
			int ypci = ypi;
			xpci = Math.Min(m_nSrcWidth - 1, xpci);
			xpci = Math.Max(0, xpci);



			int xpfi = xpi;
			int ypfi = (int)Math.Ceiling(yPrime);
			ypfi = Math.Min(m_nSrcHeight - 1, ypfi);
			ypfi = Math.Max(0, ypfi);

			int xpcfi = xpci;
			int ypcfi = ypfi;

			int tmp;
			//
			// Get the pixels around the point.
			//
			tmp = (ypfi * m_nSrcWidth + xpfi);
			uint alphal = m_pAlphaSrc[tmp];

			tmp = (ypi * m_nSrcWidth + xpi);
			uint alphar = m_pAlphaSrc[tmp];

			tmp = (ypcfi * m_nSrcWidth + xpcfi);
			uint alphafr = m_pAlphaSrc[tmp];

			tmp = (ypci * m_nSrcWidth + xpci);
			uint alphacr = m_pAlphaSrc[tmp];

			double ws2, wc2;
			if (xpcfi == xpfi)
			{
				ws2 = 1;
				wc2 = 0;
			}
			else
			{
				ws2 = ((double)xpcfi - xPrime) / ((double)xpcfi - (double)xpfi);
				wc2 = (xPrime - (double)xpfi) / ((double)xpcfi - (double)xpfi);
			}
			//
			// Interpolate horizontally
			//
			double rr = ws2 * alphal + wc2 * alphafr;
			double gr = ws2 * alphar + wc2 * alphacr;
			

			double ws3, wc3;
			if (ypi == ypfi)
			{
				ws3 = 1;
				wc3 = 0;
			}
			else
			{
				ws3 = ((double)ypi - yPrime) / ((double)ypi - (double)ypfi);
				wc3 = (yPrime - (double)ypfi) / ((double)ypi - (double)ypfi);
			}
			uint val2 = (uint)(ws3 * rr + wc3 * gr);
			val2 = Math.Min(255, val2);
			val2 = Math.Max(0, val2);
			pVal = val2;
		}
	}
}
