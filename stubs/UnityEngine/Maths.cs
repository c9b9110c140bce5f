// Stand-in for the engine: maths, rectangles, colours and bounds.
using System;

namespace UnityEngine
{
	/// <summary>Float maths.</summary>
	public static class Mathf
	{
		/// <summary>Pi.</summary>
		public const float PI = (float)Math.PI;

		/// <summary>Positive infinity.</summary>
		public const float Infinity = float.PositiveInfinity;

		/// <summary>Degrees to radians.</summary>
		public const float Deg2Rad = PI / 180f;

		/// <summary>Radians to degrees.</summary>
		public const float Rad2Deg = 180f / PI;

		/// <summary>The smaller value.</summary>
		public static float Min(float a, float b) { return a < b ? a : b; }

		/// <summary>The smaller value.</summary>
		public static int Min(int a, int b) { return a < b ? a : b; }

		/// <summary>The larger value.</summary>
		public static float Max(float a, float b) { return a > b ? a : b; }

		/// <summary>The larger value.</summary>
		public static int Max(int a, int b) { return a > b ? a : b; }

		/// <summary>The absolute value.</summary>
		public static float Abs(float f) { return Math.Abs(f); }

		/// <summary>The absolute value.</summary>
		public static int Abs(int i) { return Math.Abs(i); }

		/// <summary>Rounds to the nearest whole number (halves to even).</summary>
		public static float Round(float f) { return (float)Math.Round(f); }

		/// <summary>Rounds down.</summary>
		public static float Floor(float f) { return (float)Math.Floor(f); }

		/// <summary>Rounds up.</summary>
		public static float Ceil(float f) { return (float)Math.Ceiling(f); }

		/// <summary>Rounds to the nearest int.</summary>
		public static int RoundToInt(float f) { return (int)Math.Round(f); }

		/// <summary>Rounds up to int.</summary>
		public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }

		/// <summary>f to the power p.</summary>
		public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }

		/// <summary>The logarithm in a base.</summary>
		public static float Log(float f, float p) { return (float)Math.Log(f, p); }

		/// <summary>The sine.</summary>
		public static float Sin(float f) { return (float)Math.Sin(f); }

		/// <summary>The cosine.</summary>
		public static float Cos(float f) { return (float)Math.Cos(f); }

		/// <summary>The angle of y/x in radians.</summary>
		public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }

		/// <summary>Clamps between min and max.</summary>
		public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }

		/// <summary>Clamps between min and max.</summary>
		public static int Clamp(int value, int min, int max) { return value < min ? min : value > max ? max : value; }

		/// <summary>Clamps between 0 and 1.</summary>
		public static float Clamp01(float value) { return Clamp(value, 0, 1); }

		/// <summary>Linear interpolation, t clamped to 0..1.</summary>
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }

		/// <summary>t looped into 0..length.</summary>
		public static float Repeat(float t, float length) { return Clamp(t - Floor(t / length) * length, 0, length); }

		/// <summary>The shortest difference between two angles in degrees (-180..180).</summary>
		public static float DeltaAngle(float current, float target)
		{
			float delta = Repeat(target - current, 360);
			return delta > 180 ? delta - 360 : delta;
		}

		/// <summary>True if a and b are nearly equal.</summary>
		public static bool Approximately(float a, float b)
		{
			return Math.Abs(b - a) < Math.Max(1E-06f * Math.Max(Math.Abs(a), Math.Abs(b)), 1.1E-44f * 8);
		}
	}

	/// <summary>Random numbers.</summary>
	public static class Random
	{
		private static System.Random random = new System.Random();

		/// <summary>A float from min to max (both included).</summary>
		public static float Range(float min, float max)
		{
			return min + (float)random.NextDouble() * (max - min);
		}

		/// <summary>An int from min (included) to max (excluded).</summary>
		public static int Range(int min, int max)
		{
			return max <= min ? min : random.Next(min, max);
		}
	}

	/// <summary>A rectangle: position and size.</summary>
	public struct Rect : IEquatable<Rect>
	{
		private float xPos, yPos, w, h;

		/// <summary>Creates a rectangle.</summary>
		public Rect(float x, float y, float width, float height)
		{
			this.xPos = x;
			this.yPos = y;
			this.w = width;
			this.h = height;
		}

		/// <summary>Creates a rectangle.</summary>
		public Rect(Vector2 position, Vector2 size) : this(position.x, position.y, size.x, size.y)
		{
		}

		/// <summary>Copies a rectangle.</summary>
		public Rect(Rect source) : this(source.x, source.y, source.width, source.height)
		{
		}

		/// <summary>The left.</summary>
		public float x { get { return this.xPos; } set { this.xPos = value; } }

		/// <summary>The top.</summary>
		public float y { get { return this.yPos; } set { this.yPos = value; } }

		/// <summary>The width.</summary>
		public float width { get { return this.w; } set { this.w = value; } }

		/// <summary>The height.</summary>
		public float height { get { return this.h; } set { this.h = value; } }

		/// <summary>The left; setting it keeps the right edge.</summary>
		public float xMin { get { return this.xPos; } set { float r = this.xMax; this.xPos = value; this.w = r - value; } }

		/// <summary>The top; setting it keeps the bottom edge.</summary>
		public float yMin { get { return this.yPos; } set { float b = this.yMax; this.yPos = value; this.h = b - value; } }

		/// <summary>The right.</summary>
		public float xMax { get { return this.xPos + this.w; } set { this.w = value - this.xPos; } }

		/// <summary>The bottom.</summary>
		public float yMax { get { return this.yPos + this.h; } set { this.h = value - this.yPos; } }

		/// <summary>The position.</summary>
		public Vector2 position { get { return new Vector2(this.xPos, this.yPos); } set { this.xPos = value.x; this.yPos = value.y; } }

		/// <summary>The size.</summary>
		public Vector2 size { get { return new Vector2(this.w, this.h); } set { this.w = value.x; this.h = value.y; } }

		/// <summary>True if the point lies inside (right and bottom edges excluded).</summary>
		public bool Contains(Vector2 point)
		{
			return point.x >= this.xMin && point.x < this.xMax && point.y >= this.yMin && point.y < this.yMax;
		}

		/// <summary>True if the point lies inside (right and bottom edges excluded).</summary>
		public bool Contains(Vector3 point)
		{
			return this.Contains(new Vector2(point.x, point.y));
		}

		public static bool operator ==(Rect a, Rect b) { return a.Equals(b); }
		public static bool operator !=(Rect a, Rect b) { return !a.Equals(b); }

		/// <summary>Same position and size.</summary>
		public bool Equals(Rect other) { return this.xPos == other.xPos && this.yPos == other.yPos && this.w == other.w && this.h == other.h; }

		/// <summary>Same position and size.</summary>
		public override bool Equals(object other) { return other is Rect r && this.Equals(r); }

		/// <summary>Hash of position and size.</summary>
		public override int GetHashCode() { return HashCode.Combine(this.xPos, this.yPos, this.w, this.h); }

		/// <summary>The rectangle as text.</summary>
		public override string ToString()
		{
			return "(x:" + this.xPos.ToString("F2") + ", y:" + this.yPos.ToString("F2") + ", width:" + this.w.ToString("F2") + ", height:" + this.h.ToString("F2") + ")";
		}
	}

	/// <summary>Offsets of the four sides of a rectangle.</summary>
	[Serializable]
	public class RectOffset
	{
		/// <summary>The left side.</summary>
		public int left;

		/// <summary>The right side.</summary>
		public int right;

		/// <summary>The top side.</summary>
		public int top;

		/// <summary>The bottom side.</summary>
		public int bottom;

		/// <summary>All sides 0.</summary>
		public RectOffset()
		{
		}

		/// <summary>Creates the offsets.</summary>
		public RectOffset(int left, int right, int top, int bottom)
		{
			this.left = left;
			this.right = right;
			this.top = top;
			this.bottom = bottom;
		}

		/// <summary>left + right.</summary>
		public int horizontal { get { return this.left + this.right; } }

		/// <summary>top + bottom.</summary>
		public int vertical { get { return this.top + this.bottom; } }
	}

	/// <summary>A colour, components 0..1.</summary>
	public struct Color : IEquatable<Color>
	{
		/// <summary>Red.</summary>
		public float r;

		/// <summary>Green.</summary>
		public float g;

		/// <summary>Blue.</summary>
		public float b;

		/// <summary>Alpha.</summary>
		public float a;

		/// <summary>Creates a colour.</summary>
		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		/// <summary>(1, 1, 1, 1).</summary>
		public static Color white { get { return new Color(1, 1, 1, 1); } }

		/// <summary>(0, 0, 0, 1).</summary>
		public static Color black { get { return new Color(0, 0, 0, 1); } }

		/// <summary>(1, 0, 0, 1).</summary>
		public static Color red { get { return new Color(1, 0, 0, 1); } }

		/// <summary>(0, 1, 0, 1).</summary>
		public static Color green { get { return new Color(0, 1, 0, 1); } }

		/// <summary>Same components.</summary>
		public bool Equals(Color other) { return this.r == other.r && this.g == other.g && this.b == other.b && this.a == other.a; }

		/// <summary>Same components.</summary>
		public override bool Equals(object other) { return other is Color c && this.Equals(c); }

		/// <summary>Hash of the components.</summary>
		public override int GetHashCode() { return HashCode.Combine(this.r, this.g, this.b, this.a); }

		/// <summary>The colour as text.</summary>
		public override string ToString()
		{
			return "RGBA(" + this.r.ToString("F3") + ", " + this.g.ToString("F3") + ", " + this.b.ToString("F3") + ", " + this.a.ToString("F3") + ")";
		}
	}

	/// <summary>An axis aligned box.</summary>
	public struct Bounds
	{
		/// <summary>Creates a box from its centre and size.</summary>
		public Bounds(Vector3 center, Vector3 size)
		{
			this.center = center;
			this.extents = size / 2;
		}

		/// <summary>The centre.</summary>
		public Vector3 center { get; set; }

		/// <summary>Half the size.</summary>
		public Vector3 extents { get; set; }

		/// <summary>The lower corner.</summary>
		public Vector3 min { get { return this.center - this.extents; } }

		/// <summary>The upper corner.</summary>
		public Vector3 max { get { return this.center + this.extents; } }

		/// <summary>True if the point lies inside.</summary>
		public bool Contains(Vector3 point)
		{
			Vector3 a = this.min, b = this.max;
			return point.x >= a.x && point.x <= b.x && point.y >= a.y && point.y <= b.y && point.z >= a.z && point.z <= b.z;
		}

		/// <summary>True if the boxes overlap.</summary>
		public bool Intersects(Bounds other)
		{
			Vector3 a = this.min, b = this.max, c = other.min, d = other.max;
			return a.x <= d.x && b.x >= c.x && a.y <= d.y && b.y >= c.y && a.z <= d.z && b.z >= c.z;
		}

		/// <summary>The closest point of the box to point.</summary>
		public Vector3 ClosestPoint(Vector3 point)
		{
			Vector3 a = this.min, b = this.max;
			return new Vector3(Mathf.Clamp(point.x, a.x, b.x), Mathf.Clamp(point.y, a.y, b.y), Mathf.Clamp(point.z, a.z, b.z));
		}

		/// <summary>Where a ray enters the box; false if it misses.</summary>
		public bool IntersectRay(Ray ray, out float distance)
		{
			distance = 0;
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
			Vector3 a = this.min, b = this.max, o = ray.origin, d = ray.direction;
			for(int i = 0; i < 3; i++)
			{
				float oi = i == 0 ? o.x : i == 1 ? o.y : o.z;
				float di = i == 0 ? d.x : i == 1 ? d.y : d.z;
				float ai = i == 0 ? a.x : i == 1 ? a.y : a.z;
				float bi = i == 0 ? b.x : i == 1 ? b.y : b.z;
				if(Math.Abs(di) < 1E-08f)
				{
					if(oi < ai || oi > bi) return false;
				}
				else
				{
					float t1 = (ai - oi) / di, t2 = (bi - oi) / di;
					tmin = Math.Max(tmin, Math.Min(t1, t2));
					tmax = Math.Min(tmax, Math.Max(t1, t2));
				}
			}
			if(tmax < Math.Max(tmin, 0))
			{
				return false;
			}
			distance = Math.Max(tmin, 0);
			return true;
		}
	}
}
