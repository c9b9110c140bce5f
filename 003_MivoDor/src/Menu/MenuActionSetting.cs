namespace MivoDor.Menu
{
	/// <summary>
	/// An action of a menu screen entry (use, give, assign shortcut, ...).
	/// </summary>
	public class MenuActionSetting : BaseData
	{
		/// <summary>
		/// The kind of action.
		/// </summary>
		[ORKEditorHelp("Action Type", "Select the action of the entry.", "")]
		public MenuActionType type = MenuActionType.Use;

		/// <summary>
		/// The assign shortcut menu.
		/// </summary>
		[ORKEditorLayout("type", MenuActionType.AssignShortcut, endCheckGroup = true, autoInit = true)]
		public AssignShortcutMenu shortcutMenu;

		/// <summary>
		/// Creates the settings.
		/// </summary>
		public MenuActionSetting()
		{
		}
	}
}
