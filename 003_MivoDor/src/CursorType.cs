namespace MivoDor
{
	/// <summary>
	/// The cursor that is shown.
	/// </summary>
	public enum CursorType { Default }
}
