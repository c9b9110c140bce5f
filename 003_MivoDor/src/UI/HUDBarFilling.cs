namespace MivoDor.UI
{
	/// <summary>
	/// The direction a HUD bar fills.
	/// </summary>
	public enum HUDBarFilling { LeftToRight, RightToLeft, TopToBottom, BottomToTop }
}
