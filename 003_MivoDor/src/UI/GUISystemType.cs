namespace MivoDor.UI
{
	/// <summary>
	/// The GUI system used to display GUI boxes.
	/// </summary>
	public enum GUISystemType { ORKGUI, NewUI }
}
