namespace MivoDor
{
	/// <summary>
	/// Whether a HUD shows a group or an individual combatant.
	/// </summary>
	public enum CombatantScope { Group, Individual }
}
