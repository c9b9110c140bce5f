namespace MivoDor.UI
{
	/// <summary>
	/// How HUD elements are placed.
	/// </summary>
	public enum HUDLayoutType { Offset, RelativeOffset, Layout, GUILayout }
}
