namespace MivoDor
{
	/// <summary>
	/// Checks a click on a shortcut HUD wrapper; returns true if the click was used.
	/// </summary>
	public delegate bool CheckShortcutClick(ShortcutHUDWrapper wrapper, GUIBox origin);
}
