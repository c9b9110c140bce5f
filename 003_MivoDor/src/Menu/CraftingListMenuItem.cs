/*
 * Holds the editor settings of one crafting list menu button: what it does, an optional input key,
 * its content and skin, and how the listed items are shown; it has no behaviour beyond these
 * default values.
 */
using UnityEngine;
using MivoDor.UI;

namespace MivoDor.Menu
{
	/// <summary>
	/// A button of a crafting list menu part.
	/// </summary>
	public class CraftingListMenuItem : BaseData
	{
		[ORKEditorHelp("Type", "Select the type of this button:\n" +
			"- Items: The crafting list's items.\n" +
			"- Create: Creates an item from the crafting list.\n" +
			"- Clear: Clears the crafting list.\n" +
			"- Back: Returns to the previous menu.\n" +
			"- Cancel: Closes the menu part.", "")]
		public CraftingListMenuItemType type = CraftingListMenuItemType.Items;

		[ORKEditorHelp("Use Key", "Use an input key to use this button.", "")]
		public bool useKey = false;

		/// <summary>
		/// The editor shows this field only while useKey is true, and the check group ends here, so
		/// the fields below show whatever useKey is.
		/// </summary>
		[ORKEditorHelp("Input Key", "Select the input key used to use this button.", "")]
		[ORKEditorInfo(ORKDataType.InputKey)]
		[ORKEditorLayout("useKey", true, endCheckGroup = true)]
		public int keyID = 0;

		[ORKEditorHelp("Own Content", "Use own button content for back and cancel buttons.\n" +
			"If disabled, the default back or cancel button is used.", "")]
		public bool ownContent = false;

		[ORKEditorInfo(separator = true, labelText = "Button Content")]
		public ContentButton button = new ContentButton();

		[ORKEditorInfo(separator = true)]
		public CustomChoiceSkin customSkin = new CustomChoiceSkin();

		/// <summary>
		/// This field and contentLayout below describe the listed items, not the button itself.
		/// </summary>
		[ORKEditorHelp("Show As Button", "The items are displayed as buttons.", "")]
		public bool isButtonList = true;

		[ORKEditorInfo(separator = true, labelText = "Item Content Layout")]
		public ContentLayout contentLayout = new ContentLayout();

		/// <summary>
		/// Initializes a new instance of the <see cref="CraftingListMenuItem"/> class.
		/// </summary>
		public CraftingListMenuItem()
		{
		}
	}
}
