/*
 * Holds the editor settings for the shop's item list box: its GUI box, portraits, title, content
 * and back button layouts, sorting, dragging, clicking and tooltips. Several editor layouts tie a
 * field to another field in this class, such as title to useTitle, portraitTypeID to showPortraits
 * and clickCount to enableClick. SetData reads the stored data through the base class and then
 * maps two keys with different names onto the current fields.
 */
using System;
using MivoDor.Behaviours;
using MivoDor.Menu;
using MivoDor.UI;
using UnityEngine;

namespace MivoDor.Shop
{
	/// <summary>
	/// The shop list part class.
	/// </summary>
	/// <remarks>
	/// Used for buying/equipping items in the shop.
	/// </remarks>
	public class ShopListPart : BaseData
	{
		/// <summary>
		/// One entry per language. The editor layout ties this array to useTitle being true.
		/// </summary>
		[ORKEditorHelp("Title", "The title of the item list.", "")]
		[ORKEditorInfo(expandWidth = true, 
				label = new string[] { "%n = type name (only if type box is used)" }),
			ORKEditorArray(ORKDataType.Text), 
			ORKEditorLayout("useTitle", true, endCheckGroup = true, autoInit = true, autoLangSize = true)]
		public string[] title;
		/// <summary>
		/// The editor layout ties this layout to ownBackLayout being true.
		/// </summary>
		[ORKEditorInfo("Back Layout", "Define the layout of the back button.", "",
				endFoldout = true),
			ORKEditorLayout("ownBackLayout", true, endCheckGroup = true, endGroups = 2, autoInit = true)]
		public ContentLayout backLayout;
		/// <summary>
		/// Tied in the editor to ownCombatantChoice, which itself appears only while
		/// useCombatantLayout is set.
		/// </summary>
		[ORKEditorInfo(endFoldout = true, separator = true),
			ORKEditorLayout("ownCombatantChoice", true, endCheckGroup = true, endGroups = 2, autoInit = true)]
		public CombatantChoiceLayout combatantChoice;

		[ORKEditorHelp("GUI Box", "Select the GUI box used to display the item list.", ""), 
		 ORKEditorInfo(ORKDataType.GUIBox)]
		public int guiBoxID = 0;
		[ORKEditorHelp("Show Portraits", 
				"Display the portrait of a selected item, weapon or armor (if available).", "")]
		public bool showPortraits = false;
		[ORKEditorHelp("Portrait Type", "Select the portrait type that will be displayed.", ""), 
		 ORKEditorInfo(ORKDataType.PortraitType),
		 ORKEditorLayout("showPortraits", true, endCheckGroup = true)]
		public int portraitTypeID = 0;
		[ORKEditorHelp("Show Title", "Display a title in the name box of the used GUI box.", ""),
		 ORKEditorInfo(separator = true, labelText = "Title Settings")]
		public bool useTitle = false;
		[ORKEditorInfo("Content Layout", "Define the layout of the buttons.", "",
				endFoldout = true)]
		public ContentLayout contentLayout = new ContentLayout(ContentLayoutType.Both, ContentLayoutInfoType.Info);
		[ORKEditorInfo("Header Texts", "The header texts displayed above the choices.", "",
				endFoldout = true)]
		public HeaderTexts headerTexts = new HeaderTexts();
		[ORKEditorInfo(separator = true)]
		public AddBackButton backButton = new AddBackButton();
		/// <summary>
		/// Its layout check tests whether backButton.type is None and uses an else group. The
		/// option therefore belongs to the case where a back button is added, as its help text
		/// states.
		/// </summary>
		[ORKEditorHelp("Auto Select Item", 
				"Automatically select an item when opening the item list box.\n" +
				"Only used if a back button is shown and selected when opening the item list box.", "")]
		[ORKEditorLayout("backButton.type", AddButtonType.None, elseCheckGroup = true)]
		public bool autoSelectItem = false;
		[ORKEditorHelp("Own Back Layout", "Use a different content layout for the back button.", "")]
		public bool ownBackLayout = false;
		[ORKEditorInfo(separator = true, labelText = "Sorting")]
		public AdvancedContentSorter contentSorter = new AdvancedContentSorter();
		[ORKEditorHelp("Enable Dragging", 
				"Items and equipments can be dragged.\n" +
				"This is only available when buying from the shop.", ""),
		 ORKEditorInfo(separator = true)]
		public bool enableDrag = false;
		[ORKEditorHelp("Enable Clicking", 
				"Items and equipments can be clicked.\n" +
				"This is only available when buying from the shop.", "")]
		public bool enableClick = false;
		/// <summary>
		/// Relevant only when enableClick is set. It carries an editor limit of 1, and the default
		/// of 2 asks for a double click.
		/// </summary>
		[ORKEditorHelp("Click Count", "Define the number of clicks needed.", ""),
		 ORKEditorInfo(indent = true),
		 ORKEditorLimit(1, false),
		 ORKEditorLayout("enableClick", true, endCheckGroup = true)]
		public int clickCount = 2;
		[ORKEditorHelp("Enable Tooltip", 
				"A tooltip HUD can be displayed when the mouse position is over a menu item.", "")]
		public bool enableTooltip = false;
		[ORKEditorHelp("Use Combatant Layout", 
				"Use a different content layout for buttons representing combatants.", ""),
		 ORKEditorInfo("Combatant Content Layout", "Optionally use a different content layout for buttons representing combatants.", "")]
		public bool useCombatantLayout = false;
		[ORKEditorHelp("Own Layout", "Override the default combatant choice layout (Menus > Text Display Settings).", "")]
		[ORKEditorLayout("useCombatantLayout", true)]
		public bool ownCombatantChoice = false;

		
		public ShopListPart ()
		{}
		
		
		public override void SetData(DataObject data)
		{
			base.SetData(data);
			// Data that stores the click flag under enableDoubleClick is read into enableClick, so
			// such data still switches clicking on.
			if (data.Contains<bool>("enableDoubleClick"))
			{
				data.Get("enableDoubleClick", ref this.enableClick);
			}
			// An addBack flag, together with the backFirst key, is handed to the back button,
			// which turns them into its own settings.
			if (data.Contains<bool>("addBack"))
			{
				this.backButton.DataUpgrade(data, "addBack", "backFirst");
			}
		}
	}
}
