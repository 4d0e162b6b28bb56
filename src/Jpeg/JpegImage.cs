//#######################################################################

using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using BitMiracle.LibJpeg.Classic;

namespace Evneno.Jpeg
{
	//#######################################################################
	/// <summary>
	/// An image in memory: its pixels, its drawing settings and its JPEG markers.
	/// </summary>
	[ComVisible(true)]
	[
		ProgId("Evneno.JpegImage")
	]
	public class JpegImage
	{
		internal CImage m_pImage;

		// APP1 marker payloads (Exif, XMP) without marker code and length
		internal List<PdfStream> m_arrMarkers = new List<PdfStream>();

		// Brush
		internal uint m_nBrushColor;
		internal float m_fBrushOpacity = 1;

		// Pen
		internal uint m_nPenColor;
		internal float m_fPenOpacity = 1;
		internal float m_fPenWidth;
		internal int m_nLineCap;
		internal int m_nLineJoin;
		internal float m_fMiterLimit;
		internal float[] m_arrDashArray;
		internal float m_fDashPhase;

		// Font
		internal float m_fRotation;
		internal float m_fFontSize;
		internal uint m_nFontColor;
		internal int m_nFontWidth;
		internal int m_nFontAlign;
		internal float m_fFontSpacing;
		internal bool m_bFontUnderlined;
		internal float m_fFontOpacity = 1;

		internal JpegCanvas m_pCanvas;
		internal JpegUV m_pUV;

		internal JpegImage(CImage pImage)
		{
			m_pImage = pImage;
			m_pCanvas = new JpegCanvas(this);
			m_pUV = new JpegUV(this);
		}

		public int Width
		{
			get{ return m_pImage.Width; }
		}

		public int Height
		{
			get{ return m_pImage.Height; }
		}

		//#######################################################################
		/// <summary>
		/// The colour components of one pixel.
		/// </summary>
		public byte[] this[int X, int Y]
		{
			get{ return m_pImage[X, Y]; }
			set{ m_pImage[X, Y] = value; }
		}

		public JpegCanvas Canvas
		{
			get{ return m_pCanvas; }
		}

		public JpegUV UV
		{
			get{ return m_pUV; }
		}

		//#######################################################################
		public void Save(string Path, JpegImageFormat Format)
		{
			using (FileStream stream = File.Create(Path))
			{
				if (Format == JpegImageFormat.Png)
					SavePng(stream);
				else if (Format == JpegImageFormat.Bmp)
					SaveBmp(stream);
				else
					SaveJpeg(stream);
			}
		}

		internal void SaveJpeg(Stream stream)
		{
			jpeg_compress_struct jpegOut = new jpeg_compress_struct();
			jpegOut.jpeg_stdio_dest(stream);
			jpegOut.Image_width = m_pImage.Width;
			jpegOut.Image_height = m_pImage.Height;
			jpegOut.Input_components = m_pImage.m_nComponentCount;
			jpegOut.In_color_space = m_pImage.m_nComponentCount == 1 ? J_COLOR_SPACE.JCS_GRAYSCALE :
				m_pImage.m_nComponentCount == 4 ? J_COLOR_SPACE.JCS_CMYK : J_COLOR_SPACE.JCS_RGB;
			jpegOut.jpeg_set_defaults();
			jpegOut.jpeg_start_compress(true);

			foreach (PdfStream pMarker in m_arrMarkers)
				jpegOut.jpeg_write_marker((int)JPEG_MARKER.APP0 + 1, pMarker.ToBytes());

			int nStride = m_pImage.Width * m_pImage.m_nComponentCount;
			byte[][] row = new byte[1][];
			row[0] = new byte[nStride];
			for (int y = 0; y < m_pImage.Height; y++)
			{
				Array.Copy(m_pImage.m_data, y * nStride, row[0], 0, nStride);
				jpegOut.jpeg_write_scanlines(row, 1);
			}
			jpegOut.jpeg_finish_compress();
		}

