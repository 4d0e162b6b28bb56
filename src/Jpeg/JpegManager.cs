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
		/// Opens a JPEG image; its APP1 markers (Exif, XMP) are kept for Save.
		/// </summary>
		public JpegImage OpenImage(string Path)
		{
			using (FileStream stream = File.OpenRead(Path))
			{
				return OpenJpeg(stream);
			}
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
