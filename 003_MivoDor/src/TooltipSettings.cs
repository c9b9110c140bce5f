namespace MivoDor
{
	/// <summary>
	/// The settings of tooltips in GUI boxes.
	/// </summary>
	public class TooltipSettings : BaseData
	{
		[ORKEditorHelp("Selection Tooltip", "The selected choice of the focused box shows its tooltip.", "")]
		public bool selectionTooltip = false;

		[ORKEditorHelp("Blocked Focus Lock", "While the focus is blocked, only the focused box shows tooltips.", "")]
		public bool blockedFocusLock = true;

		[ORKEditorHelp("Preview Tooltip", "The tooltip of a selected choice shows its status preview.", "")]
		public bool previewTooltip = false;

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.TooltipSettings"/> class.
		/// </summary>
		public TooltipSettings()
		{
		}
	}
}
