namespace MivoDor.UI
{
	/// <summary>
	/// Which status values a HUD status element shows.
	/// </summary>
	public enum HUDStatusOrigin { Current, Preview, PreviewHide, PreviewHideChange, PreviewHideNoChange }
}
