using MivoDor.Behaviours;

namespace MivoDor
{
	/// <summary>
	/// Checks a battle grid cell from a combatant's origin cell.
	/// </summary>
	/// <returns><c>true</c> if the cell is valid.</returns>
	/// <param name="combatant">The combatant.</param>
	/// <param name="origin">The cell the combatant stands on.</param>
	/// <param name="cell">The checked cell.</param>
	public delegate bool GridCellOriginCheck(Combatant combatant, BattleGridCellComponent origin, BattleGridCellComponent cell);
}
