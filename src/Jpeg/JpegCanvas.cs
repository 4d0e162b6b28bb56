//#######################################################################

using System.Runtime.InteropServices;

namespace Evneno.Jpeg
{
	//#######################################################################
	/// <summary>
	/// Draws on the image; Pen, Brush and Font hold their settings on the image itself.
	/// </summary>
	[ComVisible(true)]
	[
		ProgId("Evneno.JpegCanvas")
	]
	public class JpegCanvas
	{
		internal JpegImage m_pJpegImage;
		internal JpegPen m_pPen;
		internal JpegBrush m_pBrush;
		internal JpegFont m_pFont;

		internal JpegCanvas(JpegImage pImage)
		{
			m_pJpegImage = pImage;
			m_pPen = new JpegPen(pImage);
			m_pBrush = new JpegBrush(pImage);
			m_pFont = new JpegFont(pImage);
		}

		public JpegPen Pen
		{
			get{ return m_pPen; }
		}

		public JpegBrush Brush
		{
			get{ return m_pBrush; }
		}

		public JpegFont Font
		{
			get{ return m_pFont; }
		}

		//#######################################################################
		/// <summary>
		/// Draws Image as the texture of the surface that this image's UV describes.
		/// </summary>
		public void DrawUV(JpegImage Image)
		{
			m_pJpegImage.m_pUV.Render(Image.m_pImage, m_pJpegImage.m_pImage);
		}
	}
}
