// Stand-in for the engine: vectors, rotations and matrices.
using System;

namespace UnityEngine
{
	/// <summary>A 2D vector.</summary>
	public struct Vector2 : IEquatable<Vector2>
	{
		/// <summary>The x component.</summary>
		public float x;

		/// <summary>The y component.</summary>
		public float y;

		/// <summary>Creates a vector.</summary>
		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		/// <summary>(0, 0).</summary>
		public static Vector2 zero { get { return new Vector2(0, 0); } }

		/// <summary>(1, 1).</summary>
		public static Vector2 one { get { return new Vector2(1, 1); } }

		/// <summary>The length.</summary>
		public float magnitude { get { return (float)Math.Sqrt(this.x * this.x + this.y * this.y); } }

		/// <summary>Sets both components.</summary>
		public void Set(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		/// <summary>Linear interpolation, t clamped to 0..1.</summary>
		public static Vector2 Lerp(Vector2 a, Vector2 b, float t)
		{
			t = Mathf.Clamp01(t);
			return new Vector2(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t);
		}

		/// <summary>The distance between two points.</summary>
		public static float Distance(Vector2 a, Vector2 b)
		{
			return (a - b).magnitude;
		}

		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
		public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
		public static Vector2 operator /(Vector2 a, float d) { return new Vector2(a.x / d, a.y / d); }
		public static bool operator ==(Vector2 a, Vector2 b) { return (a - b).magnitude < 1E-05f; }
		public static bool operator !=(Vector2 a, Vector2 b) { return !(a == b); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }

		/// <summary>Same components.</summary>
		public bool Equals(Vector2 other) { return this.x == other.x && this.y == other.y; }

		/// <summary>Same components.</summary>
		public override bool Equals(object other) { return other is Vector2 v && this.Equals(v); }

		/// <summary>Hash of the components.</summary>
		public override int GetHashCode() { return HashCode.Combine(this.x, this.y); }

		/// <summary>The vector as text.</summary>
		public override string ToString() { return "(" + this.x.ToString("F1") + ", " + this.y.ToString("F1") + ")"; }
	}

	/// <summary>A 3D vector.</summary>
	public struct Vector3 : IEquatable<Vector3>
	{
		/// <summary>The x component.</summary>
		public float x;

		/// <summary>The y component.</summary>
		public float y;

		/// <summary>The z component.</summary>
		public float z;

		/// <summary>Creates a vector.</summary>
		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		/// <summary>(0, 0, 0).</summary>
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }

		/// <summary>(1, 1, 1).</summary>
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }

