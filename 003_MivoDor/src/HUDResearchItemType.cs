namespace MivoDor
{
	/// <summary>
	/// What a research item HUD element shows.
	/// </summary>
	public enum HUDResearchItemType { Information, Progress, ResearchCount }
}
