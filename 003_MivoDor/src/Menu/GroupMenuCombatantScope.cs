namespace MivoDor.Menu
{
	/// <summary>
	/// Which group member a group combatant part shows.
	/// </summary>
	public enum GroupMenuCombatantScope { Battle, NonBattle, Both }
}
