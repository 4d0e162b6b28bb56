/*
 * Holds the data for one tile: a unit normal and reference point computed from three 3D points,
 * triangle coordinate pairs, fields for a to f coefficients, and a dist key. Sort orders a list of
 * tiles by ascending dist.
 */
using System;
using System.Collections.Generic;

namespace Evneno.Jpeg
{
	internal class Tile3D
	{
		internal Vector3D m_vNormal = new Vector3D();
		internal Vector3D m_vCenter = new Vector3D();
		internal Vector3D m_vNorm1 = new Vector3D();
		internal Vector3D m_vNorm2 = new Vector3D();
		internal Vector3D m_vNorm3 = new Vector3D();

		internal double x1;
		internal double y1;
		internal double x2;
		internal double y2;
		internal double x3;
		internal double y3;

		internal double X1;
		internal double Y1;
		internal double X2;
		internal double Y2;
		internal double X3;
		internal double Y3;
		internal double dist;
		internal double a;
		internal double b;
		internal double c;
		internal double d;
		internal double e;
		internal double f;
		private int m_nIndex;

		public Tile3D()
		{
		}
		internal void ComputeNormal(
			double x1, double y1, double z1,
			double x2, double y2, double z2,
			double x3, double y3, double z3, bool bFlip)
		{
			// Normal is (P2-P1) x (P3-P2), reversed when bFlip is set; collinear points leave a
			// zero vector because Normalize skips zero length. The centre is set to the first
			// point, not a centroid.
			double vx = x2 - x1;
			double vy = y2 - y1;
			double vz = z2 - z1;
			double ux = x3 - x2;
			double uy = y3 - y2;
			double uz = z3 - z2;
			m_vNormal.m_x = vy * uz - vz * uy;
			m_vNormal.m_y = vz * ux - vx * uz;
			m_vNormal.m_z = vx * uy - vy * ux;
			if (bFlip)
			{
				m_vNormal.m_x = -m_vNormal.m_x;
				m_vNormal.m_y = -m_vNormal.m_y;
				m_vNormal.m_z = -m_vNormal.m_z;
			}
			m_vNormal.Normalize();
			m_vCenter.m_x = x1;
			m_vCenter.m_y = y1;
			m_vCenter.m_z = z1;
		}
		internal static int SortFunc(Tile3D pTile1, Tile3D pTile2)
		{
			// Equal distances return 1 rather than 0, so tied tiles end in no particular order.
			if (pTile1.dist < pTile2.dist)
			{
				return -1;
			}
			return 1;
		}
		internal static void Sort(List<Tile3D> arr)
		{
			arr.Sort(SortFunc);
		}
	}
}
