namespace MivoDor
{
	/// <summary>
	/// Marks the shortcuts of the runtime (abilities, items, equipment, commands).
	/// </summary>
	public interface CoreIShortcut
	{
	}
}
