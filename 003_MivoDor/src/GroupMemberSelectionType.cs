namespace MivoDor
{
	/// <summary>
	/// How a group member is selected.
	/// </summary>
	public enum GroupMemberSelectionType { Leader, Index, Combatant, Offset }
}
