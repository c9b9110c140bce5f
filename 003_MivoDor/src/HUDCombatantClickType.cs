namespace MivoDor
{
	/// <summary>
	/// What clicking a combatant HUD does.
	/// </summary>
	public enum HUDCombatantClickType { None, SelectTarget, ChangePlayer, ChangeMenuUser, MenuScreen, GameEvent, GlobalEvent, ToggleHUD }
}
