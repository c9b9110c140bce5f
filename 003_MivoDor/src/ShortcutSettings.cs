namespace MivoDor
{
	/// <summary>
	/// Shortcut settings.
	/// </summary>
	public class ShortcutSettings : BaseSettings
	{
		[ORKEditorHelp("Show Unavailable Shortcuts", "Shortcuts that can't be used are displayed in their slots.", "")]
		public bool showUnavailableShortcuts = true;

		[ORKEditorHelp("Keep Unavailable Shortcuts", "Shortcuts that are no longer available stay in their slots.", "")]
		public bool keepUnavailableShortcuts = false;

		[ORKEditorHelp("Deactivate On 2nd Call", "Calling an active shortcut a second time deactivates it.", "")]
		public bool deactivateOn2ndCall = false;

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.ShortcutSettings"/> class.
		/// </summary>
		/// <param name="project">Project.</param>
		public ShortcutSettings(ORKProjectAsset project)
		{
			this.LoadProject(project);
		}

		/// <summary>
		/// Gets the filename.
		/// </summary>
		public override string FILENAME
		{
			get
			{
				return "shortcutSettings";
			}
		}
	}
}
