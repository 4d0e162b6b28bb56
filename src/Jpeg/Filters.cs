/*
 * Image filters that rewrite a JPEG's decoded pixel buffer, m_pJpeg.m_pImage.m_data, which holds
 * interleaved components row by row. The convolution classes share one weighted-average loop, and
 * each subclass only decides how the kernel gets filled. The Gaussian and sharpen kernels are set
 * in Apply or the constructor, while the custom kernel is filled in IsValidParam, so validation
 * has to run before Apply. Grayscale reduces the buffer to one byte per pixel, and threshold and
 * edge detection run on that result. Contrast only fills lookup tables for its base class.
 */
using System;

namespace Evneno.Jpeg
{
	/////////////////////////////////////////////////////////////////////////////
	// CConvolutionFilter
	internal class CConvolutionFilter : CInPlaceFilter
	{
		/// <summary>
		/// Sized for the largest allowed kernel, 21 by 21; only the top-left m_nKernelSize square
		/// is read.
		/// </summary>
		internal int[][] m_arrKernel;
		internal int m_nKernelSize;

		internal CConvolutionFilter(JpegImage pJpeg) : base(pJpeg, 0)
		{
			m_arrKernel = new int[21][];
			for (int i = 0; i < 21; i++)
				m_arrKernel[i] = new int[21];
		}

		internal override bool IsValidParam()
		{
			return true;
		}

		internal override bool Apply()
		{
			int nComponentCount = m_pJpeg.m_pImage.m_nComponentCount;
			byte[] pData = new byte[m_nHeight * m_nWidth * nComponentCount];
			if (null == pData)
			{
				m_bstrError = "Not enough memory when applying the filter.";
				return false;
			}

			// Half-width of the kernel, so that kernel cell (OpSize, OpSize) sits on the output
			// pixel.
			int OpSize = m_nKernelSize / 2;
			long[] Buf = new long[5];
			int buffPos = 0;

			for (int y = 0; y < m_nHeight; ++y)
			{
				for (int x = 0; x < m_nWidth; ++x)
				{
					Buf[0] = Buf[1] = Buf[2] = Buf[3] = Buf[4] = 0;
					// Only the weights whose source pixel lies inside the image are summed, so
					// each output is renormalised at the borders. For example, a 3x3 kernel of
					// ones at a corner covers 4 pixels and divides by 4 rather than 9.
					int SumCoef = 0;
					for (int j = 0; j < m_nKernelSize; ++j)
					{
						if (y - OpSize + j >= 0 && y - OpSize + j < m_nHeight)
						{
							for (int i = 0; i < m_nKernelSize; ++i)
							{
								if (x - OpSize + i >= 0 && x - OpSize + i < m_nWidth)
								{
									int z = nComponentCount * ((y - OpSize + j) * m_nWidth + (x - OpSize + i));
									for (int k = 0; k < nComponentCount; ++k)
									{
										Buf[k] += m_pJpeg.m_pImage.m_data[z + k] * m_arrKernel[j][i];
									}
									SumCoef += m_arrKernel[j][i];
								}
							}
						}
					}
					for (int k = 0; k < nComponentCount; ++k)
					{
						// A non-positive weight total gives 0. For example, the degree-0 sharpen
						// kernel at a corner keeps 5, -1 and -1 (the diagonal is 0), so it divides
						// by 3.
						pData[buffPos++] = (byte)(SumCoef > 0 ? CFilter.Truncate((int)(Buf[k] / SumCoef)) : 0);
					}
				}
			}
			// copy data back into the Jpeg image
			m_pJpeg.m_pImage.m_data = pData;
			return true;
		}
	}



	/////////////////////////////////////////////////////////////////////////////
	// CGaussianFilter
	internal class CGaussianFilter : CConvolutionFilter
	{
		internal double m_fSqrSigma;

		internal CGaussianFilter(JpegImage pJpeg, double fSigma, object KernelSize)
			: base(pJpeg)
		{
			// Default size, kept when KernelSize is null or cannot be converted; IsValidParam
			// rejects sizes that are even or fall outside 3..21.
			m_nKernelSize = 7;
			if (null != KernelSize)
			{
				// set optional kernel size
				try
				{
					int n = Convert.ToInt32(KernelSize);
					m_nKernelSize = n;
				}
				catch 
				{
				}
			}
			// Only the square is stored, so a negative sigma behaves like its absolute value, and
			// only exactly zero is rejected.
			m_fSqrSigma = fSigma * fSigma;
		}