		/// <summary>
		/// 8 bits a sample: grey, grey and alpha, RGB or RGBA, the alpha from m_pAlpha.
		/// </summary>
		internal void SavePng(Stream stream)
		{
			int nComps = m_pImage.m_nComponentCount;
			CImage pAlpha = m_pImage.m_pAlpha;
			int nOutComps = nComps + (pAlpha != null ? 1 : 0);
			byte[] arrColorType = { 0, 0, 4, 2, 6 };

			// Rows with filter type 0 (none)
			byte[] arrRaw = new byte[m_pImage.Height * (1 + m_pImage.Width * nOutComps)];
			int nPos = 0;
			for (int n = 0; n < m_pImage.Width * m_pImage.Height; n++)
			{
				if (n % m_pImage.Width == 0)
					arrRaw[nPos++] = 0;
				Array.Copy(m_pImage.m_data, n * nComps, arrRaw, nPos, nComps);
				nPos += nComps;
				if (pAlpha != null)
					arrRaw[nPos++] = pAlpha.m_data[n];
			}

			// zlib: header, deflate data, Adler-32 of the raw bytes
			MemoryStream pZlib = new MemoryStream();
			pZlib.WriteByte(0x78);
			pZlib.WriteByte(0x9C);
			using (System.IO.Compression.DeflateStream pDeflate = new System.IO.Compression.DeflateStream(pZlib, System.IO.Compression.CompressionMode.Compress, true))
				pDeflate.Write(arrRaw, 0, arrRaw.Length);
			uint nA = 1, nB = 0;
			foreach (byte b in arrRaw)
			{
				nA = (nA + b) % 65521;
				nB = (nB + nA) % 65521;
			}
			pZlib.Write(BigEndian((nB << 16) | nA), 0, 4);

			PdfStream pHeader = new PdfStream();
			pHeader.Append(BigEndian((uint)m_pImage.Width));
			pHeader.Append(BigEndian((uint)m_pImage.Height));
			pHeader.Append(new byte[] { 8, arrColorType[nOutComps], 0, 0, 0 });

			PdfStream pPng = new PdfStream();
			pPng.Append(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			PdfPngCrc pCrc = new PdfPngCrc();
			AppendPngChunk(pPng, pCrc, "IHDR", pHeader.ToBytes());
			AppendPngChunk(pPng, pCrc, "IDAT", pZlib.ToArray());
			AppendPngChunk(pPng, pCrc, "IEND", new byte[0]);
			stream.Write(pPng.ToBytes(), 0, pPng.Length);
		}

		/// <summary>
		/// Length, type, data and the CRC of type and data.
		/// </summary>
		internal static void AppendPngChunk(PdfStream pPng, PdfPngCrc pCrc, string szType, byte[] arrData)
		{
			pPng.Append(BigEndian((uint)arrData.Length));
			pPng.Append(szType);
			pPng.Append(arrData);
			pPng.Append(BigEndian(pCrc.Calculate(pPng, 4 + arrData.Length)));
		}

		internal static byte[] BigEndian(uint nValue)
		{
			return new byte[] { (byte)(nValue >> 24), (byte)(nValue >> 16), (byte)(nValue >> 8), (byte)nValue };
		}

		/// <summary>
		/// 24 bits a pixel, rows bottom-up padded to 4 bytes; grey is written as equal B, G and R.
		/// </summary>
		internal void SaveBmp(Stream stream)
		{
			int nComps = m_pImage.m_nComponentCount;
			int nRowSize = (m_pImage.Width * 3 + 3) & ~3;
			int nImageSize = nRowSize * m_pImage.Height;

			BinaryWriter pWriter = new BinaryWriter(stream);
			pWriter.Write((byte)'B');
			pWriter.Write((byte)'M');
			pWriter.Write(54 + nImageSize);
			pWriter.Write(0);
			pWriter.Write(54);
			pWriter.Write(40);
			pWriter.Write(m_pImage.Width);
			pWriter.Write(m_pImage.Height);
			pWriter.Write((short)1);
			pWriter.Write((short)24);
			pWriter.Write(0);
			pWriter.Write(nImageSize);
			pWriter.Write(2835);
			pWriter.Write(2835);
			pWriter.Write(0);
			pWriter.Write(0);

			byte[] arrRow = new byte[nRowSize];
			for (int y = m_pImage.Height - 1; y >= 0; y--)
			{
				for (int x = 0; x < m_pImage.Width; x++)
				{
					int nPixel = (y * m_pImage.Width + x) * nComps;
					arrRow[3 * x] = m_pImage.m_data[nPixel + (nComps == 1 ? 0 : 2)];
					arrRow[3 * x + 1] = m_pImage.m_data[nPixel + (nComps == 1 ? 0 : 1)];
					arrRow[3 * x + 2] = m_pImage.m_data[nPixel];
				}
				pWriter.Write(arrRow);
			}
			pWriter.Flush();
		}

		//#######################################################################
		/// <summary>
		/// Method: 0 nearest neighbour, 1 bilinear, 2 bicubic, 3 and up the stock filters.
		/// </summary>
		public void Resize(int Width, int Height, int Method)
		{
			m_pImage.Resize(Width, Height, Method);
		}

		/// <summary>
		/// The area may reach past the image; the part outside takes the brush colour.
		/// </summary>
		public void Crop(int X0, int Y0, int X1, int Y1)
		{
			m_pImage.Crop(X0, Y0, X1, Y1, m_nBrushColor);
		}

		public void Rotate(bool ClockWise)
		{
			m_pImage.Rotate(ClockWise);
		}

		public void RotateAnyDegree(float Angle, uint Color)
		{
			m_pImage.RotateAnyDegree(Angle, Color);
		}

		public void Flip(bool Horizontal, bool Vertical)
		{
			m_pImage.Flip(Horizontal, Vertical);
		}

		public void ToRGB()
		{
			m_pImage.ToRGB();
		}

		public void Grayscale(int Method)
		{
			m_pImage.Grayscale(Method);
		}

		public void ToGrayscale(int Method)
		{
			m_pImage.ToGrayscale(Method);
		}

		public void AdjustLuminanceSaturation(double InLuminanceMin, double InLuminanceMax,
			double OutLuminanceMin, double OutLuminanceMax, double InSaturationMin,
			double InSaturationMax, double OutSaturationMin, double OutSaturationMax)
		{
			m_pImage.AdjustLuminanceSaturation(InLuminanceMin, InLuminanceMax, OutLuminanceMin, OutLuminanceMax,
				InSaturationMin, InSaturationMax, OutSaturationMin, OutSaturationMax);
		}

		public void Sepia(double Hue, double Contrast)
		{
			m_pImage.Sepia(Hue, Contrast);
		}

		public void ReplaceColor(uint OldColor, uint NewColor)
		{
			m_pImage.ReplaceColor(OldColor, NewColor);
		}

		public void Sharpen(double Radius, double Sigma, double Enforce)
		{
			m_pImage.Sharpen(Radius, Sigma, Enforce);
		}

		/// <summary>
		/// FilterID as in FilterIDs: brightness, contrast, saturation, gaussian, sharpen, kernel,
		/// threshold, edge.
		/// </summary>
		public void ApplyFilter(int FilterID, double Param, object VarParam)
		{
			CFilter.ApplyFilter(this, FilterID, Param, VarParam);
		}

		//#######################################################################
		/// <summary>
		/// The fields of the Exif marker (main, Exif and GPS directories), one item a field.
		/// </summary>
		public List<JpegInfoItem> ReadExif()
		{
			ExifManager pExif = new ExifManager(this);
			pExif.Parse();

			List<JpegInfoItem> arrItems = new List<JpegInfoItem>();
			foreach (ExifManager.ExifField pField in pExif.m_arrFields)
			{
				JpegInfoItem pItem = new JpegInfoItem();
				string szName = pItem.Name, szDescr = null;
				for (int ii = 0; ii < JpegInfo.EXIF_TAGS_COUNT; ++ii)
				{
					if (JpegInfo.m_arrExifMap[ii].m_nTag == (int)pField.m_nTag)
					{
						szName = JpegInfo.m_arrExifMap[ii].m_wszName;
						szDescr = JpegInfo.m_arrExifMap[ii].m_wszDescription;
						break;
					}
				}
				pItem.SetValue(pField, szName, szDescr);
				arrItems.Add(pItem);
			}
			return arrItems;
		}

		/// <summary>
		/// Sets an Exif field by name, adding it (and the Exif marker) if missing; Text is for text fields.
		/// </summary>
		public void ModifyExif(string Name, double Value, string Text)
		{
			new ExifManager(this).ModifyExifField(Name, Value, Text);
		}
	}
}
