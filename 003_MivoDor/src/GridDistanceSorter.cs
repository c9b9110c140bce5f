using System.Collections.Generic;
using MivoDor.Behaviours;

namespace MivoDor
{
	/// <summary>
	/// Sorts grid cells by their distance to an origin cell.
	/// </summary>
	public class GridDistanceSorter : IComparer<BattleGridCellComponent>
	{
		private BattleGridCellComponent origin;

		private bool invert = false;

		/// <summary>
		/// Creates the sorter.
		/// </summary>
		/// <param name="origin">The origin cell.</param>
		/// <param name="invert">The farthest cells come first.</param>
		public GridDistanceSorter(BattleGridCellComponent origin, bool invert)
		{
			this.origin = origin;
			this.invert = invert;
		}

		/// <summary>
		/// Compares the distances of two cells.
		/// </summary>
		/// <returns>The comparison.</returns>
		public int Compare(BattleGridCellComponent x, BattleGridCellComponent y)
		{
			if(this.origin == null || x == null || y == null)
			{
				return 0;
			}
			int result = this.origin.CubeCoord.Distance(x.CubeCoord, false).CompareTo(
				this.origin.CubeCoord.Distance(y.CubeCoord, false));
			return this.invert ? -result : result;
		}
	}
}
