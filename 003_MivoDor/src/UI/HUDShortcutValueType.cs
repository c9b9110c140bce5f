namespace MivoDor.UI
{
	/// <summary>
	/// What a shortcut HUD element shows.
	/// </summary>
	public enum HUDShortcutValueType { Information, LevelPoints, Durability }
}
