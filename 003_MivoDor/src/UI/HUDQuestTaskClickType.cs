namespace MivoDor.UI
{
	/// <summary>
	/// What clicking a quest task HUD element does.
	/// </summary>
	public enum HUDQuestTaskClickType { None, ToggleMarkers }
}
