namespace MivoDor
{
	/// <summary>
	/// The outcome of an action for one combatant.
	/// </summary>
	public enum CombatantBattleActionResult { None, Determine, Hit, Critical, Miss, Block }
}
