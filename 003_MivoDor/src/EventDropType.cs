namespace MivoDor
{
	/// <summary>
	/// What can be dropped on an interaction to start its event: an item or an ability.
	/// </summary>
	public enum EventDropType { Item, Ability }
}
