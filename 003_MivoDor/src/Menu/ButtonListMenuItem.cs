using UnityEngine;

namespace MivoDor.Menu
{
	/// <summary>
	/// A button of a button list menu part.
	/// </summary>
	public class ButtonListMenuItem : BaseData
	{
		[ORKEditorHelp("Type", "Select what the button does.", "")]
		public ButtonListMenuItemType type = ButtonListMenuItemType.MenuScreen;

		[ORKEditorHelp("Menu Screen", "Select the menu screen that will be called.\n" +
			"A combatant selected for the button becomes the user of the menu screen.", "")]
		[ORKEditorInfo(ORKDataType.MenuScreens)]
		[ORKEditorLayout("type", ButtonListMenuItemType.MenuScreen, endCheckGroup = true)]
		public int screenID = 0;

		[ORKEditorInfo(separator = true, labelText = "Button Content")]
		public ContentButton button = new ContentButton();

		/// <summary>
		/// Initializes a new instance of the <see cref="ButtonListMenuItem"/> class.
		/// </summary>
		public ButtonListMenuItem()
		{
		}
	}
}
