namespace MivoDor
{
	/// <summary>
	/// Returns the name of the entry at the index.
	/// </summary>
	public delegate string GetName(int index);
}
