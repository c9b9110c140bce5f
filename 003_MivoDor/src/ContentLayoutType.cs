namespace MivoDor
{
	/// <summary>
	/// What a content layout shows.
	/// </summary>
	public enum ContentLayoutType { Text, Icon, Both }
}