		internal override bool Apply()
		{
			// calculate arrays of floats with maximum kernel size
			// then copy them into integer arrays with actual kernel size
			int OpSize = m_nKernelSize / 2;
			double[][] F = new double[21][];
			for (int k = 0; k < 21; k++)
				F[k] = new double[21];
			int x, y, i, j;
			for (i = 0, y = -OpSize; i < m_nKernelSize; ++i, ++y)
				for (j = 0, x = -OpSize; j < m_nKernelSize; ++j, ++x)
					F[i][j] = Function2D(x, y);
			// F[0][0] is a corner of the kernel and the smallest Gaussian value, so dividing by it
			// makes every weight at least 1, e.g. 1 at the corners, growing toward the centre.
			// Where the corner underflows to 0, the smallest double stands in for it.
			double fMin = Math.Max(F[0][0], double.Epsilon);
			for (i = 0; i < m_nKernelSize; ++i)
				for (j = 0; j < m_nKernelSize; ++j)
				{
					// convert float arrays into integer by scaling and rounding
					double fValue = F[i][j] / fMin;
					// Capping at 65535 keeps the weights within int range when sigma is small
					// relative to the kernel size; the base convolution sums them in a long.
					if (fValue > 65535)
						fValue = 65535;
					m_arrKernel[i][j] = (int)fValue;
				}
			// For example, with sigma 1 and size 3, the ratios to the corner are 1 at the corners,
			// e^0.5 ≈ 1.65 → 1 on the edges and e ≈ 2.72 → 2 at the centre. The kernel becomes 1 1
			// 1 / 1 2 1 / 1 1 1.
			return base.Apply();
		}

		internal double Function2D(double x, double y)
		{
			// The 1/(2π·σ²) factor cancels once Apply divides every value by the corner, so only
			// the exponential shape matters.
			return (Math.Exp((x * x + y * y) / (-2.0 * m_fSqrSigma)) / (6.2831852 * m_fSqrSigma));
		}

		internal override bool IsValidParam()
		{
			if ((m_nKernelSize % 2 == 0) || m_nKernelSize < 3 || m_nKernelSize > 21)
			{
				m_bstrError = "Kernel size must be an odd number between 3 and 21";
				return false;
			}
			if (m_fSqrSigma == 0)
			{
				m_bstrError = "Sigma must be a positive number.";
				return false;
			}
			return true;
		}
	}

	/////////////////////////////////////////////////////////////////////////////
	// CSharpenFilter
	internal class CSharpenFilter : CConvolutionFilter
	{
		internal CSharpenFilter(JpegImage pJpeg, int nDegree)
			: base(pJpeg)
		{
			m_nKernelSize = 3;
			// Degree 0 uses the 4-neighbour kernel and any other degree uses the 8-neighbour one.
			// Both sum to 1, so interior pixels keep their overall brightness.
			if (0 == nDegree)
			{
				m_arrKernel[0][0] = 0;
				m_arrKernel[0][1] = -1;
				m_arrKernel[0][2] = 0;
				m_arrKernel[1][0] = -1;
				m_arrKernel[1][1] = 5;
				m_arrKernel[1][2] = -1;
				m_arrKernel[2][0] = 0;
				m_arrKernel[2][1] = -1;
				m_arrKernel[2][2] = 0;
			}
			else
			{
				m_arrKernel[0][0] = -1;
				m_arrKernel[0][1] = -1;
				m_arrKernel[0][2] = -1;
				m_arrKernel[1][0] = -1;
				m_arrKernel[1][1] = 9;
				m_arrKernel[1][2] = -1;
				m_arrKernel[2][0] = -1;
				m_arrKernel[2][1] = -1;
				m_arrKernel[2][2] = -1;
			}
		}
	}

	/////////////////////////////////////////////////////////////////////////////
	// CKernelFilter
	internal class CKernelFilter : CConvolutionFilter
	{
		internal object m_varKernel;

