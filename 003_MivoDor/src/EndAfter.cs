namespace MivoDor
{
	/// <summary>
	/// When a reuse block ends: never, after a time or after turns.
	/// </summary>
	public enum EndAfter { None, Time, Turn }
}
