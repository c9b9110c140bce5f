namespace MivoDor
{
	/// <summary>
	/// The kind of text a text area holds.
	/// </summary>
	public enum ORKTextAreaType { Text, Number }
}
