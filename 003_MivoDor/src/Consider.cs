namespace MivoDor
{
	/// <summary>
	/// Whether a check must be true, must be false, or isn't made.
	/// </summary>
	public enum Consider { Yes, No, Ignore }
}
