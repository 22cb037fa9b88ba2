// Stand-in for Unity's Matrix4x4: a 4x4 transform matrix read and written as [row, column],
// built with TRS, inverted, and applied to points and directions.
using System;

namespace UnityEngine
{
	public struct Matrix4x4
	{
		internal float m00, m01, m02, m03;
		internal float m10, m11, m12, m13;
		internal float m20, m21, m22, m23;
		internal float m30, m31, m32, m33;

		public float this[int row, int column]
		{
			get
			{
				// A row or column outside 0..3 is still accepted when row * 4 + column lands in
				// 0..15 (row 0, column 5 reads m11), while Unity throws for any such index.
				switch (row * 4 + column)
				{
					case 0: return m00;
					case 1: return m01;
					case 2: return m02;
					case 3: return m03;
					case 4: return m10;
					case 5: return m11;
					case 6: return m12;
					case 7: return m13;
					case 8: return m20;
					case 9: return m21;
					case 10: return m22;
					case 11: return m23;
					case 12: return m30;
					case 13: return m31;
					case 14: return m32;
					case 15: return m33;
				}
				throw new IndexOutOfRangeException("Invalid matrix index!");
			}
			set
			{
				switch (row * 4 + column)
				{
					case 0: m00 = value; return;
					case 1: m01 = value; return;
					case 2: m02 = value; return;
					case 3: m03 = value; return;
					case 4: m10 = value; return;
					case 5: m11 = value; return;
					case 6: m12 = value; return;
					case 7: m13 = value; return;
					case 8: m20 = value; return;
					case 9: m21 = value; return;
					case 10: m22 = value; return;
					case 11: m23 = value; return;
					case 12: m30 = value; return;
					case 13: m31 = value; return;
					case 14: m32 = value; return;
					case 15: m33 = value; return;
				}
				throw new IndexOutOfRangeException("Invalid matrix index!");
			}
		}

		// Translation, then rotation, then scale: M = T * R * S.
		public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s)
		{
			Quaternion n = Quaternion.Normalized(q);
			Vector3 r = n * Vector3.right, u = n * Vector3.up, f = n * Vector3.forward;
			Matrix4x4 m = new Matrix4x4();
			m.m00 = r.x * s.x; m.m01 = u.x * s.y; m.m02 = f.x * s.z; m.m03 = pos.x;
			m.m10 = r.y * s.x; m.m11 = u.y * s.y; m.m12 = f.y * s.z; m.m13 = pos.y;
			m.m20 = r.z * s.x; m.m21 = u.z * s.y; m.m22 = f.z * s.z; m.m23 = pos.z;
			m.m33 = 1f;
			return m;
		}

		// The inverse; a matrix that has none gives the zero matrix.
		public Matrix4x4 inverse
		{
			get
			{
				double[,] a = new double[4, 8];
				for (int r = 0; r < 4; r++)
				{
					for (int c = 0; c < 4; c++) a[r, c] = this[r, c];
					a[r, 4 + r] = 1;
				}
				for (int c = 0; c < 4; c++)
				{
					int pivot = c;
					for (int r = c + 1; r < 4; r++)
						if (Math.Abs(a[r, c]) > Math.Abs(a[pivot, c])) pivot = r;
					if (Math.Abs(a[pivot, c]) < 1e-12) return new Matrix4x4();
					if (pivot != c)
						for (int k = 0; k < 8; k++)
						{
							double t = a[c, k];
							a[c, k] = a[pivot, k];
							a[pivot, k] = t;
						}
					double p = a[c, c];
					for (int k = 0; k < 8; k++) a[c, k] /= p;
					for (int r = 0; r < 4; r++)
					{
						if (r == c || a[r, c] == 0) continue;
						double f = a[r, c];
						for (int k = 0; k < 8; k++) a[r, k] -= f * a[c, k];
					}
				}
				Matrix4x4 m = new Matrix4x4();
				for (int r = 0; r < 4; r++)
					for (int c = 0; c < 4; c++) m[r, c] = (float)a[r, 4 + c];
				return m;
			}
		}

		public Vector3 MultiplyPoint(Vector3 v)
		{
			float px = m00 * v.x + m01 * v.y + m02 * v.z + m03;
			float py = m10 * v.x + m11 * v.y + m12 * v.z + m13;
			float pz = m20 * v.x + m21 * v.y + m22 * v.z + m23;
			float pw = m30 * v.x + m31 * v.y + m32 * v.z + m33;
			// Unity divides by w even when it is 0, which gives infinities or NaN; this stub
			// leaves the point undivided in that case.
			if (pw != 0f && pw != 1f)
			{
				px /= pw;
				py /= pw;
				pz /= pw;
			}
			return new Vector3(px, py, pz);
		}

		// Applies the rotation and scale part only (no translation).
		public Vector3 MultiplyVector(Vector3 v)
		{
			return new Vector3(
				m00 * v.x + m01 * v.y + m02 * v.z,
				m10 * v.x + m11 * v.y + m12 * v.z,
				m20 * v.x + m21 * v.y + m22 * v.z);
		}
	}
}
