namespace MivoDor.UI
{
	/// <summary>
	/// How a research item HUD element is displayed.
	/// </summary>
	public enum ResearchHUDType { Text, ValueBar }
}
