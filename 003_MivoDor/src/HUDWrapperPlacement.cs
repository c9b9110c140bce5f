namespace MivoDor
{
	/// <summary>
	/// Where a HUD wrapper is placed in a choice.
	/// </summary>
	public enum HUDWrapperPlacement { IgnoreContent, BeforeContent, AfterContent }
}
