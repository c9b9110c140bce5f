namespace MivoDor.UI
{
	/// <summary>
	/// The kind of a battle menu entry.
	/// </summary>
	public enum BMItemType { Ability, Item, AIBehaviour, AIRuleset, BattleMenu, ChangeMember, Defend, End, Equipment, Escape, GridExamine, GridMove, GridOrientation, ShortcutSlot, SwitchMenuUser, Back }
}
