namespace MivoDor
{
	/// <summary>
	/// How values are interpolated over time.
	/// </summary>
	public enum EaseType { Linear }
}
