namespace MivoDor
{
	/// <summary>
	/// How the level of a new combatant is set.
	/// </summary>
	public enum CombatantLevelInitType { Default, Player, Random, Variable, Formula }
}
