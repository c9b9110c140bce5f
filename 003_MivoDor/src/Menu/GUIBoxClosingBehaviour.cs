namespace MivoDor.Menu
{
	/// <summary>
	/// What closing a GUI box of a menu part does.
	/// </summary>
	public enum GUIBoxClosingBehaviour { Default, None, Cancel, Exit, Root }
}
