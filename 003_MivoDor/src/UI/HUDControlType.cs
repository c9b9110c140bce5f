namespace MivoDor.UI
{
	/// <summary>
	/// The type of a control HUD element.
	/// </summary>
	public enum HUDControlType { Button, Axis, Joystick }
}