		internal CKernelFilter(JpegImage pJpeg, object Kernel) : base(pJpeg)
		{
			m_varKernel = Kernel;
		}

		internal override bool IsValidParam()
		{
			if (null == m_varKernel)
			{
				m_bstrError = "The kernel argument must not be null.";
				return false;
			}
			if (!m_varKernel.GetType().IsArray)
			{
				m_bstrError = "The kernel argument must be an array of numbers.";
				return false;
			}
			// Both one-dimensional and multidimensional arrays are accepted, because only the
			// total element count is used.
			Array arr = (Array)m_varKernel;
			int n = arr.Length;
			// For example, 10 elements give size 3, and 9 ≠ 10 is rejected; 25 elements give size
			// 5, which passes.
			int size = (int)Math.Sqrt(n);
			if (size < 3 || size > 21 || n != size * size)
			{
				m_bstrError = "Array size must be a square number in the range [9, 441], such as 9, 25, 49, 81, etc.";
				return false;
			}
			// The enumerator walks the elements in storage order, so a flat array or a rectangular
			// one fills the kernel row by row.
			System.Collections.IEnumerator values = arr.GetEnumerator();
			for (int i = 0; i < size; i++ )
				for (int j = 0; j < size; ++j)
				{
					values.MoveNext();
					object var = values.Current;
					try
					{
						int v = Convert.ToInt32(var);
						m_arrKernel[i][j] = v;
					}
					catch
					{
						m_bstrError = "Invalid value in the array, not a number.";
						return false;
					}
				}
			// Set only after every value converted, so a failed validation leaves the kernel size
			// at its default.
			m_nKernelSize = size;
			return true;
		}
	}

	/////////////////////////////////////////////////////////////////////////////
	// CGrayscaleFilter
	internal class CGrayscaleFilter : CFilter
	{
		internal CGrayscaleFilter(JpegImage pJpeg) : base(pJpeg, 0)
		{
		}

		internal override bool Apply()
		{
			// grayscale-filter is not applicable to grayscale image
			int nComponentCount = m_pJpeg.m_pImage.m_nComponentCount;
			// A one-component image is left as is, so the subclasses then work on its existing
			// bytes.
			if (1 == nComponentCount)
				return true;
			byte[] pData = new byte[m_nWidth * m_nHeight];
			if (null == pData)
			{
				m_bstrError = "Not enough memory when applying the filter.";
				return false;
			}
			int i = 0, j = 0;
			for (int y = 0; y < m_nHeight; ++y)
				for (int x = 0; x < m_nWidth; ++x)
				{
					// The weights add up to 1025 and the shift divides by 1024. White (255, 255,
					// 255) gives 261375 >> 10 = 255, so the result fits a byte. The first three
					// components are weighted as red, green and blue.
					int Luminance = (
						  307 * m_pJpeg.m_pImage.m_data[i]
						+ 601 * m_pJpeg.m_pImage.m_data[i + 1]
						+ 117 * m_pJpeg.m_pImage.m_data[i + 2]) >> 10;
					pData[j++] = (byte)Luminance;
					// Steps by the source component count, which skips any components beyond the
					// third.
					i += nComponentCount;
				}
			// change pixel format, change color space
			m_pJpeg.m_pImage.m_data = pData;
			m_pJpeg.m_pImage.m_nComponentCount = 1;
			m_pJpeg.m_pImage.m_nColorSpace = BitMiracle.LibJpeg.Classic.J_COLOR_SPACE.JCS_GRAYSCALE;
			return true;
		}

		internal override bool IsValidParam()
		{
			return true;
		}
	}

	/////////////////////////////////////////////////////////////////////////////
	// CThresholdFilter
	internal class CThresholdFilter : CGrayscaleFilter
	{
		internal int m_nThreshold;

		internal CThresholdFilter(JpegImage pJpeg, int nThreshold)
			: base(pJpeg)
		{
			m_nThreshold = nThreshold;
		}

