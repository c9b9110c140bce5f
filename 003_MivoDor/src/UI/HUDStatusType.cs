namespace MivoDor.UI
{
	/// <summary>
	/// What a combatant HUD status element shows.
	/// </summary>
	public enum HUDStatusType { Status, Attribute, Resistance, Effect, Portrait, TimeBar, CastTime, Defend, InventorySpace, Button,
		Console, Equipment, AIBehaviour, AIRuleset, ActionTime, ActionsPerTurn, GridMoveRange, HitChance, CriticalChance, Research }
}
