namespace MivoDor
{
	/// <summary>
	/// Marks what can change status values (abilities, items, status effects), kept as the source
	/// of a change.
	/// </summary>
	public interface IStatusValueChangeSource
	{
	}
}