		internal override bool Apply()
		{
			// first transform image into grayscale, then apply binarization
			if (false == base.Apply())
				return false;
			int i = 0;
			for (int y = 0; y < m_nHeight; ++y)
				for (int x = 0; x < m_nWidth; ++x)
				{
					// The buffer now has one byte per pixel, so i runs over width times height. A
					// threshold of 0 turns every pixel white.
					m_pJpeg.m_pImage.m_data[i] = 
						(m_pJpeg.m_pImage.m_data[i] >= m_nThreshold) ? (byte)255 : (byte)0;
					++i;
				}
			return true;
		}

		internal override bool IsValidParam()
		{
			if (m_nThreshold < 0 || m_nThreshold > 255)
			{
				m_bstrError = "Threshold value must be in the range [0, 255].";
				return false;
			}
			return true;
		}
	}

	/////////////////////////////////////////////////////////////////////////////
	// CEdgeFilter
	internal class CEdgeFilter : CGrayscaleFilter
	{
		internal CEdgeFilter(JpegImage pJpeg) : base(pJpeg)
		{
		}

		internal override bool IsValidParam()
		{
			int w = m_pJpeg.m_pImage.m_nWidth;
			int h = m_pJpeg.m_pImage.m_nHeight;
			if (w < 3 || h < 3)
			{
				m_bstrError = 
					"The image has to be at least 3 pixels wide (high) for the edge detection filter to be applied.";
				return false;
			}
			return true;
		}

		internal override bool Apply()
		{
			// first transform image into grayscale, then apply edge detection
			if (false == base.Apply())
				return false;
			// The new buffer starts zeroed, and the loop below writes only interior pixels, so the
			// one-pixel border comes out black.
			byte[] pData = new byte[m_nWidth * m_nHeight];
			if (null == pData)
			{
				m_bstrError = "Not enough memory when applying the filter.";
				return false;
			}
			// Both cursors start at offset width + 1, which is pixel (1,1). Indexing then reaches
			// the neighbours at ±1 and ±width.
			RavenColorPtr src = new RavenColorPtr(m_pJpeg.m_pImage.m_data, m_nWidth + 1);
			RavenColorPtr dst = new RavenColorPtr(pData, m_nWidth + 1);
			int m = m_nWidth;
			for (int y = 1; y < m_nHeight - 1; y++)
			{
				for (int x = 1; x < m_nWidth - 1; x++)
				{
					// add x-transformation and y-transformation
					double Res = Math.Min(255,
						Math.Abs( src[-m-1] + src[-m+1] - src[m-1] - src[m+1] + 2 * (src[-m] - src[m]) ) +
						Math.Abs( src[-m+1] + src[m+1] - src[-m-1] - src[m-1] + 2 * (src[1] - src[-1]) ) );
					dst.ptr = (byte)Res;
					dst++;
					src++;
				}
				// Two steps move past the last column of this row and the first column of the
				// next, to the next interior pixel.
				src.plusplus();
				src.plusplus();
				dst.plusplus();
				dst.plusplus();
			}
			m_pJpeg.m_pImage.m_data = pData;
			return true;
		}
	}

	/////////////////////////////////////////////////////////////////////////////
	// CContrastFilter
	internal class CContrastFilter : CInPlaceFilter
	{
		internal CContrastFilter(JpegImage pJpeg, int nParam) : base(pJpeg, nParam)
		{
			// The contrast factor equals 1 when nParam is 0, so the tables map each value to
			// itself. For nParam 128 it is about 2.97, so 200 maps to roughly 342 before Truncate.
			double a = (259.0 * (nParam + 255.0) / (255.0 * (259 - nParam)));
			for (int i = 0; i < 256; i++)
			{
				int v = CFilter.Truncate((int)(a * (i - 128) + 128));
				// The same table is written for gray and for each colour channel, so every
				// component is stretched alike around 128.
				m_arrMapGray[i] = (byte)v;
				m_arrMapR[i] = (byte)v;
				m_arrMapG[i] = (byte)v;
				m_arrMapB[i] = (byte)v;
			}
		}

		internal override bool IsValidParam()
		{
			// The upper bound also keeps 259 - nParam positive, so the constructor's denominator
			// is never zero.
			if (m_nParam < -255 || m_nParam > 255)
			{
				m_bstrError = "Contrast parameter must be in the range [-255, 255].";
				return false;
			}
			return true;
		}
	}
}
