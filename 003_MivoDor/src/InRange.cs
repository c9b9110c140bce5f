namespace MivoDor
{
	using System;
	using MivoDor.Behaviours;

	/// <summary>
	/// Delegate for <see cref="Combatant"/> in range stuff.
	/// </summary>
	public delegate bool InRangeCombatant(Combatant user, Combatant target);

	/// <summary>
	/// Delegate for <see cref="BattleGridCellComponent"/> in range stuff.
	/// </summary>
	public delegate bool InRangeGridCell(Combatant user,
		BattleGridCellComponent target);

}
