/*
 * Small 2D geometry helpers: a mutable point with double coordinates, an integer rectangle whose
 * Location returns its corner as a point, and a 2D vector built from raw coordinates, a point, or
 * the difference end minus start of two points. The orientation tests and the point-to-line
 * distance all reduce to the scalar cross product of vectors drawn from one shared point. Inside
 * this namespace the name PointF resolves to the class below rather than to System.Drawing's.
 */
using System;
using System.Drawing;

namespace Evneno.Jpeg
{
	// Helper PointF class
	internal class PointF
	{
		internal double x, y;

		internal PointF()
		{
			x = y = 0.0f;
		}

		internal PointF( double _x, double _y)
		{
			x = _x;
			y = _y;
		}

		internal void Offset( PointF p)
		{
			x += p.x;
			y += p.y;
		}
	}

	// Helper Rect class
	internal class _Rect
	{
		internal int x, y, width, height;

		internal _Rect(int _x, int _y, int _width, int _height)
		{
			x = _x;
			y = _y;
			width = _width;
			height = _height;
		}

		internal PointF Location()
		{
			return new PointF(x,y);
		}

	}

	// Helper class for dot product operations
	internal class CVector
	{
		private double m_x, m_y;

		internal CVector(double x, double y)
		{
			m_x = x;
			m_y = y;
		}

		internal CVector(PointF pt)
		{
			m_x = pt.x;
			m_y = pt.y;
		}

		internal CVector(PointF st, PointF end)
		{
			m_x = end.x - st.x;
			m_y = end.y - st.y;
		}

		internal double Magnitude
		{
			get
			{
				return Math.Sqrt(m_x*m_x + m_y*m_y);
			}
		}

		public static CVector operator +(CVector v1, CVector v2)
		{
			return new CVector(v1.m_x + v2.m_x, v1.m_y + v2.m_y);
		}

		public static CVector operator -(CVector v1, CVector v2)
		{
			return new CVector(v1.m_x - v2.m_x, v1.m_y - v2.m_y);
		}

		public static CVector operator - (CVector v)
		{
			return new CVector(-v.m_x, -v.m_y);
		}

		public static CVector operator *(CVector v, double c)
		{
			return new CVector(v.m_x * c, v.m_y * c);
		}

		public static CVector operator *(double c, CVector v)
		{
			return new CVector(v.m_x * c, v.m_y * c);
		}

		public static CVector operator /(CVector v, double c)
		{
			return new CVector(v.m_x / c, v.m_y / c);
		}

		internal void DivBy(double c)
		{
			m_x /= c;
			m_y /= c;
		}

		internal double CrossProduct (CVector v) 
		{
			return m_x * v.m_y - v.m_x * m_y;
		}

		private double DotProduct(CVector v)
		{
			return m_x * v.m_x + m_y * v.m_y;
		}

		// Returns clockwise orientation of three points
		internal static bool IsClockwise(PointF pt1, PointF pt2, PointF pt3)
		{
			var edge1 = new CVector(pt2, pt1);
			var edge2 = new CVector(pt2, pt3);
			// Both edges start at pt2; for pt1 (0,0), pt2 (1,0), pt3 (1,1) the edges are (-1,0)
			// and (0,1), their cross product is -1, so this returns true.
			return edge1.CrossProduct(edge2) < 0;
		}

		// Returns counter clockwise orientation of three points
		internal static bool IsCCW(PointF pt1, PointF pt2, PointF pt3)
		{
			var edge1 = new CVector(pt2, pt1);
			var edge2 = new CVector(pt2, pt3);
			// This is the exact complement of IsClockwise, so collinear points, with a cross
			// product of 0, count as counter-clockwise.
			return edge1.CrossProduct(edge2) >= 0;
		}

		// Returns perpendicular distance between a point and a line
		internal double DistancePointLine(PointF pt, PointF lnA, PointF lnB) 
		{
			var LnVector = new CVector(lnA, lnB);
			var PtVector = new CVector(lnA, pt);
	
			// normalize line vector
			LnVector = LnVector / LnVector.Magnitude;

			// With a unit line vector, the cross product's magnitude is the perpendicular
			// distance: for a line from (0,0) to (2,0) and pt (1,3), the vectors are (1,0) and
			// (1,3), giving 3. If lnA equals lnB, the magnitude is 0 and the result is NaN.
			return Math.Abs(PtVector.CrossProduct(LnVector));
		}

		internal void Rotate(int Degree)
		{
			double Theta = Degree * 3.1415925f / 180;
			double cos = Math.Cos(Theta);
			double sin = Math.Sin(Theta);
			// Temporaries are needed because the new y must use the old m_x; 90 degrees maps (1,0)
			// to about (0,1).
			double x = m_x * cos - m_y * sin;
			double y = m_x * sin + m_y * cos;
			m_x = x; m_y = y;
		}

	}
}
