/*
 * Keeps a camera as a position plus three direction vectors (lens, right, up) and a 30-degree
 * field of view. It can turn with pitch, bank, yaw or an orbit about an axis, project world points
 * to screen-plane coordinates, and map screen offsets back to world points. Project relies on the
 * tangent cached by Reset, so changing m_fViewAngle directly does not affect projection until
 * Reset runs again.
 */
using System;

namespace Evneno.Jpeg
{
	internal class Camera3D
	{
		internal double m_fViewAngle;
		/// <summary>
		/// Tangent of m_fViewAngle converted to radians, filled only by Reset; for 30 degrees it is
		/// about 0.577.
		/// </summary>
		internal double m_fViewAngleTan;
		internal Vector3D m_vLens = new Vector3D();
		internal Vector3D m_vUp = new Vector3D();
		internal Vector3D m_vRight = new Vector3D();
		internal Vector3D m_vPos = new Vector3D();
		/// <summary>
		/// Scratch vector overwritten by every Project call, so two projections running at once on
		/// one camera would interfere.
		/// </summary>
		internal Vector3D m_pCtoVec = new Vector3D();
		internal Camera3D()
		{
			Reset();
		}
		internal void Reset()
		{
			m_vPos.Set(5, 0, 0);
			m_vLens.SetNorm(-1, 0, 0);
			m_vRight.SetNorm(0, 1, 0);
			m_vUp.SetNorm(0, 0, 1);
			m_fViewAngle = 30;
			m_fViewAngleTan = Math.Tan(m_fViewAngle * Math.PI / 180.0f);

		}
		internal bool Project(Vector3D pVec, ref double pX, ref double pY)
		{
			Vector3D C;
			double SPClens;

			// C = P + ( l * N ) * N
			//
			// -x' = C - P ( vector from unit pos to center of proj plane )
			// s = x' | u
			// t = x' | v

			// Compute inner product of lens with vector
			// from cam pos to win center: is this angle < 90 degrees?
			SPClens = (m_vLens.m_x * (pVec.m_x - m_vPos.m_x) +
				m_vLens.m_y * (pVec.m_y - m_vPos.m_y) +
				m_vLens.m_z * (pVec.m_z - m_vPos.m_z));
			// SPClens is the depth of the point along the lens axis; a negative value means the
			// point lies behind the camera.
			if (SPClens < 0)
			{
				return false;
			}

			// C = P + ( l * N ) * N
			C = new Vector3D();
			// C is the foot of the point on the lens axis, SPClens units in front of the camera
			// position.
			C.m_x = m_vPos.m_x + m_vLens.m_x * SPClens;
			C.m_y = m_vPos.m_y + m_vLens.m_y * SPClens;
			C.m_z = m_vPos.m_z + m_vLens.m_z * SPClens;

			// A point at zero depth lies in the camera's own plane and would make the divisions
			// below divide by zero.
			if (SPClens == 0) return false;

			m_pCtoVec.Set(pVec.m_x - C.m_x, pVec.m_y - C.m_y, pVec.m_z - C.m_z);
			double len = m_pCtoVec.Length();
			// Offsets this short would make the ^ operator divide by a near-zero length, so the
			// point is taken as the screen centre.
			if (len < 0.00001)
			{
				pX = 0;
				pY = 0;
			}
			else
			{
				// The ^ operator returns the cosine between the vectors, so cosine times len is
				// the offset along right or up, divided by the half-width tan times depth.
				// Example: camera at (5,0,0) looking along -x, point (0,1,0): depth 5, C =
				// (0,0,0), offset 1, pX = 1/(0.577*5), about 0.346, and pY = 0.
				pX = (m_pCtoVec ^ m_vRight) * len / (m_fViewAngleTan * SPClens);
				pY = (m_pCtoVec ^ m_vUp) * len / (m_fViewAngleTan * SPClens);
			}
			return true;
		}
		internal void SetPos(double x, double y, double z)
		{
			m_vPos.Set(x, y, z);
		}
		internal void Pitch(double fAngle)
		{
			double fRadians = fAngle * Math.PI / 180.0f;
			// Pitch and yaw rotate by the negated angle, bank by the plain angle; each turns only
			// the two vectors perpendicular to its own axis.
			m_vLens.RotateAboutAxis(m_vRight, -fRadians);
			m_vUp.RotateAboutAxis(m_vRight, -fRadians);
		}
		internal void Bank(double fAngle)
		{
			double fRadians = fAngle * Math.PI / 180.0f;
			m_vUp.RotateAboutAxis(m_vLens, fRadians);
			m_vRight.RotateAboutAxis(m_vLens, fRadians);
		}
		internal void Yaw(double fAngle)
		{
			double fRadians = fAngle * Math.PI / 180.0f;
			m_vLens.RotateAboutAxis(m_vUp, -fRadians);
			m_vRight.RotateAboutAxis(m_vUp, -fRadians);
		}
		/// <summary>
		/// Unlike Pitch, Bank and Yaw, this also rotates the position, orbiting the camera about an
		/// axis through the world origin.
		/// </summary>
		internal void RotateAboutAxis(Vector3D axis, double fAngle)
		{
			double fRadians = fAngle * Math.PI / 180.0f;
			m_vPos.RotateAboutAxis(axis, fRadians);
			m_vLens.RotateAboutAxis(axis, fRadians);
			m_vUp.RotateAboutAxis(axis, fRadians);
			m_vRight.RotateAboutAxis(axis, fRadians);
		}
		internal void ScreenToXYZ(double fScreenDistance, Double x, Double y, ref double fX, ref double fY, ref double fZ)
		{
			// Result is pos + lens*distance + right*x + up*y; the operators build new vectors, so
			// the camera's own vectors stay unchanged.
			Vector3D vThru = new Vector3D(m_vPos);
			vThru += m_vLens * fScreenDistance;
			vThru += m_vRight * x;
			vThru += m_vUp * y;

			fX = vThru.m_x;
			fY = vThru.m_y;
			fZ = vThru.m_z;
		}
		internal void ScreenToXYZ(double fScreenDistance, Double x, Double y, Vector3D pVec)
		{
			double fX = 0;
			double fY = 0;
			double fZ = 0;

			ScreenToXYZ(fScreenDistance, x, y, ref fX, ref fY, ref fZ);

			pVec.m_x = fX;
			pVec.m_y = fY;
			pVec.m_z = fZ;
		}
	}
}
