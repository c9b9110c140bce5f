/*
 * Holds the settings of the box where the player chooses between buying and selling: title,
 * tooltip, content layout, header texts, back button and type sorting. SetData reads the stored
 * data and converts an addBack flag into the back button settings. GetTitle builds the box title
 * for a given choice name.
 */
using System;
using MivoDor.Behaviours;
using MivoDor.UI;
using UnityEngine;

namespace MivoDor.Shop
{
	/// <summary>
	/// The shop type part class.
	/// </summary>
	/// <remarks>
	/// Defines the shop buy/sell type choice, which allows to choose between buying and selling.
	/// </remarks>
	public class ShopTypePart : BaseData
	{
		[ORKEditorHelp("Title", "The title of the type box.", "")]
		[ORKEditorInfo(expandWidth = true, 
				label = new string[] { "%n = buy/sell choice name" }),
			ORKEditorArray(ORKDataType.Text), 
			ORKEditorLayout("useTitle", true, endCheckGroup = true, autoInit = true, autoLangSize = true)]
		public string[] title;
		[ORKEditorHelp("Enable Tooltip", 
				"A tooltip HUD can be displayed when the mouse position is over a type menu item.", "")]
		public bool enableTooltip = false;
		[ORKEditorHelp("Show Title", "Display a title in the name box of the used GUI box.", ""),
		 ORKEditorInfo(separator = true, labelText = "Title Settings")]
		public bool useTitle = false;
		[ORKEditorInfo("Content Layout", "Define the layout of the buttons.", "",
				endFoldout = true)]
		public ContentLayout contentLayout = new ContentLayout(ContentLayoutType.Both, ContentLayoutInfoType.None);
		[ORKEditorInfo("Header Texts", "The header texts displayed above the choices.", "",
				endFoldout = true)]
		public HeaderTexts headerTexts = new HeaderTexts();
		[ORKEditorInfo(separator = true)]
		public AddBackButton backButton = new AddBackButton();
		/// <summary>
		/// Its layout check tests whether backButton.type is None, uses an else group and closes
		/// the group, so the option belongs to the case where a back button is added.
		/// </summary>
		[ORKEditorHelp("Auto Select Type", 
				"Automatically select a type when opening the type box.\n" +
				"Only used if a back button is shown and selected when opening the type box.", "")]
		[ORKEditorLayout("backButton.type", AddButtonType.None, elseCheckGroup = true, endCheckGroup = true)]
		public bool autoSelectType = false;
		[ORKEditorInfo(separator = true, labelText = "Sorting")]
		public TypeSorter typeSorter = new TypeSorter();

		
		public ShopTypePart ()
		{}
		
		
		public override void SetData(DataObject data)
		{
			base.SetData(data);
			if (data.Contains<bool>("addBack"))
			{
				// The addBack and backFirst keys are handed to the back button, which turns them
				// into its own settings.
				this.backButton.DataUpgrade(data, "addBack", "backFirst");
			}
		}
		
		
		public string GetTitle(string name)
		{
			if (this.useTitle)
			{
				// The current language's title has %n replaced by the given name, so the title "%n
				// Goods" with the name "Buy" gives "Buy Goods". When useTitle is off, the result
				// is an empty string.
				return this.title[ORK.Game.Language].Replace("%n", name);
			}
			return "";
		}
	}
}
