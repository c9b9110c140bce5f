namespace MivoDor
{
	/// <summary>
	/// A cell of a grid shape mask.
	/// </summary>
	public class GridShapeCell : BaseData
	{
		/// <summary>
		/// The coordinate relative to the origin.
		/// </summary>
		public CubeCoord coord;

		/// <summary>
		/// The cell is part of the mask.
		/// </summary>
		public bool selected = false;

		/// <summary>
		/// Creates a cell.
		/// </summary>
		public GridShapeCell()
		{
		}

		/// <summary>
		/// Creates a cell at a coordinate.
		/// </summary>
		/// <param name="coord">The coordinate.</param>
		public GridShapeCell(CubeCoord coord)
		{
			this.coord = coord;
		}
	}
}
