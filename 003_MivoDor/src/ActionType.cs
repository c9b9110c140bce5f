namespace MivoDor
{
	/// <summary>
	/// The kind of a battle action.
	/// </summary>
	public enum ActionType { None, Ability, Item, Defend, Escape, Death, ChangeMember, Join, GridMove }
}
