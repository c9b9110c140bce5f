/*
 * Holds the settings of the box that shows the shop's name, and builds that box. GetBox creates
 * the configured GUI box and fills it with the current language's message, plus the title when it
 * is enabled. The shop's name, description and icon code replace their placeholders in both texts.
 */
using System;
using MivoDor.Behaviours;
using UnityEngine;

namespace MivoDor.Shop
{
	/// <summary>
	/// The shop name part class.
	/// </summary>
	/// <remarks>
	/// Used for displaying the name of the shop at the top of the screen.
	/// </remarks>
	public class ShopNamePart : BaseData
	{
		[ORKEditorHelp("Title", "The title of the shop name box.", "")]
		[ORKEditorInfo(expandWidth = true, 
				label = new string[] { "%n = shop name, %d = shop description, %i = shop icon" }),
			ORKEditorArray(ORKDataType.Text), 
			ORKEditorLayout("useTitle", true, endCheckGroup = true, autoInit = true, autoLangSize = true)]
		public string[] title;
		[ORKEditorInfo(ORKDataType.GUIBox)]
		[ORKEditorHelp("GUI Box", "Select the GUI box used to display the shop name.", "")]
		public int guiBoxID = 0;
		[ORKEditorHelp("In Buy/Sell", "Show the name box during the buy/sell selection.", "")]
		public bool inBuySell = true;
		[ORKEditorHelp("Show Title", "Display a title in the name box of the used GUI box.", ""),
		 ORKEditorInfo(separator = true, labelText = "Title Settings")]
		public bool useTitle = false;
		[ORKEditorInfo("Message Text", "The message text displayed in the name box.", "",
				endFoldout = true, isTextArea = true, 
				label = new string[] { "%n = shop name, %d = shop description, %i = shop icon" }), 
		 ORKEditorHelp("Message Text", "The message text displayed in the name box.", "")]
		[ORKEditorArray(ORKDataType.Text, foldout = true, languageFoldout = true)]
		public string[] message = ArrayHelper.CreateArray(ORK.Languages.Count, "%n");
		
		
		public ShopNamePart ()
		{}

		
		public GUIBox GetBox(IChoice parent, ShopSetting shop)
		{
			GUIBox box = ORK.GUIBoxes.Create(this.guiBoxID);
			box.controlable = false;
			// Placeholders are replaced in the order %n, %d, %i. With the message "%n - %d" and a
			// shop named Forge described as Weapons, the text becomes "Forge - Weapons". When
			// useTitle is off, the title is an empty string.
			box.Content = new DialogueContent(
							this.message[ORK.Game.Language].Replace("%n", shop.GetName())
											.Replace("%d", shop.GetDescription())
											.Replace("%i", shop.GetIconTextCode()),
							this.useTitle ? this.title[ORK.Game.Language].Replace("%n", shop.GetName())
							.Replace("%d", shop.GetDescription())
							.Replace("%i", shop.GetIconTextCode()) : "",
							null, parent);
			return box;
		}
	}
}
