namespace MivoDor.UI
{
	/// <summary>
	/// What clicking a quest HUD element does.
	/// </summary>
	public enum HUDQuestClickType { None, ToggleTasks }
}
