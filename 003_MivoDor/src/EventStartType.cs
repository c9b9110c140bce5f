namespace MivoDor
{
	/// <summary>
	/// How an interaction starts its event:
	/// by interacting (action key near the object), automatically, timed, by key, click, entering or leaving
	/// a trigger, instantly, by dropping an item or ability on the object, or by interacting or an action of
	/// the player that reaches the object with a damage dealer (attack, ability, skill, spell or item;
	/// a different action: any of them, without interacting).
	/// </summary>
	public enum EventStartType { None, Interact, Auto, Timed, ActionKey, OnClick, OnEnter, OnExit, Instant, DropItemAbility,
		ActionOrAttack, ActionOrAbility, ActionOrSkill, ActionOrSpellItem, DifferentAction }
}
