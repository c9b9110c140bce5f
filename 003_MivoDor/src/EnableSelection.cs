namespace MivoDor
{
	/// <summary>
	/// Whether something is enabled, disabled or toggled.
	/// </summary>
	public enum EnableSelection { Enable, Disable, Toggle }
}
