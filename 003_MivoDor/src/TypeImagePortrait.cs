namespace MivoDor
{
	/// <summary>
	/// An image portrait of a portrait type.
	/// </summary>
	public class TypeImagePortrait : ImagePortrait
	{
	}
}
