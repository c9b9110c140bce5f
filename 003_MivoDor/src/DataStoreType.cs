namespace MivoDor
{
	/// <summary>
	/// Whether data is saved, loaded or cleared.
	/// </summary>
	public enum DataStoreType { Save, Load, Clear }
}
