namespace MivoDor
{
	/// <summary>
	/// Which changes are blocked: none, all, only increases (positive) or only decreases (negative).
	/// </summary>
	public enum ChangeBlock { None, All, Positive, Negative }
}