		/// <summary>(0, 1, 0).</summary>
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }

		/// <summary>(0, -1, 0).</summary>
		public static Vector3 down { get { return new Vector3(0, -1, 0); } }

		/// <summary>(1, 0, 0).</summary>
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }

		/// <summary>(0, 0, 1).</summary>
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

		/// <summary>The length.</summary>
		public float magnitude { get { return (float)Math.Sqrt(this.x * this.x + this.y * this.y + this.z * this.z); } }

		/// <summary>The squared length.</summary>
		public float sqrMagnitude { get { return this.x * this.x + this.y * this.y + this.z * this.z; } }

		/// <summary>The vector with length 1.</summary>
		public Vector3 normalized { get { return Normalize(this); } }

		/// <summary>The vector with length 1 (zero if too short).</summary>
		public static Vector3 Normalize(Vector3 v)
		{
			float m = v.magnitude;
			return m > 1E-05f ? v / m : zero;
		}

		/// <summary>Linear interpolation, t clamped to 0..1.</summary>
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			t = Mathf.Clamp01(t);
			return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}

		/// <summary>The distance between two points.</summary>
		public static float Distance(Vector3 a, Vector3 b)
		{
			return (a - b).magnitude;
		}

		/// <summary>The dot product.</summary>
		public static float Dot(Vector3 a, Vector3 b)
		{
			return a.x * b.x + a.y * b.y + a.z * b.z;
		}

		/// <summary>The cross product.</summary>
		public static Vector3 Cross(Vector3 a, Vector3 b)
		{
			return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}

		/// <summary>The angle in degrees between two vectors.</summary>
		public static float Angle(Vector3 from, Vector3 to)
		{
			float d = (float)Math.Sqrt(from.sqrMagnitude * to.sqrMagnitude);
			if(d < 1E-15f)
			{
				return 0;
			}
			return (float)(Math.Acos(Mathf.Clamp(Dot(from, to) / d, -1, 1)) * Mathf.Rad2Deg);
		}

		/// <summary>The smaller components.</summary>
		public static Vector3 Min(Vector3 a, Vector3 b)
		{
			return new Vector3(Math.Min(a.x, b.x), Math.Min(a.y, b.y), Math.Min(a.z, b.z));
		}

		/// <summary>The larger components.</summary>
		public static Vector3 Max(Vector3 a, Vector3 b)
		{
			return new Vector3(Math.Max(a.x, b.x), Math.Max(a.y, b.y), Math.Max(a.z, b.z));
		}

		/// <summary>The vector projected onto the normal's direction.</summary>
		public static Vector3 Project(Vector3 vector, Vector3 onNormal)
		{
			float d = Dot(onNormal, onNormal);
			return d < float.Epsilon ? zero : onNormal * (Dot(vector, onNormal) / d);
		}

		/// <summary>Multiplies the components.</summary>
		public static Vector3 Scale(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
		}

		/// <summary>Reflects a direction off the plane with the normal.</summary>
		public static Vector3 Reflect(Vector3 inDirection, Vector3 inNormal)
		{
			return inDirection - 2 * Dot(inNormal, inDirection) * inNormal;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
		public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).sqrMagnitude < 1E-10f; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }

		/// <summary>Same components.</summary>
		public bool Equals(Vector3 other) { return this.x == other.x && this.y == other.y && this.z == other.z; }

		/// <summary>Same components.</summary>
		public override bool Equals(object other) { return other is Vector3 v && this.Equals(v); }

		/// <summary>Hash of the components.</summary>
		public override int GetHashCode() { return HashCode.Combine(this.x, this.y, this.z); }

		/// <summary>The vector as text.</summary>
		public override string ToString()
		{
			return "(" + this.x.ToString("F1") + ", " + this.y.ToString("F1") + ", " + this.z.ToString("F1") + ")";
		}
	}

	/// <summary>A 4D vector.</summary>
	public struct Vector4 : IEquatable<Vector4>
	{
		/// <summary>The x component.</summary>
		public float x;

		/// <summary>The y component.</summary>
		public float y;

		/// <summary>The z component.</summary>
		public float z;

		/// <summary>The w component.</summary>
		public float w;

		/// <summary>Creates a vector.</summary>
		public Vector4(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		/// <summary>Creates a vector with z and w 0.</summary>
		public Vector4(float x, float y) : this(x, y, 0, 0)
		{
		}

		/// <summary>(0, 0, 0, 0).</summary>
		public static Vector4 zero { get { return new Vector4(0, 0, 0, 0); } }

		/// <summary>Same components.</summary>
		public bool Equals(Vector4 other) { return this.x == other.x && this.y == other.y && this.z == other.z && this.w == other.w; }

		/// <summary>Same components.</summary>
		public override bool Equals(object other) { return other is Vector4 v && this.Equals(v); }

		/// <summary>Hash of the components.</summary>
		public override int GetHashCode() { return HashCode.Combine(this.x, this.y, this.z, this.w); }

		/// <summary>The vector as text.</summary>
		public override string ToString()
		{
			return "(" + this.x.ToString("F1") + ", " + this.y.ToString("F1") + ", " + this.z.ToString("F1") + ", " + this.w.ToString("F1") + ")";
		}
	}

	/// <summary>A rotation.</summary>
	public struct Quaternion : IEquatable<Quaternion>
	{
		/// <summary>The x component.</summary>
		public float x;

		/// <summary>The y component.</summary>
		public float y;

		/// <summary>The z component.</summary>
		public float z;

		/// <summary>The w component.</summary>
		public float w;

		/// <summary>Creates a quaternion.</summary>
		public Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		/// <summary>No rotation.</summary>
		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		/// <summary>The rotation as Euler angles in degrees (0..360).</summary>
		public Vector3 eulerAngles
		{
			get
			{
				// the engine's order: z, then x, then y
				float sinx = 2 * (this.w * this.x - this.y * this.z);
				float ex, ey, ez;
				if(Math.Abs(sinx) >= 0.99999f)
				{
					ex = (float)(Math.Sign(sinx) * Math.PI / 2);
					ey = (float)Math.Atan2(-2 * (this.x * this.z - this.w * this.y), 1 - 2 * (this.y * this.y + this.z * this.z));
					ez = 0;
				}
				else
				{
					ex = (float)Math.Asin(sinx);
					ey = (float)Math.Atan2(2 * (this.x * this.z + this.w * this.y), 1 - 2 * (this.x * this.x + this.y * this.y));
					ez = (float)Math.Atan2(2 * (this.x * this.y + this.w * this.z), 1 - 2 * (this.x * this.x + this.z * this.z));
				}
				return new Vector3(Mathf.Repeat(ex * Mathf.Rad2Deg, 360), Mathf.Repeat(ey * Mathf.Rad2Deg, 360), Mathf.Repeat(ez * Mathf.Rad2Deg, 360));
			}
			set { this = Euler(value); }
		}

		/// <summary>The rotation of Euler angles in degrees (z, then x, then y).</summary>
		public static Quaternion Euler(float x, float y, float z)
		{
			return AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
		}

		/// <summary>The rotation of Euler angles in degrees.</summary>
		public static Quaternion Euler(Vector3 euler)
		{
			return Euler(euler.x, euler.y, euler.z);
		}

		/// <summary>A rotation of angle degrees around axis.</summary>
		public static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			Vector3 n = axis.normalized;
			double half = angle * Mathf.Deg2Rad / 2;
			float s = (float)Math.Sin(half);
			return new Quaternion(n.x * s, n.y * s, n.z * s, (float)Math.Cos(half));
		}

		/// <summary>The rotation that looks along forward with the given up.</summary>
		public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
		{
			Vector3 f = forward.normalized;
			if(f == Vector3.zero)
			{
				return identity;
			}
			Vector3 r = Vector3.Cross(upwards, f).normalized;
			if(r == Vector3.zero)
			{
				r = Vector3.Cross(Vector3.right == f ? Vector3.forward : Vector3.right, f).normalized;
			}
			Vector3 u = Vector3.Cross(f, r);
			float trace = r.x + u.y + f.z;
			Quaternion q;
			if(trace > 0)
			{
				float s = (float)Math.Sqrt(trace + 1) * 2;
				q = new Quaternion((u.z - f.y) / s, (f.x - r.z) / s, (r.y - u.x) / s, s / 4);
			}
			else if(r.x > u.y && r.x > f.z)
			{
				float s = (float)Math.Sqrt(1 + r.x - u.y - f.z) * 2;
				q = new Quaternion(s / 4, (u.x + r.y) / s, (f.x + r.z) / s, (u.z - f.y) / s);
			}
			else if(u.y > f.z)
			{
				float s = (float)Math.Sqrt(1 + u.y - r.x - f.z) * 2;
				q = new Quaternion((u.x + r.y) / s, s / 4, (f.y + u.z) / s, (f.x - r.z) / s);
			}
			else
			{
				float s = (float)Math.Sqrt(1 + f.z - r.x - u.y) * 2;
				q = new Quaternion((f.x + r.z) / s, (f.y + u.z) / s, s / 4, (r.y - u.x) / s);
			}
			return q.Normalized();
		}

		/// <summary>The rotation that looks along forward with up (0, 1, 0).</summary>
		public static Quaternion LookRotation(Vector3 forward)
		{
			return LookRotation(forward, Vector3.up);
		}

		/// <summary>The opposite rotation.</summary>
		public static Quaternion Inverse(Quaternion q)
		{
			return new Quaternion(-q.x, -q.y, -q.z, q.w);
		}

		/// <summary>The dot product.</summary>
		public static float Dot(Quaternion a, Quaternion b)
		{
			return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
		}

		/// <summary>Linear interpolation, normalized, t clamped to 0..1.</summary>
		public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
		{
			t = Mathf.Clamp01(t);
			float s = Dot(a, b) < 0 ? -1 : 1;
			return new Quaternion(a.x + (s * b.x - a.x) * t, a.y + (s * b.y - a.y) * t, a.z + (s * b.z - a.z) * t, a.w + (s * b.w - a.w) * t).Normalized();
		}

		private Quaternion Normalized()
		{
			float m = (float)Math.Sqrt(Dot(this, this));
			return m < 1E-10f ? identity : new Quaternion(this.x / m, this.y / m, this.z / m, this.w / m);
		}

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Vector3 u = new Vector3(q.x, q.y, q.z);
			Vector3 t = 2 * Vector3.Cross(u, v);
			return v + q.w * t + Vector3.Cross(u, t);
		}

		/// <summary>Same components.</summary>
		public bool Equals(Quaternion other) { return this.x == other.x && this.y == other.y && this.z == other.z && this.w == other.w; }

		/// <summary>Same components.</summary>
		public override bool Equals(object other) { return other is Quaternion q && this.Equals(q); }

		/// <summary>Hash of the components.</summary>
		public override int GetHashCode() { return HashCode.Combine(this.x, this.y, this.z, this.w); }

		/// <summary>The rotation as text.</summary>
		public override string ToString()
		{
			return "(" + this.x.ToString("F1") + ", " + this.y.ToString("F1") + ", " + this.z.ToString("F1") + ", " + this.w.ToString("F1") + ")";
		}
	}

	/// <summary>A 4x4 matrix, column major.</summary>
	public struct Matrix4x4
	{
		/// <summary>The elements, named row then column.</summary>
		public float m00, m10, m20, m30, m01, m11, m21, m31, m02, m12, m22, m32, m03, m13, m23, m33;

		/// <summary>The element at row, column.</summary>
		public float this[int row, int column]
		{
			get
			{
				switch(column * 4 + row)
				{
					case 0: return this.m00; case 1: return this.m10; case 2: return this.m20; case 3: return this.m30;
					case 4: return this.m01; case 5: return this.m11; case 6: return this.m21; case 7: return this.m31;
					case 8: return this.m02; case 9: return this.m12; case 10: return this.m22; case 11: return this.m32;
					case 12: return this.m03; case 13: return this.m13; case 14: return this.m23; default: return this.m33;
				}
			}
			set
			{
				switch(column * 4 + row)
				{
					case 0: this.m00 = value; break; case 1: this.m10 = value; break; case 2: this.m20 = value; break; case 3: this.m30 = value; break;
					case 4: this.m01 = value; break; case 5: this.m11 = value; break; case 6: this.m21 = value; break; case 7: this.m31 = value; break;
					case 8: this.m02 = value; break; case 9: this.m12 = value; break; case 10: this.m22 = value; break; case 11: this.m32 = value; break;
					case 12: this.m03 = value; break; case 13: this.m13 = value; break; case 14: this.m23 = value; break; default: this.m33 = value; break;
				}
			}
		}

		/// <summary>The identity matrix.</summary>
		public static Matrix4x4 identity
		{
			get
			{
				Matrix4x4 r = new Matrix4x4();
				r[0, 0] = 1;
				r[1, 1] = 1;
				r[2, 2] = 1;
				r[3, 3] = 1;
				return r;
			}
		}

		/// <summary>A matrix that translates, rotates and scales.</summary>
		public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s)
		{
			Matrix4x4 r = identity;
			Vector3 cx = q * new Vector3(s.x, 0, 0);
			Vector3 cy = q * new Vector3(0, s.y, 0);
			Vector3 cz = q * new Vector3(0, 0, s.z);
			r[0, 0] = cx.x; r[1, 0] = cx.y; r[2, 0] = cx.z;
			r[0, 1] = cy.x; r[1, 1] = cy.y; r[2, 1] = cy.z;
			r[0, 2] = cz.x; r[1, 2] = cz.y; r[2, 2] = cz.z;
			r[0, 3] = pos.x; r[1, 3] = pos.y; r[2, 3] = pos.z;
			return r;
		}

		/// <summary>Transforms a point by the affine part.</summary>
		public Vector3 MultiplyPoint3x4(Vector3 p)
		{
			return new Vector3(
				this[0, 0] * p.x + this[0, 1] * p.y + this[0, 2] * p.z + this[0, 3],
				this[1, 0] * p.x + this[1, 1] * p.y + this[1, 2] * p.z + this[1, 3],
				this[2, 0] * p.x + this[2, 1] * p.y + this[2, 2] * p.z + this[2, 3]);
		}

		/// <summary>The inverse matrix (zero if singular).</summary>
		public Matrix4x4 inverse
		{
			get
			{
				float[] a = new float[32];
				for(int r = 0; r < 4; r++)
				{
					for(int c = 0; c < 4; c++)
					{
						a[r * 8 + c] = this[r, c];
					}
					a[r * 8 + 4 + r] = 1;
				}
				for(int c = 0; c < 4; c++)
				{
					int p = c;
					for(int r = c + 1; r < 4; r++)
					{
						if(Math.Abs(a[r * 8 + c]) > Math.Abs(a[p * 8 + c])) p = r;
					}
					if(Math.Abs(a[p * 8 + c]) < 1E-12f)
					{
						return new Matrix4x4();
					}
					for(int k = 0; k < 8; k++)
					{
						float t = a[c * 8 + k];
						a[c * 8 + k] = a[p * 8 + k];
						a[p * 8 + k] = t;
					}
					float d = a[c * 8 + c];
					for(int k = 0; k < 8; k++) a[c * 8 + k] /= d;
					for(int r = 0; r < 4; r++)
					{
						if(r != c)
						{
							float f = a[r * 8 + c];
							for(int k = 0; k < 8; k++) a[r * 8 + k] -= f * a[c * 8 + k];
						}
					}
				}
				Matrix4x4 inv = new Matrix4x4();
				for(int r = 0; r < 4; r++)
				{
					for(int c = 0; c < 4; c++)
					{
						inv[r, c] = a[r * 8 + 4 + c];
					}
				}
				return inv;
			}
		}
	}

	/// <summary>A ray: origin and direction.</summary>
	public struct Ray
	{
		private Vector3 dir;

		/// <summary>Creates a ray; the direction is normalized.</summary>
		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.dir = direction.normalized;
		}

		/// <summary>The start.</summary>
		public Vector3 origin { get; set; }

		/// <summary>The direction (length 1).</summary>
		public Vector3 direction
		{
			get { return this.dir; }
			set { this.dir = value.normalized; }
		}

		/// <summary>The point at distance along the ray.</summary>
		public Vector3 GetPoint(float distance)
		{
			return this.origin + this.dir * distance;
		}
	}
}
