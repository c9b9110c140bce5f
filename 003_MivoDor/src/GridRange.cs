namespace MivoDor
{
	/// <summary>
	/// A range in grid cells around an origin cell.
	/// </summary>
	public class GridRange : BaseData
	{
		/// <summary>
		/// The minimum distance in cells.
		/// </summary>
		[ORKEditorHelp("Minimum Range", "The minimum distance in cells.", "")]
		public int minRange = 0;

		/// <summary>
		/// The maximum distance in cells.
		/// </summary>
		[ORKEditorHelp("Maximum Range", "The maximum distance in cells.", "")]
		public int maxRange = 1;

		/// <summary>
		/// Diagonal neighbours count as distance 2 (square grids).
		/// </summary>
		[ORKEditorHelp("Block Diagonal Distance 1", "Diagonal neighbour cells count as distance 2 on square grids.", "")]
		public bool blockDiagonalDistance1 = false;

		/// <summary>
		/// Creates a range.
		/// </summary>
		public GridRange()
		{
		}

		/// <summary>
		/// Checks if a coordinate is in range of an origin.
		/// </summary>
		/// <returns><c>true</c> if in range.</returns>
		/// <param name="origin">The origin.</param>
		/// <param name="coord">The coordinate.</param>
		public bool InRange(CubeCoord origin, CubeCoord coord)
		{
			int distance = origin.Distance(coord, this.blockDiagonalDistance1);
			return distance >= this.minRange && distance <= this.maxRange;
		}
	}
}
