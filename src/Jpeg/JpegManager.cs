//#######################################################################

using System;
using System.IO;
using System.Runtime.InteropServices;
using BitMiracle.LibJpeg.Classic;

namespace Evneno.Jpeg
{
	//#######################################################################
	/// <summary>
	/// Creates and opens images.
	/// </summary>
	[ComVisible(true)]
	[
		ProgId("Evneno.JpegManager")
	]
	public class JpegManager
	{
		public JpegManager()
		{
		}

		//#######################################################################
		/// <summary>
		/// Creates an RGB image filled with Color (0x00RRGGBB).
		/// </summary>
		public JpegImage CreateImage(int Width, int Height, uint Color)
		{
			return new JpegImage(new CImage(Width, Height, Color));
		}

		//#######################################################################
		/// <summary>
		/// Opens a JPEG image; its APP1 markers (Exif, XMP) are kept for Save. A file that starts
		/// with "GIF8" opens as GIF: its first frame, with the transparent index as alpha.
		/// </summary>
		public JpegImage OpenImage(string Path)
		{
			byte[] arrData = File.ReadAllBytes(Path);
			if (arrData.Length >= 4 && arrData[0] == 'G' && arrData[1] == 'I' && arrData[2] == 'F' && arrData[3] == '8')
				return OpenGif(arrData);
			return OpenJpeg(new MemoryStream(arrData));
		}

		/// <summary>
		/// The first frame on a logical screen of the background colour, through the frame's own
		/// palette or else the global one.
		/// </summary>
		internal JpegImage OpenGif(byte[] arrData)
		{
			PdfGif2 pGif = new PdfGif2(this);
			pGif.m_pData = arrData;
			pGif.ParseImage(true);
			AuxException.Check(pGif.m_arrFrames.Count > 0, "GIF file contains no image.", JpegErrors._ERROR_GIF);

			GifFrame pFrame = pGif.m_arrFrames[0];
			byte[] arrBackground = pGif.m_arrGCT[pGif.m_nBackgroundColor];
			CImage pImage = new CImage(pGif.m_nWidth, pGif.m_nHeight, PdfGif.RGB(arrBackground[0], arrBackground[1], arrBackground[2]));

			byte[] arrPalette = pFrame.m_arrPalette;
			if (pFrame.m_nPaletteSize == 0)
			{
				arrPalette = new byte[3 * 256];
				for (int i = 0; i < 256; i++)
					Array.Copy(pGif.m_arrGCT[i], 0, arrPalette, 3 * i, 3);
			}

			byte[] arrAlpha = null;
			if (pFrame.m_nTranspColorFlag != 0)
			{
				arrAlpha = new byte[pImage.Width * pImage.Height];
				for (int i = 0; i < arrAlpha.Length; i++)
					arrAlpha[i] = 255;
			}

			for (int y = 0; y < pFrame.m_nHeight; y++)
			{
				int nY = y + pFrame.m_nOffsetY;
				for (int x = 0; x < pFrame.m_nWidth; x++)
				{
					int nX = x + pFrame.m_nOffsetX;
					if (nX >= pImage.Width || nY >= pImage.Height)
						continue;
					int nIndex = pFrame.m_pPixels[y * pFrame.m_nWidth + x];
					int nPixel = nY * pImage.Width + nX;
					Array.Copy(arrPalette, 3 * nIndex, pImage.m_data, 3 * nPixel, 3);
					if (arrAlpha != null && nIndex == pFrame.m_nTranspIndex)
						arrAlpha[nPixel] = 0;
				}
			}

			if (arrAlpha != null)
				pImage.m_pAlpha = new CImage(arrAlpha, pImage.Width, pImage.Height, 1);
			return new JpegImage(pImage);
		}

		internal JpegImage OpenJpeg(Stream stream)
		{
			jpeg_decompress_struct jpegIn = new jpeg_decompress_struct();
			jpegIn.jpeg_stdio_src(stream);
			jpegIn.jpeg_save_markers((int)JPEG_MARKER.APP0 + 1, 0xFFFF);
			jpegIn.jpeg_read_header(true);
			jpegIn.jpeg_start_decompress();

			JpegImage pImage = new JpegImage(new CImage(jpegIn));
			foreach (jpeg_marker_struct marker in jpegIn.Marker_list)
			{
				PdfStream pMarker = new PdfStream();
				pMarker.Append(marker.Data);
				pImage.m_arrMarkers.Add(pMarker);
			}
			jpegIn.jpeg_finish_decompress();
			return pImage;
		}
	}
}
