namespace MivoDor
{
	/// <summary>
	/// The text codes a text area offers (0 = default, 1 = actor).
	/// </summary>
	public enum ORKTextAreaType { Text, Actor }
}
