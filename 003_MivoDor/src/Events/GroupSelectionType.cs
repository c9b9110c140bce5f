namespace MivoDor.Events
{
	/// <summary>
	/// Which group an event uses: the active player group, a player group by ID or a combatant's group.
	/// </summary>
	public enum GroupSelectionType { ActivePlayerGroup, PlayerGroupID, Combatant }
}
