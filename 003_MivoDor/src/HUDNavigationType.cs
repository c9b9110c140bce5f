namespace MivoDor
{
	/// <summary>
	/// The direction a navigation HUD element is placed at.
	/// </summary>
	public enum HUDNavigationType { North, East, South, West }
}
