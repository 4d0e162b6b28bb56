/*
 * Warps a source image into an arbitrary quadrilateral of a destination buffer. The constructor
 * stores the four corners, their integer bounding box and unit edge vectors. RenderImage first
 * rasterises the quadrilateral into a mask image of that box. It then derives source coordinates
 * for each box pixel from its distances to opposite edges, bilinearly samples the source, and
 * blends the result into the destination by the mask value.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Evneno.Jpeg
{
	internal class FreeTransform
	{
		private const double FLT_MAX = 3.402823466e+38F; //from float.h in C++
		private const double FLT_MIN = 1.175494351e-38F; //from float.h in C++

		internal CVector		AB;
		internal CVector		BC;
		internal CVector		CD;
		internal CVector		DA;
		internal _Rect m_pRect;

		/// <summary>
		/// Corners in order A, B, C, D; the constructor reads the first four points of its list.
		/// </summary>
		internal PointF[]		vertex = new PointF[4];

		internal FreeTransform(List<Point> arrPoints)
		{
			for (int i = 0; i < vertex.Length; i++)
			{
				vertex[i] = new PointF();
				vertex[i].x = arrPoints[i].X;
				vertex[i].y = arrPoints[i].Y;
			}


			double minX = FLT_MAX;
			double minY = FLT_MAX;
			double maxX = FLT_MIN;
			double maxY = FLT_MIN;
			for (int i = 0; i < 4; i++)
			{
				maxX = Math.Max(maxX, vertex[i].x);
				maxY = Math.Max(maxY, vertex[i].y);
				minX = Math.Min(minX, vertex[i].x);
				minY = Math.Min(minY, vertex[i].y);
			}
			m_pRect = new _Rect((int) minX, (int) minY, (int) (maxX - minX), (int) (maxY - minY));

			AB = new CVector(vertex[0], vertex[1]);
			BC = new CVector(vertex[1], vertex[2]);
			CD = new CVector(vertex[2], vertex[3]);
			DA = new CVector(vertex[3], vertex[0]);

			// Unit length lets RenderImage treat each cross product magnitude as a distance to
			// that edge's line.
			AB.DivBy(AB.Magnitude);
			BC.DivBy(BC.Magnitude);
			CD.DivBy(CD.Magnitude);
			DA.DivBy(DA.Magnitude);
		}

		/// <summary>
		/// True only when none of the four IsCCW tests holds for the point against each edge in
		/// turn.
		/// </summary>
		internal bool isOnPlaneABCD(PointF pt)
		{
			if (!CVector.IsCCW(pt, vertex[0], vertex[1]) &&
				!CVector.IsCCW(pt, vertex[1], vertex[2]) &&
				!CVector.IsCCW(pt, vertex[2], vertex[3]) &&
				!CVector.IsCCW(pt, vertex[3], vertex[0])
				)
			{
				return true;
			}
			return false;
		}
		internal void RenderImage(byte[] src, int srcW, int srcH, byte[] dst, int dstW, int dstH, int Components, double Alpha)
		{
			if (srcW == 0 || srcH == 0)
			{
				return;
			}

			JpegManager jpegMgr = new JpegManager();
			// Mask image the size of the bounding box; the quadrilateral is traced in box-relative
			// coordinates and filled with grey level 255*Alpha.
			JpegImage img = jpegMgr.CreateImage(m_pRect.width, m_pRect.height, 0xFFFFFFFF);
			JpegCanvas canvas = img.Canvas;


			for (int i = 0; i < 4; i++)
			{
				if (i == 0)
				{
					img.Canvas.MoveTo((int) (vertex[i].x - m_pRect.x), (int)(vertex[i].y  - m_pRect.y ));
				}
				else
				{
					img.Canvas.LineTo((int)(vertex[i].x - m_pRect.x), (int)(vertex[i].y - m_pRect.y));
				}
			}
			canvas.Brush.Color = PdfGif.RGB((byte)(255 * Alpha), (byte)(255 * Alpha), (byte)(255 * Alpha));
			canvas.Fill();

			RavenColorPtr img_data = new RavenColorPtr(img.m_pImage.m_data);

			PointF point_2d = new PointF();

			for (int y = 0; y < m_pRect.height; y++)
			{ 
				for (int x = 0; x < m_pRect.width; x++)
				{
					PointF screen_pt = new PointF(x + m_pRect.x, y + m_pRect.y);
					// The mask is read before the bounds test so its pointer, 3 bytes per pixel,
					// stays in step with x and y even for skipped pixels. A mask value of 255
					// keeps the destination and 0 replaces it with the sample.
					float alpha = img_data.ptr / 255f;
					img_data.Inc(3);

					if (screen_pt.x < 0 || screen_pt.x >= dstW || screen_pt.y < 0 || screen_pt.y >= dstH)
					{
						continue;
					}

					// Source and destination both use Components bytes per pixel, with rows packed
					// at widths srcW and dstW.
					int planePtr = (int) (Components * (screen_pt.x + screen_pt.y * dstW));
					double fAreaA = Math.Abs(new CVector(vertex[0], screen_pt).CrossProduct(AB));
					double fAreaB = Math.Abs(new CVector(vertex[1], screen_pt).CrossProduct(BC));
					double fAreaC = Math.Abs(new CVector(vertex[2], screen_pt).CrossProduct(CD));
					double fAreaD = Math.Abs(new CVector(vertex[3], screen_pt).CrossProduct(DA));
					// x comes from the distances to DA and BC, y from AB and CD, each a fraction
					// from 0 on the first edge to 1 on the opposite one. Example: square
					// (0,0),(100,0),(100,100),(0,100), point (25,50): distances 25 and 75 give x =
					// 0.25*srcW, distances 50 and 50 give y = 0.5*srcH.
					point_2d.x = srcW * (fAreaD / (fAreaD + fAreaB));
					point_2d.y = srcH * (fAreaA / (fAreaA + fAreaC));

					int x_1 = (int) point_2d.x;
					int y_1 = (int) point_2d.y;

					// A point on BC or CD maps exactly to srcW or srcH, which is pulled back to
					// the last column or row.
					if (x_1 == srcW) x_1--;
					if (y_1 == srcH) y_1--;

					if (x_1 < 0 || x_1 >= srcW || y_1 < 0 || y_1 >= srcH)
					{
						continue;
					}

					// The right and lower neighbours are clamped at the last column and row, so
					// edge pixels interpolate with themselves.
					int x_2 = x_1 == srcW - 1 ? x_1 : x_1 + 1;
					int y_2 = y_1 == srcH - 1 ? y_1 : y_1 + 1;

					double p = point_2d.x - x_1;
					if (p < 0) p = 0;
					p = 1 - p;

					double q = 1 - p;
					double r = point_2d.y - y_1;
					if (r < 0) r = 0;
					r = 1 - r;

					double ss = 1 - r;
					// Bilinear weights: p and q for the left and right columns, r and ss for the
					// upper and lower rows; the four products sum to 1.
					double pr = p * r;
					double pss = p * ss;
					double qr = q * r;
					double qss = q * ss;


					int p00 = Components * (x_1 + y_1 * srcW);
					int p10 = Components * (x_2 + y_1 * srcW);
					int p01 = Components * (x_1 + y_2 * srcW);
					int p11 = Components * (x_2 + y_2 * srcW);

					for (int i = 0; i < Components; i++)
					{
						dst[planePtr] = (byte)(alpha * dst[planePtr] + (1 - alpha) * (src[p00++] * pr + src[p10++] * qr + src[p01++] * pss + src[p11++] * qss));
						planePtr++;
					}
				}
			}
		}
	};
}
