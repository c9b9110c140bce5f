namespace MivoDor
{
	/// <summary>
	/// How an item collector is collected: a normal item, an item box or an invisible collector.
	/// </summary>
	public enum CollectionType { Normal, Box, Invisible }
}
