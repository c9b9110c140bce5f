using MivoDor.Behaviours;

namespace MivoDor
{
	/// <summary>
	/// Checks a battle grid cell.
	/// </summary>
	/// <returns><c>true</c> if the cell is valid.</returns>
	/// <param name="cell">The cell.</param>
	public delegate bool GridCellCheck(BattleGridCellComponent cell);
}
