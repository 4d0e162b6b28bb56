//#######################################################################

using System.Runtime.InteropServices;

namespace Evneno.Jpeg
{
	//#######################################################################
	/// <summary>
	/// Provides pen settings for drawing on the image.
	/// </summary>
	[ComVisible(true)]
	[
		ProgId("Evneno.JpegPen")
	]
	public class JpegPen
	{
		/// <summary>
		/// Each property reads and writes a field on this JpegImage, so the pen keeps no settings
		/// of its own and every change applies directly to that image.
		/// </summary>
		internal JpegImage m_pJpegImage;

		internal JpegPen(JpegImage pImage)
		{
			m_pJpegImage = pImage;
		}

		//#######################################################################
		/// <summary>
		/// Color of the pen
		/// </summary>
		public uint Color
		{
			get{ return m_pJpegImage.m_nPenColor; }
			set{ m_pJpegImage.m_nPenColor = value;}
		}

		//#######################################################################
		/// <summary>
		/// Opacity of the pen: between 0.0 and 1.0
		/// </summary>
		public float Opacity
		{
			get{ return m_pJpegImage.m_fPenOpacity; }
			set
			{ 
				// The value is stored first and then clamped into 0 to 1, so 1.5 becomes 1.0 and
				// -0.2 becomes 0.
				m_pJpegImage.m_fPenOpacity = value;

				if(m_pJpegImage.m_fPenOpacity < 0)
					m_pJpegImage.m_fPenOpacity = 0;
				else if(m_pJpegImage.m_fPenOpacity > 1.0f)
					m_pJpegImage.m_fPenOpacity = 1.0f;
			}
		}

		//#######################################################################
		/// <summary>
		/// Width of the pen
		/// </summary>
		public float Width
		{
			get{ return m_pJpegImage.m_fPenWidth; }
			// Width is stored as given, with no range check, unlike Opacity.
			set{ m_pJpegImage.m_fPenWidth = value;}
		}

		//#######################################################################
		
		// Cap style
		public int CapStyle
		{
			// CapStyle and JoinStyle accept any int unchecked; the meaning of each number is
			// decided wherever the image reads these fields.
			get{ return m_pJpegImage.m_nLineCap; }
			set{ m_pJpegImage.m_nLineCap = value;}
		}

		
		// Join style
		public int JoinStyle
		{
			get{ return m_pJpegImage.m_nLineJoin; }
			set{ m_pJpegImage.m_nLineJoin = value;}
		}

		//#######################################################################
		
		// Miter limit
		public float MiterLimit
		{
			get{ return m_pJpegImage.m_fMiterLimit; }
			// Stored as given, with no range check.
			set{ m_pJpegImage.m_fMiterLimit = value;}
		}

		//#######################################################################
		[
			System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")
		]
		public float[] DashPattern
		{
			// The array reference itself is returned and stored, so later edits to that array's
			// elements change the image's dash pattern without going through this setter.
			get{ return m_pJpegImage.m_arrDashArray; }
			set{ m_pJpegImage.m_arrDashArray = value;}
		}


		//#######################################################################
		public float DashPhase
		{
			get{ return m_pJpegImage.m_fDashPhase; }
			set{ m_pJpegImage.m_fDashPhase = value;}
		}

	}
}
