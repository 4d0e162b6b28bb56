/*
 * Provides a mutable three-component double vector. Named methods such as Set, Normalize,
 * MultiEqual and RotateAboutAxis change the instance in place. The operators +, -, % (cross
 * product), * with a scalar, * with another vector (dot product) and ^ (cosine of the angle
 * between) return new vectors or scalars and leave their operands alone. Angles passed to the
 * rotation methods are in radians.
 */
using System;

namespace Evneno.Jpeg
{
	internal class Vector3D
	{
		internal double m_x;
		internal double m_y;
		internal double m_z;

		internal Vector3D()
		{
			Set(0, 0, 0);
		}
		internal Vector3D(Vector3D v)
		{
			Set(v.m_x, v.m_y, v.m_z);
		}
		internal Vector3D(double x, double y, double z)
		{
			Set(x, y, z);
		}
		internal double Length()
		{
			return Math.Sqrt(m_x * m_x + m_y * m_y + m_z * m_z);
		}
		internal bool Normalize()
		{
			// A zero vector is left unchanged and reported with false, so callers can detect
			// degenerate input.
			double len = Length();
			if (len != 0)
			{
				m_x /= len;
				m_y /= len;
				m_z /= len;
				return true;
			}
			return false;
		}
		internal void Set(double x, double y, double z)
		{
			m_x = x;
			m_y = y;
			m_z = z;
		}
		internal void SetNorm(double x, double y, double z)
		{
			Set(x, y, z);
			Normalize();
		}
		internal void RotateX(double fAlpha)
		{
			// RotateX, RotateY and RotateZ turn the vector about one coordinate axis by fAlpha
			// radians; for example RotateZ(pi/2) turns (1,0,0) into (0,1,0).
			double cosf = Math.Cos(fAlpha);
			double sinf = Math.Sin(fAlpha);
			double rot1 = cosf * m_y - sinf * m_z;
			double rot2 = sinf * m_y + cosf * m_z;
			m_y = rot1;
			m_z = rot2;
		}
		internal void RotateY(double fAlpha)
		{
			double cosf = Math.Cos(fAlpha);
			double sinf = Math.Sin(fAlpha);
			double rot1 = cosf * m_x + sinf * m_z;
			double rot2 = -sinf * m_x + cosf * m_z;
			m_x = rot1;
			m_z = rot2;
		}
		internal void RotateZ(double fAlpha)
		{
			double cosf = Math.Cos(fAlpha);
			double sinf = Math.Sin(fAlpha);
			double rot1 = cosf * m_x - sinf * m_y;
			double rot2 = sinf * m_x + cosf * m_y;
			m_x = rot1;
			m_y = rot2;
		}
		internal void Add(Vector3D v)
		{
			m_x += v.m_x;
			m_y += v.m_y;
			m_z += v.m_z;
		}
		internal void DivideBy(double d)
		{
			m_x /= d;
			m_y /= d;
			m_z /= d;
		}
		internal void MultiplyBy(double d)
		{
			m_x *= d;
			m_y *= d;
			m_z *= d;
		}
		internal void Set(Vector3D v)
		{
			m_x = v.m_x;
			m_y = v.m_y;
			m_z = v.m_z;
		}
		internal void Reset()
		{
			m_x = m_y = m_z = 0;
		}
        // Vector sum
        public static Vector3D operator +(Vector3D v1, Vector3D v2)
        {
            return new Vector3D()
            {
                m_x = v1.m_x + v2.m_x,
                m_y = v1.m_y + v2.m_y,
                m_z = v1.m_z + v2.m_z
            };
        }

        // Vector product
        public static Vector3D operator %(Vector3D vec1, Vector3D vec2)
        {
            // Right-handed cross product: (1,0,0) % (0,1,0) gives (0,0,1).
            Vector3D vec3 = new Vector3D();

            double vx = vec1.m_x;
            double vy = vec1.m_y;
            double vz = vec1.m_z;
            double wx = vec2.m_x;
            double wy = vec2.m_y;
            double wz = vec2.m_z;

            // cross product
            vec3.m_x = vy * wz - vz * wy;
            vec3.m_y = vz * wx - vx * wz;
            vec3.m_z = vx * wy - vy * wx;

            return vec3;
        }

        // Vector difference
        public static Vector3D operator -(Vector3D v1, Vector3D v2)
        {
            return new Vector3D()
            {
                m_x = v1.m_x - v2.m_x,
                m_y = v1.m_y - v2.m_y,
                m_z = v1.m_z - v2.m_z
            };
        }

        // Vector * double
        public static Vector3D operator *(Vector3D v, double fCoef)
        {		
			// Copies v first, so scaling never alters the operand.
			return new Vector3D(v).MultiEqual(fCoef);
		}

        // inner product
        public static double operator *(Vector3D v1, Vector3D v2)
        {
            return v1.m_x * v2.m_x + v1.m_y * v2.m_y + v1.m_z * v2.m_z;
        }

        // Angle with vectors
        public static double operator ^(Vector3D v1, Vector3D v2)
        {
            // Divides by both lengths, so a zero-length operand yields NaN instead of an error.
            return (v1.m_x * v2.m_x + v1.m_y * v2.m_y + v1.m_z * v2.m_z) / v1.Length() / v2.Length();
        }

        /// <summary>
        /// PlusEqual, MinusEqual and MultiEqual mutate in place and return this so calls can chain.
        /// </summary>
        internal Vector3D PlusEqual(Vector3D blob)
		{ 
			m_x += blob.m_x; 
			m_y += blob.m_y; 
			m_z += blob.m_z;
			return this;
		}
		internal Vector3D MinusEqual(Vector3D blob)
		{ 
			m_x -= blob.m_x; 
			m_y -= blob.m_y; 
			m_z -= blob.m_z;
			return this;
		}
		internal Vector3D MultiEqual(double fCoef)
		{
			m_x *= fCoef;
			m_y *= fCoef;
			m_z *= fCoef;
			return this;
		}
		internal void RotateAboutAxis(Vector3D axis, double fAngle)
		{
			double px = m_x;
			double py = m_y;
			double pz = m_z;
			double vx = axis.m_x;
			double vy = axis.m_y;
			double vz = axis.m_z;
			// Rodrigues' rotation: p*cos + (v x p)*sin + v*(v.p)*(1-cos), a pure rotation only for
			// a unit-length axis. Example: axis (0,0,1) with angle pi/2 maps (1,0,0) to (0,1,0).
			double cosf = Math.Cos(fAngle);
			double sinf = Math.Sin(fAngle);

			//Rotation
			m_x = vx * (vx * px + vy * py + vz * pz) * (1 - cosf)
				+ px * cosf
				+ (-vz * py + vy * pz) * sinf;
			m_y = vy * (vx * px + vy * py + vz * pz) * (1 - cosf)
				+ py * cosf
				+ (vz * px - vx * pz) * sinf;
			m_z = vz * (vx * px + vy * py + vz * pz) * (1 - cosf)
				+ pz * cosf
				+ (-vy * px + vx * py) * sinf;
		}
		/// <summary>
		/// Exchanges all three components with pAnother in place.
		/// </summary>
		internal void Swap(Vector3D pAnother)
		{
			double fTmp;
			fTmp = m_x; m_x = pAnother.m_x; pAnother.m_x = fTmp;
			fTmp = m_y; m_y = pAnother.m_y; pAnother.m_y = fTmp;
			fTmp = m_z; m_z = pAnother.m_z; pAnother.m_z = fTmp;
		}
	}
}
