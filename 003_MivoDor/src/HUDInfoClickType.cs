namespace MivoDor
{
	/// <summary>
	/// What clicking an information HUD does.
	/// </summary>
	public enum HUDInfoClickType { None, MenuScreen, GameEvent, GlobalEvent, ToggleHUD }
}
