using System;
using UnityEngine;
using MivoDor.UI;
using MivoDor.AI;

namespace MivoDor.Shop
{
	/// <summary>
	/// ShopBuySellPart.
	/// </summary>
	[ORKEditorInfo(texturePath="Shops/BuySell")]
	public class ShopBuySellPart : BaseData
	{
		/// <summary>
		/// The title.
		/// </summary>
		[ORKEditorHelp("Title", "The title of the buy/sell box.", "")]
		[ORKEditorInfo(expandWidth=true,
			label=new string[] { "%n = shop name, %d = shop description, %i = shop icon" })]
		[ORKEditorArray(type:ORKDataType.Text)]
		[ORKEditorLayout("useTitle", true, endCheckGroup=true, autoInit=true, autoLangSize=true)]
		public string[] title;
		/// <summary>
		/// The GUI box ID.
		/// </summary>
		[ORKEditorHelp("GUI Box", "Select the GUI box used to display the buy/sell choice.", "")]
		[ORKEditorInfo(ORKDataType.GUIBox)]
		public int guiBoxID = 0;
		/// <summary>
		/// The show backgrounds.
		/// </summary>
		[ORKEditorHelp("Show Backgrounds", "Show the background images in the buy/sell choice." +
			"\nIf disabled, the background images will not be displayed in the buy/sell choice.", "")]
		public bool showBackgrounds = true;
		/// <summary>
		/// Display a title in the name box of the used GUI box.
		/// </summary>
		[ORKEditorHelp("Show Title", "Display a title in the name box of the used GUI box.", "")]
		[ORKEditorInfo(separator=true, labelText="Title Settings")]
		public bool useTitle = false;
		/// <summary>
		/// The content layout.
		/// </summary>
		[ORKEditorInfo("Content Layout", "Define the layout of the buttons.", "", endFoldout=true)]
		public ContentLayout contentLayout = new ContentLayout(
			ContentLayoutType.Both, ContentLayoutInfoType.None);
		/// <summary>
		/// The header texts.
		/// </summary>
		[ORKEditorInfo("Header Texts", "The header texts displayed above the choices.", "", endFoldout=true)]
		public HeaderTexts headerTexts = new HeaderTexts();
		/// <summary>
		/// The buttons.
		/// </summary>
		[ORKEditorInfo(separator=true)]
		[ORKEditorArray(false, "Add Button", "Adds a button to the buy/sell choice.", "", "Remove", "Removes this button.", "", foldout=true,
			foldoutText=new string[] { "Button", "The button is displayd in the buy/sell choice." +
				"\nIf the choice is selected, the defined button type will be executed.", "" },
			noRemoveCount=1)]
		public ShopModeButton[] button = new ShopModeButton[] {
			new ShopModeButton(ShopMode.Buy),
			new ShopModeButton(ShopMode.Sell),
			new ShopModeButton(ShopMode.Exit) };

		/// <summary>
		/// TThe Constructor.
		/// </summary>
		public ShopBuySellPart()
		{
		}

		/// <summary>
		/// Gets the GUI box to display.
		/// </summary>
		/// <returns>The GUI box.</returns>
		public GUIBox GetBox(ShopScreen parent, int shopID, int selection)
		{
			// A new GUI box is created on every call. The content is set before the header because
			// the header is written onto that content.
			GUIBox guibox = ORK.GUIBoxes.Create(this.guiBoxID);
			guibox.Content = this.GetContent(parent, shopID, selection);
			((DialogueContent)guibox.Content).Header = this.headerTexts.GetContent();
			return guibox;
		}

		/// <summary>
		/// Gets the content.
		/// </summary>
		/// <returns>The content.</returns>
		/// <param name="parent">Parent.</param>
		/// <param name="selection">Selection.</param>
		public GUIBoxContent GetContent(ShopScreen parent, int shopID, int selection)
		{
			// There is one choice per configured button, in button order, so the selection index
			// maps directly to a button index.
			ChoiceContent[] obj = new ChoiceContent[this.button.Length];
			for (int i = 0; i < obj.Length; i++)
			{
				obj[i] = this.contentLayout.GetChoiceContent(this.button[i].button);
				// The Buy choice is disabled when nothing can be bought, unless the layout allows
				// buying without items. Exit and other button types stay active.
				if (ShopMode.Buy == this.button[i].type
					&& parent.Layout.buyWithoutItems == false)
				{
					obj[i].Active = parent.HasBuyable();
				}
				else if (ShopMode.Sell == this.button[i].type
				         && parent.Layout.sellWithoutItems == false)
				{
					obj[i].Active = parent.HasSellable();
				}
			}
			// The shop is looked up only to fill the title placeholders. It is needed only when
			// useTitle is set.
			ShopSetting shop = ORK.Shops.Get(shopID);
			// Placeholders are replaced in order: %n, then %d, then %i. If the name contains "%d",
			// that text is replaced too. Without useTitle the title is an empty string.
			return new DialogueContent(
				"", this.useTitle ? 
				this.title[ORK.Game.Language].Replace("%n", shop.GetName())
					.Replace("%d", shop.GetDescription())
					.Replace("%i", shop.GetIconTextCode()) : "", obj,
						parent, selection);
		}

		/// <summary>
		/// Gets the name of the specified shop mode.
		/// </summary>
		/// <returns>The name.</returns>
		/// <param name="mode">Shop mode.</param>
		public string GetName(ShopMode mode)
		{
			// The first button with a matching type wins, so duplicate button types after it are
			// never used for the name.
			for (int i = 0; i < this.button.Length; i++)
			{
				if(this.button[i].type == mode)
				{
					return this.button[i].button.button[ORK.Game.Language].GetName();
				}
			}
			// An empty string is returned when no button has this mode.
			return "";
		}
	}
}
