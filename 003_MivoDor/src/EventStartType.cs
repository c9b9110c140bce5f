namespace MivoDor
{
	/// <summary>
	/// How an interaction starts its event:
	/// by interacting (action key near the object), automatically, timed, by key, click, entering or leaving
	/// a trigger, instantly, by dropping an item or ability on the object, or by an action of the player.
	/// </summary>
	public enum EventStartType { None, Interact, Auto, Timed, ActionKey, OnClick, OnEnter, OnExit, Instant, DropItemAbility,
		ActionOrAttack, ActionOrAbility, ActionOrSkill, ActionOrSpellItem, DifferentAction }
}
