using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// The coordinate of a battle grid cell: column and row on square grids (z is 0), cube
	/// coordinates (x + y + z = 0) on hexagonal grids.
	/// </summary>
	public struct CubeCoord
	{
		/// <summary>
		/// The x coordinate.
		/// </summary>
		public int x;

		/// <summary>
		/// The y coordinate.
		/// </summary>
		public int y;

		/// <summary>
		/// The z coordinate.
		/// </summary>
		public int z;

		/// <summary>
		/// Creates a coordinate.
		/// </summary>
		/// <param name="x">The x coordinate.</param>
		/// <param name="y">The y coordinate.</param>
		/// <param name="z">The z coordinate.</param>
		public CubeCoord(int x, int y, int z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		/// <summary>
		/// Gets the distance in cells to another coordinate.
		/// </summary>
		/// <returns>The distance.</returns>
		/// <param name="other">The other coordinate.</param>
		/// <param name="blockDiagonalDistance1">On square grids a diagonal neighbour counts as distance 2.</param>
		public int Distance(CubeCoord other, bool blockDiagonalDistance1)
		{
			int dx = Mathf.Abs(this.x - other.x);
			int dy = Mathf.Abs(this.y - other.y);
			int dz = Mathf.Abs(this.z - other.z);
			if(ORK.BattleSystem.gridSettings.IsSquare)
			{
				if(blockDiagonalDistance1 && dx == 1 && dy == 1)
				{
					return 2;
				}
				return Mathf.Max(dx, dy);
			}
			return (dx + dy + dz) / 2;
		}

		/// <summary>
		/// Checks if two coordinates of a square grid are diagonal neighbours.
		/// </summary>
		/// <returns><c>true</c> if diagonal neighbours.</returns>
		/// <param name="a">The first coordinate.</param>
		/// <param name="b">The second coordinate.</param>
		public static bool IsSquareDiagonal(CubeCoord a, CubeCoord b)
		{
			return Mathf.Abs(a.x - b.x) == 1 && Mathf.Abs(a.y - b.y) == 1;
		}

		/// <summary>
		/// Creates a coordinate from a vector (rounded).
		/// </summary>
		/// <returns>The coordinate.</returns>
		/// <param name="vector">The vector.</param>
		public static CubeCoord FromVector3(Vector3 vector)
		{
			return new CubeCoord(Mathf.RoundToInt(vector.x), Mathf.RoundToInt(vector.y), Mathf.RoundToInt(vector.z));
		}

		/// <summary>
		/// Gets the coordinate as a vector.
		/// </summary>
		/// <returns>The vector.</returns>
		public Vector3 ToVector3()
		{
			return new Vector3(this.x, this.y, this.z);
		}

		/// <summary>
		/// Gets the coordinate rotated around the origin by grid directions (90 degrees on square
		/// grids, 60 degrees on hexagonal grids per turn).
		/// </summary>
		/// <returns>The rotated coordinate.</returns>
		/// <param name="turns">The number of turns, negative turns rotate back.</param>
		public CubeCoord Rotate(int turns)
		{
			CubeCoord coord = this;
			bool square = coord.z == 0 && ORK.BattleSystem.gridSettings.IsSquare;
			int count = square ? 4 : 6;
			turns = ((turns % count) + count) % count;
			for(int i = 0; i < turns; i++)
			{
				coord = square ?
					new CubeCoord(-coord.y, coord.x, 0) :
					new CubeCoord(-coord.z, -coord.x, -coord.y);
			}
			return coord;
		}

		/// <summary>
		/// Adds two coordinates.
		/// </summary>
		public static CubeCoord operator +(CubeCoord a, CubeCoord b)
		{
			return new CubeCoord(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		/// <summary>
		/// Checks if two coordinates are equal.
		/// </summary>
		public static bool operator ==(CubeCoord a, CubeCoord b)
		{
			return a.x == b.x && a.y == b.y && a.z == b.z;
		}

		/// <summary>
		/// Checks if two coordinates differ.
		/// </summary>
		public static bool operator !=(CubeCoord a, CubeCoord b)
		{
			return !(a == b);
		}

		/// <summary>
		/// Checks if an object is an equal coordinate.
		/// </summary>
		public override bool Equals(object obj)
		{
			return obj is CubeCoord && this == (CubeCoord)obj;
		}

		/// <summary>
		/// Gets the hash code.
		/// </summary>
		public override int GetHashCode()
		{
			return (this.x * 73856093) ^ (this.y * 19349663) ^ (this.z * 83492791);
		}

		/// <summary>
		/// Gets the coordinate as text.
		/// </summary>
		public override string ToString()
		{
			return this.x + ", " + this.y + ", " + this.z;
		}
	}
}
