namespace MivoDor
{
	/// <summary>
	/// The folder a path is relative to.
	/// </summary>
	public enum ApplicationPathType { None, DataPath, PersistentDataPath, StreamingAssetsPath, TemporaryCachePath }
}
