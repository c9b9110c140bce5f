namespace MivoDor
{
	/// <summary>
	/// How the editor shows help texts.
	/// </summary>
	public enum EditorHelpTypes { Panel, None }
}
