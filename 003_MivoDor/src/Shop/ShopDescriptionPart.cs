using System;
using System.Collections.Generic;
using MivoDor.UI;

namespace MivoDor.Shop
{
	/// <summary>
	/// ShopDescriptionPart.
	/// </summary>
	[ORKEditorInfo(texturePath="InventoryIcon", isDataOnly=true)]
	public class ShopDescriptionPart : BaseData
	{
		/// <summary>
		/// The title.
		/// </summary>
		[ORKEditorHelp("Title", "The title of the description box.", "")]
		[ORKEditorInfo(expandWidth=true,
			label=new string[] { "%n = name of the selected choice (e.g. name of an item)" })]
		[ORKEditorArray(type:ORKDataType.Text)]
		[ORKEditorLayout("useTitle", true, endCheckGroup=true, autoInit=true, autoLangSize=true)]
		public string[] title;
		/// <summary>
		/// The GUI box ID.
		/// </summary>
		[ORKEditorHelp("GUI Box", "Select the GUI box used to display the description" +
			" of a selected choice.", "")]
		[ORKEditorInfo(ORKDataType.GUIBox)]
		public int guiBoxID = 0;
		/// <summary>
		/// The choice texts always visible.
		/// </summary>
		[ORKEditorHelp("Always Visible", "The description box will always be visible," +
			" even if no description is available." +
			"\nIf disabled, the description box will only be displayed if" +
			" the selected choice has a description.", "")]
		[ORKEditorInfo(separator=true)]
		public bool always = false;

		/// <summary>
		/// Show descriptions in the buy/sell box.
		/// </summary>
		[ORKEditorHelp("Show in Buy/Sell Box", "Show descriptions in the buy/sell choice.", "")]
		public bool showInBuySell = true;
		/// <summary>
		/// Show descriptions in the type box.
		/// </summary>
		[ORKEditorHelp("Show in Type Box", "Show descriptions in the type choice.", "")]
		public bool showInType = true;
		/// <summary>
		/// Show descriptions in the list box.
		/// </summary>
		[ORKEditorHelp("Show in List Box", "Show descriptions in the item list choice.", "")]
		public bool showInList = true;
		/// <summary>
		/// Display a title in the name box of the used GUI box.
		/// </summary>
		[ORKEditorHelp("Show Title", "Display a title in the name box of the used GUI box.", "")]
		[ORKEditorInfo(separator=true, labelText="Title Settings")]
		public bool useTitle = false;

		/// <summary>
		/// THe Constructor.
		/// </summary>
		public ShopDescriptionPart()
		{
		}
	}
}
