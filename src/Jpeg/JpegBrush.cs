//#######################################################################

using System.Runtime.InteropServices;

namespace Evneno.Jpeg
{
	//#######################################################################
	/// <summary>
	/// Provides brush settings for drawing on the image.
	/// </summary>
	[ComVisible(true)]
	[
		ProgId("Evneno.JpegBrush")
	]
	public class JpegBrush
	{
		/// <summary>
		/// Holds no state of its own; every property reads and writes the owning image's brush
		/// fields.
		/// </summary>
		internal JpegImage m_pJpegImage;

		internal JpegBrush(JpegImage pImage)
		{
			m_pJpegImage = pImage;
		}

		//#######################################################################
		/// <summary>
		/// Color of the brush
		/// </summary>
		public uint Color
		{
			get{ return m_pJpegImage.m_nBrushColor; }
			set{ m_pJpegImage.m_nBrushColor = value;}
		}

		//#######################################################################
		/// <summary>
		/// Opacity of the brush: between 0.0 and 1.0
		/// </summary>
		public float Opacity
		{
			get{ return m_pJpegImage.m_fBrushOpacity; }
			set
			{ 
				// Out-of-range values are clamped rather than rejected, so 1.5 is stored as 1.0
				// and -0.2 as 0.
				m_pJpegImage.m_fBrushOpacity = value;

				if(m_pJpegImage.m_fBrushOpacity < 0)
					m_pJpegImage.m_fBrushOpacity = 0;
				else if(m_pJpegImage.m_fBrushOpacity > 1.0f)
					m_pJpegImage.m_fBrushOpacity = 1.0f;
			}
		}
	}
}
