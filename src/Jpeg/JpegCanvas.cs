//#######################################################################

using System;
using System.Collections.Generic;
using System.Drawing;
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

		// The path: its edges, the start of the current subpath and the current point
		internal List<Point[]> m_arrEdges = new List<Point[]>();
		internal Point m_ptStart;
		internal Point m_ptCurrent;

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
		/// Starts a new subpath at X, Y (the previous one is closed).
		/// </summary>
		public void MoveTo(int X, int Y)
		{
			ClosePath();
			m_ptStart = m_ptCurrent = new Point(X, Y);
		}

		public void LineTo(int X, int Y)
		{
			m_arrEdges.Add(new Point[] { m_ptCurrent, new Point(X, Y) });
			m_ptCurrent = new Point(X, Y);
		}

		internal void ClosePath()
		{
			if (m_ptCurrent != m_ptStart)
				LineTo(m_ptStart.X, m_ptStart.Y);
		}

		//#######################################################################
		/// <summary>
		/// Closes the path and fills its inside (pixel centres, even-odd) with the brush colour at
		/// the brush opacity; the path is not stroked. A new path starts.
		/// </summary>
		public void Fill()
		{
			ClosePath();
			CImage pImage = m_pJpegImage.m_pImage;
			int nComps = pImage.m_nComponentCount;
			uint nColor = m_pBrush.Color;
			byte[] arrColor = { (byte)(nColor >> 16), (byte)(nColor >> 8), (byte)nColor };
			double fOpacity = m_pBrush.Opacity;

			List<double> arrCrossings = new List<double>();
			for (int y = 0; y < pImage.Height; y++)
			{
				double fY = y + 0.5;
				arrCrossings.Clear();
				foreach (Point[] edge in m_arrEdges)
				{
					if ((edge[0].Y <= fY) != (edge[1].Y <= fY))
						arrCrossings.Add(edge[0].X + (fY - edge[0].Y) * (edge[1].X - edge[0].X) / (edge[1].Y - edge[0].Y));
				}
				arrCrossings.Sort();
				for (int i = 0; i + 1 < arrCrossings.Count; i += 2)
				{
					int nX0 = Math.Max(0, (int)Math.Ceiling(arrCrossings[i] - 0.5));
					int nX1 = Math.Min(pImage.Width, (int)Math.Ceiling(arrCrossings[i + 1] - 0.5));
					for (int x = nX0; x < nX1; x++)
					{
						int nPos = (y * pImage.Width + x) * nComps;
						for (int c = 0; c < Math.Min(nComps, 3); c++)
							pImage.m_data[nPos + c] = (byte)(fOpacity * arrColor[c] + (1 - fOpacity) * pImage.m_data[nPos + c] + 0.5);
					}
				}
			}
			m_arrEdges.Clear();
			m_ptStart = m_ptCurrent;
		}

		//#######################################################################
		/// <summary>
		/// Draws Image into the quadrilateral with corners top-left, top-right, bottom-right,
		/// bottom-left. Alpha 0 shows Image fully, 1 leaves this image as it was.
		/// </summary>
		public void DrawImageTransformed(JpegImage Image, int X1, int Y1, int X2, int Y2, int X3, int Y3, int X4, int Y4, double Alpha)
		{
			List<Point> arrPoints = new List<Point> { new Point(X1, Y1), new Point(X2, Y2), new Point(X3, Y3), new Point(X4, Y4) };
			FreeTransform pTransform = new FreeTransform(arrPoints);
			CImage pSrc = Image.m_pImage;
			CImage pDst = m_pJpegImage.m_pImage;
			pTransform.RenderImage(pSrc.m_data, pSrc.Width, pSrc.Height, pDst.m_data, pDst.Width, pDst.Height, pDst.m_nComponentCount, Alpha);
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
