/*
 * Shows the player's bestiary grouped by combatant type, using up to three GUI boxes: box lists
 * types, box2 lists the bestiary entries of the chosen type, and box3 shows one entry's pages.
 * CreateTypeList builds the list of type IDs, CreateTypeChoices turns it into parallel button and
 * action arrays, CreateBestiaryChoices fills entries for the chosen type, and ShowEntry builds the
 * page for the selected entry. The shared indices current, current2 and current3, plus
 * currentParentType and tmpTypeID, carry the selection between these steps and the box callbacks.
 * Show(MenuScreen) must run first; it sets the screen and subscribes to bestiary changes, which
 * Close unsubscribes.
 */
using System.Collections.Generic;

namespace MivoDor.Menu.Parts
{
	/// <summary>
	/// Type lists use two sentinel values: -2 stands for the 'All' choice, and a -1 action in the
	/// type box is treated as going back. In 'Same' display modes, one GUIBox object is moved
	/// between the box, box2 and box3 fields instead of opening a new box.
	/// </summary>
	[ORKEditorHelp(
		"Bestiary (Type)",
		"Displays bestiary entries separated by combatant types.",
		"")]
	public class BestiaryTypeMenuPart : BaseMenuPart, 
		IChoice, IChoiceSimple, ITabChoice
	{
		/// <summary>
		/// Button content for the -2 'All' entry in combatantTypes. SetData also rebuilds it from
		/// old data when addAllTypeChoice is set.
		/// </summary>
		[ORKEditorInfo(
			"'All' Types Button",
			"Define the name, description and icon of the 'All' type button.",
			"",
			endFoldout = true)]
		[ORKEditorLayout(endCheckGroup = true,
			autoInit = true)]
		public ContentButton allTypeButton = null;

		/// <summary>
		/// Only read when allTypes is off. CreateTypeList copies it into combatantTypes, and at
		/// root level also uses it to drop any listed type that is a sub type of a non-negative
		/// entry here.
		/// </summary>
		[ORKEditorHelp("Combatant Type", "Select the combatant type that will be available.", "")]
		[ORKEditorArray(false,
			"Add Combatant Type", "Adds a combatant type that will be available.", "",
			"Remove", "Removes this combatant type.", "",
			isHorizontal = true,
			noRemoveCount = 1)]
		[ORKEditorLayout(elseCheckGroup = true,
			endCheckGroup = true,
			autoInit = true,
			autoSize = 1)]
		public int[] availableTypeID;
		
		/// <summary>
		/// Indexed by ORK.Game.Language in ShowTypes, and only when useTypeTitle is set.
		/// </summary>
		[ORKEditorHelp("Title", "The title of the box.", "")]
		[ORKEditorInfo(
			expandWidth = true)]
		[ORKEditorArray(ORKDataType.Language)]
		[ORKEditorLayout("useTypeTitle", true, 
			endCheckGroup = true,
			endGroups = 2,
			autoInit = true,
			autoLangSize = true)]
		public string[] typeTitle;
		
		/// <summary>
		/// GetTitle picks the entry for the current language and replaces %n with the current
		/// type's name, or with nothing.
		/// </summary>
		[ORKEditorHelp("Title", "The title of the bestiary box.", "")]
		[ORKEditorInfo(
			expandWidth = true,
			label = new string[] {"%n = type name (only if 'Merged' isn't selected)"})]
		[ORKEditorArray(ORKDataType.Language)]
		[ORKEditorLayout("useTitle", true, 
			endCheckGroup = true,
			autoInit = true,
			autoLangSize = true)]
		public string[] title;

		/// <summary>
		/// Type box. It stays null until ShowTypes opens it, and is set back to null when it closes
		/// or is moved to box2.
		/// </summary>
		GUIBox box = null;
		/// <summary>
		/// Bestiary list box. It is created in ShowBestiary and can receive the box object from box
		/// or box3 in 'Same' modes.
		/// </summary>
		GUIBox box2 = null;
		/// <summary>
		/// Entry detail box. It is created in ShowEntry, and is the only box that shows the OK
		/// button.
		/// </summary>
		GUIBox box3 = null;

		/// <summary>
		/// typeChoice[i] is the button for typeAction[i]. Both are rebuilt together in
		/// CreateTypeChoices, and both are indexed by current.
		/// </summary>
		ChoiceContent[] typeChoice = null;
		int[] typeAction = null;
		/// <summary>
		/// Type IDs produced by CreateTypeList, in sorted order, with -2 inserted when the 'All'
		/// choice applies.
		/// </summary>
		List<int> combatantTypes = null;

		/// <summary>
		/// Buttons built from the non-null entries, plus whatever backButton.AddButton appends.
		/// current2 indexes both this array and entries.
		/// </summary>
		ChoiceContent[] entryChoice = null;
		
		/// <summary>
		/// Sets defaults for every serialized setting and runtime field. A tmpTypeID of -1 means no
		/// type is picked yet, and a currentParentType of -1 means the type list is at root level.
		/// </summary>
		public BestiaryTypeMenuPart()
			: base()
		{
			this.allTypes = true;
			this.mergeSubTypes = false;
			this.enableTypeTooltip = false;
			this.typeSorter = new TypeSorter();
			this.setStartParentType = false;
			this.startParentTypeID = 0;
			this.addAllTypeChoice = false;
			this.allTypeChoiceFirst = true;
			this.useTypeKeys = false;
			this.nextTypeKey = 0;
			this.prevTypeKey = 0;
			this.typeKeysAudioType = GUIBoxAudioType.Cursor;
			this.typeDisplay = MenuTypeDisplay.GUIBox;
			this.showEmptyTypes = false;
			this.activeEmptyTypes = false;
			this.display = MenuBoxDisplay.Multi;
			this.guiBoxID = 0;
			this.typeBackButton = new UI.AddBackButton();
			this.useTypeTitle = false;
			this.useNewTypeContentLayout = false;
			this.typeContentLayout = new ContentLayout(ContentLayoutType.Both, ContentLayoutInfoType.None);
			this.newTypeContentLayout = new ContentLayout(ContentLayoutType.Both, ContentLayoutInfoType.None);
			this.typeHeaderTexts = new UI.HeaderTexts();
			this.displayText = MenuBoxDisplay.Multi;
			this.guiBoxID2 = 0;
			this.showBestiaryPortrait = false;
			this.bestiaryPortraitType = 0;
			this.bestiarySorter = new ContentSorter();
			this.backButton = new UI.AddBackButton();
			this.useTitle = false;
			this.useNewEntryContentLayout = false;
			this.bestiaryContentLayout = new ContentLayout(ContentLayoutType.Both, ContentLayoutInfoType.None);
			this.newEntryContentLayout = new ContentLayout(ContentLayoutType.Both, ContentLayoutInfoType.None);
			this.headerTexts = new UI.HeaderTexts();
			this.guiBoxID3 = 0;
			this.closeTypeBox = false;
			this.showOkButton = false;
			this.showCancelButton = false;
			this.showEntryPortrait = false;
			this.entryPortraitType = 0;
			this.entryInfo = new Menu.BaseCombatantInformationDisplay();
			this.useEntryNavigationKeys = false;
			this.entryNavigationKeepPage = true;
			this.nextEntryKey = 0;
			this.prevEntryKey = 0;
			this.entryNavigationAudioType = GUIBoxAudioType.Cursor;
			this.tmpTypeID = -1;
			this.current = 0;
			this.current2 = 0;
			this.current3 = 0;
			this.currentParentType = -1;
			this.lastTypeSelection = new Dictionary<int, int>();
			this.entries = new List<BestiaryEntry>();
		}

		#region --- Members ---

		/// <summary>
		/// All types that are registered in the Combataten Types Master Data will be available.
		/// </summary>
		[ORKEditorHelp("All Combatant Types",
			 "All combatant types will be available.\n" +
			 "If disabled, you have to select the combatant types that will be available.",
			 "")]
		[ORKEditorInfo("Available Combatant Types",
		 "Define the combatant types that will be displayed in this menu screen.",
		 "")]
		public bool allTypes;

		/// <summary>
		/// Displays entries of all sub-types of a parent type.
		/// Only the root parent types (or lowest available type) will be displayed.
		/// </summary>
		[ORKEditorHelp("Merge Sub-Types", 
			"Display all combatants from sub-types of a selected type.\n" +
			"Only the root parent types (or lowest available types) will be displayed.", 
			"")]
		public bool mergeSubTypes;

		/// <summary>
		/// Enables the tooltip hud when the mouse position is over a type menu item.
		/// </summary>
		[ORKEditorHelp("Enable Tooltip", 
			 "A tooltip HUD can be displayed when the mouse position is over a type menu item.", 
			 "")]
		public bool enableTypeTooltip;
		
		/// <summary>
		/// Sort settings of the combatant types.
		/// </summary>
		public TypeSorter typeSorter;

		/// <summary>
		/// Use starting parent type.
		/// </summary>
		[ORKEditorHelp("Set Start Parent Type",
			 "Set a combatant type to be used as start partent type.\n" +
			 "Only sub types of the selected parent type will be displayed.",
			 "")]
		[ORKEditorInfo(
			separator = true)]
		public bool setStartParentType;

		/// <summary>
		/// The starting parent type.
		/// </summary>
		[ORKEditorHelp("Start Parent Type", 
			"Select the combatant type that will be used as start parent type.\n" +
			"Only sub types of the selected parent type will be displayed.", 
			"")]
		[ORKEditorInfo(
			 ORKDataType.CombatantTypes)]
		[ORKEditorLayout("setStartParentType", true,
			 endCheckGroup = true)]
		public int startParentTypeID;
		
		/// <summary>
		/// The 'All' type choice will be added as first choice in the list.
		/// </summary>
		[ORKEditorHelp("Add 'All' Type",
			"Add an 'All' type choice for all displayed combatant types, showing all available combatants.",
			"")]
		[ORKEditorInfo(
			separator = true)]
		[ORKEditorLayout("allTypes", true,
			setDefault = true,
			defaultValue = false)]
		public bool addAllTypeChoice;
		
		/// <summary>
		/// The 'All' type choice will be the first choice in the list.
		/// </summary>
		[ORKEditorHelp("'All' Type First", 
			"The 'All' type choice will be the first choice in the list.",
			"")]
		[ORKEditorLayout("addAllTypeChoice", true)]
		public bool allTypeChoiceFirst;

		/// <summary>
		/// Use the keys to change the combatant type.
		/// </summary>
		[ORKEditorHelp("Use Change Keys", 
			"The combatant type can be changed by input keys.", 
			"")]
		[ORKEditorInfo(
			"Type Change Keys",
			 "The combatant type can be changed by input keys.",
					"")]
		[ORKEditorLayout(
			"typeDisplay", MenuTypeDisplay.Merged,
			elseCheckGroup = true,
			setDefault = true,
			defaultValue = false)]
		public bool useTypeKeys;

		/// <summary>
		/// The used key for the next type.
		/// </summary>
		[ORKEditorHelp("Next Type", 
			"Select the key used to select the next combatant type.", 
			"")]
		[ORKEditorInfo(
			ORKDataType.InputKey)]
		[ORKEditorLayout("useTypeKeys", true)]
		public int nextTypeKey;
		
		/// <summary>
		/// The used key for the previous type.
		/// </summary>
		[ORKEditorHelp("Previous Type", 
			"Select the key used to select the previous combatant type.", 
			"")]
		[ORKEditorInfo(
			ORKDataType.InputKey)]
		public int prevTypeKey;

		/// <summary>
		/// The audio clip of the GUIBox that will be played when using the type navigation key.
		/// </summary>
		[ORKEditorHelp("Play Audio", 
			"Select which audio clip of the GUI box will be played when changing the type.", 
			"")]
		[ORKEditorInfo(
			endFoldout = true,
			endFolds = 2)]
		[ORKEditorLayout(
			endCheckGroup = true,
			endGroups = 2)]
		public GUIBoxAudioType typeKeysAudioType;
		
		/// <summary>
		/// Defines how the combatant type box will be displayed.
		/// </summary>
		[ORKEditorHelp("Type Display",
			  "Select how the combatant types will be displayed:\n" +
			  "- None: The types wont be displayed, they can be changed using the type change keys.\n" +
			  "- GUI Box: The types are displayed in their own GUI box.\n" +
			  "- Merged: The types are merged together, i.e. no type separation.\n" +
			  "- Tabs: The types are displayed as tabs in the bestiary box.",
			  "")]
		[ORKEditorInfo("Type Box Settings",
			  "Define the content and layout of the combatant type box.",
			  "")]
		public MenuTypeDisplay typeDisplay;
		
		/// <summary>
		/// Show type buttons that has no bestiary entries. They will be visible, but not selectable.
		/// </summary>
		[ORKEditorHelp(
			"Show Empty Types",
			"Empty combatant types (without any added bestiary entries) will be displayed (with inactive buttons).\n" +
			"If disabled, only the combatant types with added bestiary entries will be displayed.",
			"")]
		public bool showEmptyTypes;
		
		/// <summary>
		/// The empty button will be active and can be selected (even without entries).
		/// </summary>
		[ORKEditorHelp("Active Buttons", 
			"Empty type buttons will be displayed using active buttons (i.e. can be used).", 
			"")]
		[ORKEditorInfo(
			indent = true)]
		[ORKEditorLayout("showEmptyTypes", true,
			 endCheckGroup = true)]
		public bool activeEmptyTypes;
		
		/// <summary>
		/// The display mode of the type box and the bestiary box.
		/// </summary>
		[ORKEditorHelp("Display Type>Bestiary", 
			"Select the box display mode (Type to Bestiary):\n" +
			"- Same: Types and bestiary use the same GUI box.\n" +
			"- One: Only one box will be displayed at a time. Types and bestiary use different GUI boxes.\n" +
			"- Multi: Multiple boxes are displayed at the same time. Types and bestiary use different GUI boxes.\n" +
			"- Sequence: Same as 'Multi', but the bestiary will only be displayed when a type was selected.", 
			"")]
		[ORKEditorInfo(
			isEnumToolbar = true, 
			toolbarWidth = 75)]
		[ORKEditorLayout("typeDisplay", MenuTypeDisplay.GUIBox,  
			setDefault = true,
			defaultValue = MenuBoxDisplay.Multi)]
		public MenuBoxDisplay display;

		/// <summary>
		/// The GUI box ID. The ID depends on the assigned GUIBoxes Master Data.
		/// </summary>
		[ORKEditorHelp("Type Box", "Select the GUI box used to display the combatant types.", "")]
		[ORKEditorInfo(
			ORKDataType.GUIBox)]
		[ORKEditorLayout(
			"display", MenuBoxDisplay.Same,
			elseCheckGroup = true,
			endCheckGroup = true)]
		public int guiBoxID;
		
		/// <summary>
		/// Defines the back button.
		/// </summary>
		[ORKEditorInfo(
			separator = true)]
		public UI.AddBackButton typeBackButton;
		
		/// <summary>
		/// Show the title in the used GUIBox.
		/// </summary>
		[ORKEditorHelp("Show Title",
			"Display a title in the name box of the used type GUI box.",
			"")]
		[ORKEditorInfo(
			separator = true,
			labelText = "Title Settings")]
		[ORKEditorLayout(
			setDefault = true,
			defaultValue = false)]
		public bool useTypeTitle;
		
		/// <summary>
		/// Use a new content layout for combatant types with new content.
		/// </summary>
		[ORKEditorHelp("Mark New Types", 
			"Use a different content layout for types that have new content.",
			"")]
		[ORKEditorInfo(
			separator = true)]
		public bool useNewTypeContentLayout;
		
		/// <summary>
		/// The layout of the combatant type buttons.
		/// </summary>
		[ORKEditorInfo("Type Content Layout",
			"Define the layout of the combatant type buttons.",
			"",
			endFoldout = true)]
		public ContentLayout typeContentLayout;
		
		/// <summary>
		/// The new layout of the combatant type buttons.
		/// </summary>
		[ORKEditorInfo("New Type Content Layout",
			"Define the layout of the combatant type buttons with new content.",
			"",
			endFoldout = true)]
		[ORKEditorLayout("useNewTypeContentLayout", true,
			endCheckGroup = true,
			endGroups = 2)]
		public ContentLayout newTypeContentLayout;

		/// <summary>
		/// The header texts.
		/// </summary>
		[ORKEditorInfo("Type Header Texts",
			"The header texts displayed above the choices.",
			"",
			endFoldout = true,
			endFolds = 2)]
		[ORKEditorLayout(
			"typeDisplay", MenuTypeDisplay.GUIBox,
			endCheckGroup = true)]
		public UI.HeaderTexts typeHeaderTexts;
		
		/// <summary>
		/// The display mode of the bestiary box and the entry box.
		/// </summary>
		[ORKEditorHelp("Display Bestiary>Entry", 
			"Select the box display mode (Bestiary to Entry):\n" +
			"- Same: Bestiary and entries use the same GUI box.\n" +
			"- One: Only one box will be displayed at a time. Bestiary and entries use different GUI boxes.\n" +
			"- Multi: Multiple boxes are displayed at the same time. Bestiary and entries use different GUI boxes.\n" +
			"- Sequence: Same as 'Multi', but the entries will only be displayed when an area was selected.", 
			"")]
		[ORKEditorInfo("Bestiary Box Settings",
			"Define the content and layout of the bestiary list box.",
			"",
			isEnumToolbar = true, 
			toolbarWidth = 75)]
		public MenuBoxDisplay displayText;

		/// <summary>
		/// The GUI box ID. The ID depends on the assigned GUIBoxes Master Data.
		/// </summary>
		[ORKEditorHelp("Bestiary Box", 
			"Select the GUI box used to display the bestiary list.\n" +
			"If 'Same' box display is selected, this box will also display the combatant types.", "")]
		[ORKEditorInfo(
			ORKDataType.GUIBox)]
		[ORKEditorLayout(
			"displayText", MenuBoxDisplay.Same,
			elseCheckGroup = true,
			endCheckGroup = true)]
		public int guiBoxID2;
		
		/// <summary>
		/// The portrait will be displayed.
		/// </summary>
		[ORKEditorHelp("Show Portraits", 
			"Display the portrait of a selected combatant/bestiary entry (if available).", 
			"")]
		public bool showBestiaryPortrait;
		
		/// <summary>
		/// The portrait type that will be used, defined in the Portrait Types Master Data.
		/// </summary>
		[ORKEditorHelp(
			"Portrait Type", 
			"Select the portrait type that will be used.", 
			"")]
		[ORKEditorInfo(
			ORKDataType.PortraitType)]
		[ORKEditorLayout("showBestiaryPortrait", true,
			endCheckGroup = true)]
		public int bestiaryPortraitType;
		
		/// <summary>
		/// Sort settings.
		/// </summary>
		[ORKEditorInfo(
			separator = true)]
		public ContentSorter bestiarySorter;
		
		/// <summary>
		/// Defines the back button.
		/// </summary>
		[ORKEditorInfo(
			separator = true)]
		public UI.AddBackButton backButton;
		
		/// <summary>
		/// Show the title in the used GUIBox.
		/// </summary>
		[ORKEditorHelp("Show Title", 
			"Display a title in the name box of the used bestiary GUI box.", 
			"")]
		[ORKEditorInfo(
			separator = true,
			labelText = "Title Settings")]
		public bool useTitle;
		
		/// <summary>
		/// Use a new content layout for bestiary entries with new content.
		/// </summary>
		[ORKEditorHelp("Mark New Entries",
			"Use a different content layout for bestiary entries that have new content.",
			"")]
		[ORKEditorInfo(
			separator = true)]
		public bool useNewEntryContentLayout;
		
		/// <summary>
		/// The layout of the bestiary entry buttons.
		/// </summary>
		[ORKEditorInfo("Bestiary Content Layout",
			"Define the layout of the bestiary enty buttons.",
			"",
			endFoldout = true)]
		public ContentLayout bestiaryContentLayout;
		
		/// <summary>
		/// The new layout of the bestiary entry buttons.
		/// </summary>
		[ORKEditorInfo("New Entry Content Layout",
			"Define the layout of the bestiary entry buttons with new content.",
			"",
			endFoldout = true)]
		[ORKEditorLayout("useNewEntryContentLayout", true,
			endCheckGroup = true)]
		public ContentLayout newEntryContentLayout;

		/// <summary>
		/// The header texts.
		/// </summary>
		[ORKEditorInfo("Header Texts",
			"The header texts displayed above the choices.",
			"",
			endFoldout = true, endFolds = 2)]
		public UI.HeaderTexts headerTexts;

		/// <summary>
		/// The entry GUI box ID.
		/// </summary>
		[ORKEditorHelp("Entry Box", 
			"Select the GUI box used to display the a selected bestiary entry's information.\n" +
			"If 'Same' box display is selected, this box will also display the bestiary list.", "")]
		public int guiBoxID3;
		
		/// <summary>
		/// Closes the type box when displaying the entry box.
		/// </summary>
		[ORKEditorHelp("Close Type Box", 
			"Close the type box when displaying the entry box.", 
			"")]
		public bool closeTypeBox;
		
		/// <summary>
		/// Shows the ok button.
		/// </summary>
		[ORKEditorHelp("Show OK Button", 
			"Show the 'Ok' button of the GUI box.\n" +
			"When using 'Accept Next Page', this will toggle to the next combatant page.", 
			"")]
		public bool showOkButton;

		/// <summary>
		/// Shows the cancel button.
		/// </summary>
		[ORKEditorHelp("Show Cancel Button", 
			"Show the 'Cancel' button of the GUI box.\n" +
			"This will close the entry box.", 
			"")]
		public bool showCancelButton;
		
		/// <summary>
		/// The portrait of the combatant will be shown (if available).
		/// </summary>
		[ORKEditorHelp("Show Portrait", 
			"Display a portrait of the entry's combatant (if available).", 
			"")]
		[ORKEditorInfo(
			separator = true)]
		public bool showEntryPortrait;
		
		/// <summary>
		/// The portrait type that will be used, defined in the Portrait Types Master Data.
		/// </summary>
		[ORKEditorHelp(
			"Portrait Type", 
			"Select the portrait type that will be used.", 
			"")]
		[ORKEditorInfo(
			ORKDataType.PortraitType)]
		[ORKEditorLayout("showEntryPortrait", true,
			endCheckGroup = true)]
		public int entryPortraitType;
		
		/// <summary>
		/// The combatant information display settings of the entry box.
		/// </summary>
		[ORKEditorInfo(
			endFoldout = true,
			separator = true)]
		public Menu.BaseCombatantInformationDisplay entryInfo;

		/// <summary>
		/// Use keys for the entry navigation.
		/// </summary>
		[ORKEditorHelp("Use Entry Keys", 
			"The bestiary entries can be navigated by input keys.", 
			"")]
		[ORKEditorInfo("Entry Navigation Keys",
			"The bestiary entries can be navigated by input keys.",
			"")]
		public bool useEntryNavigationKeys;
		
		/// <summary>
		/// Keep page when navigating.
		/// </summary>
		[ORKEditorHelp("Keep Page", 
			"Keep the current page of the bestiary entry display.\n" +
			"If disabled, the page display will be reset to the first page.", 
			"")]
		[ORKEditorLayout("useEntryNavigationKeys", true)]
		public bool entryNavigationKeepPage;
		
		/// <summary>
		/// The used key for the next entry.
		/// </summary>
		[ORKEditorHelp("Next Entry", 
			"Select the key used to display the next bestiary entry.", 
			"")]
		[ORKEditorInfo(
			ORKDataType.InputKey)]
		public int nextEntryKey;
		
		/// <summary>
		/// The used key for the previous entry.
		/// </summary>
		[ORKEditorHelp("Previous Type", 
			"Select the key used to select the previous bestiary entry.", 
			"")]
		[ORKEditorInfo(
			ORKDataType.InputKey)]
		public int prevEntryKey;

		/// <summary>
		/// The audio clip of the GUIBox that will be played when using the entry navigation key.
		/// </summary>
		[ORKEditorHelp("Play Audio", 
			"Select which audio clip of the GUI box will be played when changing the bestiary entry.", 
			"")]
		[ORKEditorInfo(
			endFoldout = true)]
		[ORKEditorLayout(
			endCheckGroup = true)]
		public GUIBoxAudioType entryNavigationAudioType;

		#endregion

		#region --- Variables ---

		/// <summary>
		/// Type picked when types are not in their own box: it is stepped by the type keys in None
		/// and Merged modes and read by CreateBestiaryChoices and GetTitle. -2 means 'All' and -1
		/// means none.
		/// </summary>
		int tmpTypeID;

		/// <summary>
		/// Index into typeChoice and typeAction, in Tabs mode as well as GUIBox mode. ChangeTypeKey
		/// wraps it in Tabs mode, and ShowTypes clamps it to range.
		/// </summary>
		int current;
		/// <summary>
		/// Index of the selected entry in entries and entryChoice. ShowBestiary clamps it, or sets
		/// it to 0 when there are no choices.
		/// </summary>
		int current2;
		/// <summary>
		/// Page shown in the entry box. ChangeEntryPage wraps it over entryInfo.page.Length.
		/// </summary>
		int current3;
		/// <summary>
		/// Parent type whose sub types are listed in the type box, or -1 for the root.
		/// ChoiceSelected moves it down one level and Cancel moves it back up.
		/// </summary>
		int currentParentType;
		
		/// <summary>
		/// Maps a parent type ID to the last index selected under it, so leaving a sub type level
		/// and entering it again restores the cursor. The root level is stored under -1.
		/// </summary>
		Dictionary<int, int> lastTypeSelection;
		/// <summary>
		/// Entries of the selected type, filled by CreateBestiaryChoices. A null at the selected
		/// index is handled as the back choice.
		/// </summary>
		List<BestiaryEntry> entries;

		#endregion
		
		#region --- Inherited ---
		
		/// <summary>
		/// Sets the deprecated data values.
		/// </summary>
		/// <param name="data">The data.</param>
		public override void SetData(DataObject data)
		{
			// Runs the base upgrade first, then maps old keys onto the current settings.
			base.SetData(data);

			// The old showTypeBox flag becomes typeDisplay: true gives GUIBox, otherwise
			// mergeTypes gives Merged, otherwise typeTabs gives Tabs, and if none of these is set
			// the result is None.
			if(data.Contains<bool>("showTypeBox"))
			{
				bool show = false;
				data.Get("showTypeBox", ref show);
				if(show)
				{
					this.typeDisplay = MenuTypeDisplay.GUIBox;
				}
				else
				{
					bool merge = false;
					data.Get("mergeTypes", ref merge);
					if(merge)
					{
						this.typeDisplay = MenuTypeDisplay.Merged;
					}
					else
					{
						bool tabs = false;
						data.Get("typeTabs", ref tabs);
						if(tabs)
						{
							this.typeDisplay = MenuTypeDisplay.Tabs;
						}
						else
						{
							this.typeDisplay = MenuTypeDisplay.None;
						}
					}
				}
			}
			// The old back-button keys are only moved when addBackType exists in the data. The
			// entry list's back button is upgraded from its own old keys in the same step.
			if(data.Contains<bool>("addBackType"))
			{
				this.typeBackButton.DataUpgrade(data, "addBackType", "backFirstType");
				this.backButton.DataUpgrade(data, "addBack", "backFirst");
			}
			// A fresh ContentButton is built from the old array, but only when addAllTypeChoice is
			// already set and the array is present.
			if(this.addAllTypeChoice && data.ContainsArray<DataObject>("allTypeButton"))
			{
				this.allTypeButton = new MivoDor.ContentButton();
				allTypeButton.DataUpgrade(data.GetFileArray("allTypeButton"));
			}
		}
		
		/// <summary>
		/// Tells the menu framework that this part's type selection refers to combatant types.
		/// </summary>
		public override ORKDataType TypeDataType
		{
			get
			{
				return ORKDataType.CombatantTypes;
			}
		}

		#endregion

		#region --- IChoice ---

		/// <summary>
		/// Only the entry box gets an OK button from this part.
		/// </summary>
		public bool ShowOKButton(GUIBox origin)
		{
			return (this.box3 == origin);
		}

		/// <summary>
		/// This part never asks for a Cancel button; canceling still works through Canceled.
		/// </summary>
		public bool ShowCancelButton(GUIBox origin)
		{
			return false;
		}

		public bool IsOKButtonActive(GUIBox origin)
		{
			return true;
		}

		public bool IsCancelButtonActive(GUIBox origin)
		{
			return true;
		}

		#endregion

		#region --- IMenuPart ---
		
		/// <summary>
		/// The part accepts control whenever any of its boxes is open.
		/// </summary>
		public override bool Controlable
		{
			get
			{
				return this.IsOpened;
			}
		}
		
		/// <summary>
		/// True if at least one of the three boxes exists and is open.
		/// </summary>
		public override bool IsOpened
		{
			get
			{
				return ((this.box != null && this.box.IsOpened) ||
					(this.box2 != null && this.box2.IsOpened) ||
					(this.box3 != null && this.box3.IsOpened));
			}
		}
		
		/// <summary>
		/// Closed only when all three box fields are null. Closed(origin) clears them on Exit
		/// closing, and Close(true) clears them at once.
		/// </summary>
		public override bool IsClosed
		{
			get
			{
				return (this.box == null && this.box2 == null && this.box3 == null);
			}
		}

		/// <summary>
		/// Ticks this choice.
		/// </summary>
		public bool Tick(GUIBox origin)
		{
			//type keys
			if(this.useTypeKeys)
			{
				//next
				if(ORK.InputKeys.Get(this.nextTypeKey).GetButton())
				{
					// Type keys are checked before anything else, so they take priority in every
					// box. Returning true consumes the input for this tick.
					this.ChangeTypeKey(1, origin);
					return true;
				}
				//prev
				if(ORK.InputKeys.Get(this.prevTypeKey).GetButton())
				{
					this.ChangeTypeKey(-1, origin);
					return true;
				}
			}
			//in entry box
			if(this.box3 == origin)
			{
				//entry navigation keys
				if(this.useEntryNavigationKeys)
				{
					//change next
					if(ORK.InputKeys.Get(this.nextEntryKey).GetButton())
					{
						// Entry keys only work while the tick comes from the entry box.
						this.ChangeEntryKey(1, origin);
						return true;
					}
					//change prev
					if(ORK.InputKeys.Get(this.prevEntryKey).GetButton())
					{
						this.ChangeEntryKey(-1, origin);
						return true;
					}
				}
				//use page keys
				if(this.entryInfo.pageKeys.UsePageKeys(origin, this.entryInfo.page.Length,
					this.ChangeEntryPage))
				{
					return true;
				}
			}
			return false;
		}
		
		/// <summary>
		/// No input is handled while a box is unfocused.
		/// </summary>
		public bool UnfocusedTick(GUIBox origin)
		{
			return false;
		}

		/// <summary>
		/// No input is handled while the part is not controllable.
		/// </summary>
		public bool NotControlableTick(GUIBox origin)
		{
			return false;
		}

		#region Tick Methods

		private void ChangeTypeKey(int change, GUIBox origin)
		{
			// The audio plays on every type key press, even when nothing is shown for the type.
			origin.Audio.Play(this.typeKeysAudioType);
			// In GUIBox mode the type box selection wraps around. For example, with 3 choices and
			// current 2, a change of +1 gives 3, which resets to 0; a change of -1 from 0 gives 2.
			if((MenuTypeDisplay.GUIBox == this.typeDisplay))
			{
				int choice = this.current + change;
				if(choice < 0)
				{
					choice = this.typeChoice.Length - 1;
				}
				else if(choice >= this.typeChoice.Length)
				{
					choice = 0;
				}
				if(this.box != null)
				{
					// The new index is written to the type box content.
					this.box.Content.Selection = choice;
				}
				// The bestiary list is only rebuilt here when the key was pressed in the list box.
				if(this.box2 == origin)
				{
					this.ShowBestiary(false);
				}
			}
			else if(this.box2 == origin)
			{
				// In the other modes the type list is rebuilt first, so stepping uses the current
				// set of types. This is only done when the key comes from the list box.
				this.CreateTypeList();
				if(MenuTypeDisplay.Tabs == this.typeDisplay)
				{
					// Tabs mode steps the tab index current over combatantTypes and wraps it at
					// both ends.
					this.current += change;
					if(this.current < 0)
					{
						this.current = this.combatantTypes.Count - 1;
					}
					else if(this.current >= this.combatantTypes.Count)
					{
						this.current = 0;
					}
				}
				else
				{
					// None and Merged modes look up the position of tmpTypeID, or use 0 if it is
					// absent, then step and wrap it. For example, with types [4, 7, 9] and
					// tmpTypeID 9, a change of +1 gives 3, which wraps to 0, so tmpTypeID becomes
					// 4.
					int cmp = 0;
					for(int i = 0; i < this.combatantTypes.Count; ++i)
					{
						if(this.combatantTypes[i] == this.tmpTypeID)
						{
							cmp = i;
							break;
						}
					}
					cmp += change;
					if(cmp < 0)
					{
						cmp = this.combatantTypes.Count - 1;
					}
					else if(cmp >= this.combatantTypes.Count)
					{
						cmp = 0;
					}
					
					// The range check guards against an empty list, where cmp is 0 or -1 and
					// -1 is stored instead.
					this.tmpTypeID = (cmp >= 0 && cmp < this.combatantTypes.Count ? 
						this.combatantTypes[cmp] : -1);
				}
				// Redraws the list with the newly chosen type.
				this.ShowBestiary(false);
			}
		}

		private void ChangeEntryKey(int change, GUIBox origin)
		{
			// With one entry or none there is nothing to step to, so no sound plays.
			if(this.entries.Count > 1)
			{
				origin.Audio.Play(this.entryNavigationAudioType);
				// Without Keep Page, every entry change starts again at page 0.
				if(!this.entryNavigationKeepPage)
				{
					this.current3 = 0;
				}
				// Wraps current2 over all entries. For example, with 3 entries and current2 2, a
				// change of +1 gives 0.
				this.current2 += change;
				if(this.current2 < 0)
				{
					this.current2 = this.entries.Count - 1;
				}
				else if(this.current2 >= this.entries.Count)
				{
					this.current2 = 0;
				}
				// A null slot is skipped by stepping again in the same direction. For example,
				// with entries [A, B, null] and current2 1, +1 lands on the null, recurses, and
				// reaches A at index 0.
				if(this.entries[this.current2] == null)
				{
					this.ChangeEntryKey(change, origin);
				}
				else
				{
					this.ShowEntry(false);
				}
			}
		}

		/// <summary>
		/// Steps the entry page and wraps it. For example, with 3 pages and current3 0, a change of
		/// -1 gives 2. The entry box is then redrawn.
		/// </summary>
		private void ChangeEntryPage(int change)
		{
			this.current3 += change;
			if(this.current3 < 0)
			{
				this.current3 = this.entryInfo.page.Length - 1;
			}
			else if(this.current3 >= this.entryInfo.page.Length)
			{
				this.current3 = 0;
			}
			this.ShowEntry(false);
		}

		#endregion
		
		#endregion

		#region --- IChoiceSimple ---

		void CreateTypeList()
		{
			// Set when the list came from availableTypeID. It switches the root-level pruning to
			// check sub types against the configured IDs.
			bool setForced = false;
			if(this.allTypes)
			{
				if(this.showEmptyTypes)
				{
					// With all types and empty types shown, every type index from 0 to
					// ORK.CombatantTypes.Count - 1 is listed.
					this.combatantTypes = new List<int>();
					for(int n = 0; n < ORK.CombatantTypes.Count; ++n)
					{
						this.combatantTypes.Add(n);
					}
				}
				else
				{
					// Otherwise the bestiary supplies only types that have entries. It is passed
					// currentParentType in GUIBox mode or when merging sub types, and -2 in every
					// other case.
					this.combatantTypes = ORK.Game.Bestiary.GetCombatantTypes(
						(MenuTypeDisplay.GUIBox == this.typeDisplay || this.mergeSubTypes) ?
						this.currentParentType : -2);
				}
			}
			else
			{
				if(this.showEmptyTypes)
				{
					// With empty types shown, the configured IDs are copied as they are, in
					// configured order.
					this.combatantTypes = new List<int>(this.availableTypeID);
				}
				else
				{
					this.combatantTypes = new List<int>();
					for(int i = 0; i < this.availableTypeID.Length; ++i)
					{
						// Keeps only the configured types that the bestiary reports. The first
						// argument is true in GUIBox mode or when merging sub types.
						if(ORK.Game.Bestiary.HasCombatantType(
							(MenuTypeDisplay.GUIBox == this.typeDisplay ||
								this.mergeSubTypes), 
							this.availableTypeID[i], false))
						{
							this.combatantTypes.Add(this.availableTypeID[i]);
						}
					}
				}
				setForced = true;
				// If the current parent is no longer in the configured list, the view returns to
				// root, unless that parent is the configured start parent.
				if(this.currentParentType >= 0)
				{
					bool exists = false;
					for(int i = 0; i < this.combatantTypes.Count; ++i)
					{
						if(this.currentParentType == this.combatantTypes[i])
						{
							exists = true;
						}
					}
					if(!exists &&
						(!this.setStartParentType || this.currentParentType != this.startParentTypeID))
					{
						this.currentParentType = -1;
					}
				}
			}
			
			// At root level in GUIBox mode, types that sit below another listed level are pruned,
			// so only top-level buttons remain.
			if(this.currentParentType == -1)
			{
				//eliminate all available types which are subtypes of another type
				if(MenuTypeDisplay.GUIBox == this.typeDisplay)
				{
					for(int i = 0; i < this.combatantTypes.Count; ++i)
					{
						// IDs below 1 are never pruned by this loop.
						if(this.combatantTypes[i] < 1)
						{
							continue;
						}
						CombatantType compare = ORK.CombatantTypes.Get(this.combatantTypes[i]);
						// For configured lists, a type is removed as soon as it is a sub type of
						// any non-negative configured ID, and the parent check below is skipped.
						if(setForced)
						{
							//all types were setted by 'availableTypes'
							for(int a = 0; a < this.availableTypeID.Length; ++a)
							{
								if(this.availableTypeID[a] >= 0 &&
									compare.IsSubTypeOf(this.availableTypeID[a]))
								{
									// The post-decrement keeps i on the same slot after removal,
									// so the next element is not skipped. The inner loop stops
									// after a removal.
									this.combatantTypes.RemoveAt(i--);
									break;
								}
							}
							continue;
						}
						// At root currentParentType is -1, and the IDs here are at least 1, so the
						// second clause is always true. As a result, any type whose ParentType is
						// not -1 is removed.
						if(compare.ParentType != this.currentParentType &&
							(this.combatantTypes[i] != this.currentParentType ||
							!ORK.Game.Bestiary.HasCombatantType(false, this.currentParentType, false)))
						{
							// The post-decrement keeps i on the same slot after the removal.
							this.combatantTypes.RemoveAt(i--);
						}
					}
				}
			}
			else
			{
				// Inside a parent, the list is filtered when merging sub types unless it came from
				// availableTypeID. Without merging, it is filtered only in GUIBox mode.
				if(this.mergeSubTypes ? !setForced :
					MenuTypeDisplay.GUIBox == this.typeDisplay)
				{
					for(int i = 0; i < this.combatantTypes.Count; ++i)
					{
						CombatantType compare = ORK.CombatantTypes.Get(this.combatantTypes[i]);
						// Keeps the parent itself only when the bestiary has entries for it, and
						// keeps its direct children. Every other type is removed.
						if((compare.ID != this.currentParentType ||
							!ORK.Game.Bestiary.HasCombatantType(false, this.currentParentType, false)) &&
							compare.ParentType != this.currentParentType)
						{
							this.combatantTypes.RemoveAt(i--);
						}
					}
				}
			}
			// Sorting happens before -2 is added, so the 'All' choice stays exactly first or last.
			this.typeSorter.Sort(ref this.combatantTypes, ORKDataType.CombatantTypes);
			
			// 'All' is only offered with allTypes set, and only at the starting level: the start
			// parent if one is set, otherwise root.
			if(this.allTypes && this.addAllTypeChoice && 
				this.currentParentType == (this.setStartParentType ? this.startParentTypeID : -1))
			{
				//using the 'All' choice always
				if(this.allTypeChoiceFirst)
				{
					this.combatantTypes.Insert(0, -2);
				}
				else
				{
					this.combatantTypes.Add(-2);
				}
			}
			// Keeps tmpTypeID if it is still listed. Otherwise it falls back to the first listed
			// ID, which may be -2, or to -1 when the list is empty.
			bool contains = false;
			if(this.tmpTypeID != -1)
			{
				for(int i = 0; i < this.combatantTypes.Count; ++i)
				{
					if(this.combatantTypes[i] == this.tmpTypeID)
					{
						contains = true;
						break;
					}
				}
			}
			if(!contains)
			{
				this.tmpTypeID = (this.combatantTypes.Count > 0 ? 
					this.combatantTypes[0] : -1);
			}
		}
		
		void CreateTypeChoices()
		{
			// Both arrays are cleared first, so without a combatant on the screen they stay null.
			this.typeChoice = null;
			this.typeAction = null;
			if(this.screen.Combatant != null)
			{
				// CreateTypeList runs first so that typeChoice and typeAction are built from the
				// current list.
				this.CreateTypeList();
				List<ChoiceContent> typeList = new List<ChoiceContent>();
				List<int> typeActions = new List<int>();
				for(int i = 0; i < this.combatantTypes.Count; ++i)
				{
					ChoiceContent c = null;
					if(this.combatantTypes[i] == -2)
					{
						// 'All' uses the new-content layout when any listed type has new content.
						if(this.useNewTypeContentLayout &&
							ORK.Game.Bestiary.HasNewCombatantTypes(true, this.combatantTypes))
						{
							c = this.newTypeContentLayout.GetChoiceContent(this.allTypeButton);
						}
						else
						{
							c = this.typeContentLayout.GetChoiceContent(this.allTypeButton);
						}
						// With inactive empty buttons, 'All' can only be used when the bestiary is
						// not empty.
						if(this.showEmptyTypes && !this.activeEmptyTypes)
						{
							c.Active = (!ORK.Game.Bestiary.IsEmpty);
						}
					}
					else
					{
						CombatantType type = ORK.CombatantTypes.Get(this.combatantTypes[i]);
						// A type button is marked as new when the bestiary reports new content for
						// that type.
						if(this.useNewTypeContentLayout &&
							ORK.Game.Bestiary.HasCombatantType(true, this.combatantTypes[i], true))
						{
							c = this.newTypeContentLayout.GetChoiceContent(type);
						}
						else
						{
							c = this.typeContentLayout.GetChoiceContent(type);
						}
						// The active flag uses the same test as the filtering in CreateTypeList.
						if(this.showEmptyTypes && !this.activeEmptyTypes)
						{
							c.Active = ORK.Game.Bestiary.HasCombatantType(
								(MenuTypeDisplay.GUIBox == this.typeDisplay ||
									this.mergeSubTypes), this.combatantTypes[i], false);
						}
						if(this.enableTypeTooltip)
						{
							// The tooltip HUD gets the type and the screen's combatant.
							c.isTooltip = true;
							c.Data = new TooltipHUDWrapper(type, this.screen.Combatant);
						}
					}
					typeList.Add(c);
					// Actions are appended next to their buttons, so each index matches in both
					// arrays.
					typeActions.Add(this.combatantTypes[i]);
				}
				// Only the type box gets a back button; tabs and the other modes do not.
				if(MenuTypeDisplay.GUIBox == this.typeDisplay)
				{
					this.typeBackButton.AddButton(this.typeContentLayout, 
						typeList, typeActions);
				}
				this.typeChoice = typeList.ToArray();
				this.typeAction = typeActions.ToArray();
			}
		}

		void CreateBestiaryChoices()
		{
			// Clears entries and entryChoice so that old entries never carry over.
			this.entries.Clear();
			this.entryChoice = null;
			if(MenuTypeDisplay.Tabs == this.typeDisplay)
			{
				// Tabs are built from typeChoice, so the type choices are rebuilt before the list
				// is filled.
				this.CreateTypeChoices();
			}
			// With types in a box or tabs, the selected action decides the content: a type ID
			// loads that type, -2 loads every type through -1, and any other action leaves the
			// list empty.
			if((MenuTypeDisplay.GUIBox == this.typeDisplay ||
				MenuTypeDisplay.Tabs == this.typeDisplay) &&
				this.current >= 0 && this.current < this.typeAction.Length)
			{
				if(this.typeAction[this.current] >= 0)
				{
					ORK.Game.Bestiary.GetEntriesByType(
						this.mergeSubTypes, this.typeAction[this.current], ref this.entries);
				}
				else if(this.typeAction[this.current] == -2)
				{
					ORK.Game.Bestiary.GetEntriesByType(
						this.mergeSubTypes, -1, ref this.entries);
				}
			}
			else if(MenuTypeDisplay.Merged == this.typeDisplay || 
				(MenuTypeDisplay.None == this.typeDisplay && this.tmpTypeID == -2))
			{
				if(this.allTypes)
				{
					ORK.Game.Bestiary.GetEntriesByType(
						this.mergeSubTypes, -1, ref this.entries);
				}
				else
				{
					if(this.combatantTypes != null)
					{
						for(int i = 0; i < this.combatantTypes.Count; ++i)
						{
							ORK.Game.Bestiary.GetEntriesByType(
								this.mergeSubTypes, this.combatantTypes[i], ref this.entries);
						}
					}
				}
			}
			else if(this.tmpTypeID != -1)
			{
				ORK.Game.Bestiary.GetEntriesByType(
					this.mergeSubTypes, this.tmpTypeID, ref this.entries);
			}
			List<ChoiceContent> list = new List<ChoiceContent>();
			if(this.entries.Count > 0)
			{
				// Entries are sorted before buttons are built, so the list order follows
				// bestiarySorter.
				this.bestiarySorter.Sort(ref this.entries);
				for(int i = 0; i < this.entries.Count; ++i)
				{
					if(this.entries[i] != null)
					{
						// The new-content layout needs both the new flag and statusChanged on the
						// entry.
						ChoiceContent c =
							(this.useNewEntryContentLayout &&
								this.entries[i].IsNewContent &&
								this.entries[i].statusChanged ?
							this.newEntryContentLayout.GetChoiceContent(this.entries[i]) :
							this.bestiaryContentLayout.GetChoiceContent(this.entries[i]));
						if(this.showBestiaryPortrait)
						{
							// The portrait is looked up through the combatant data that has the
							// entry's ID.
							c.portrait = ORK.Combatants
								.Get(this.entries[i].ID)
								.GetPortrait(0, this.bestiaryPortraitType);
						}
						list.Add(c);
					}
				}
			}
			// The back button receives the entries list as well as the buttons, and is added even
			// when the list is empty.
			this.backButton.AddButton(this.bestiaryContentLayout, list, this.entries);
			this.entryChoice = list.ToArray();
		}
		
		void ShowDescription(GUIBox origin)
		{
			// Type box: the description carries the CombatantType for real type IDs. 'All' and
			// back actions carry null.
			if(this.box == origin)
			{
				if(this.typeChoice != null && this.current >= 0 && this.current < this.typeChoice.Length)
				{
					this.screen.ShowDescription(this.typeChoice[this.current].description,
						this.typeChoice[this.current].Content.text, 
						this.typeAction[this.current] >= 0 ? 
						ORK.CombatantTypes.Get(this.typeAction[this.current]) : null);
				}
				else
				{
					this.screen.ShowDescription("", "", null);
				}
			}
			else if(this.box2 == origin)
			{
				// List box: the description carries the entry at current2.
				if(this.entryChoice != null && this.current2 >= 0 && this.current2 < this.entryChoice.Length)
				{
					this.screen.ShowDescription(this.entryChoice[this.current2].description,
						this.entryChoice[this.current2].Content.text, 
						this.entries[this.current2]);
				}
				else
				{
					// Empty description when the index is out of range or there are no choices.
					this.screen.ShowDescription("", "", null);
				}
			}
		}
		
		public override bool ShowFirstDescription()
		{
			// Only a focused box with a valid selection produces a description; otherwise false is
			// returned.
			if(this.box != null && this.box.Focused &&
				this.typeChoice != null && this.current >= 0 && this.current < this.typeChoice.Length)
			{
				this.ShowDescription(this.box);
				return true;
			}
			else if(this.box2 != null && this.box2.Focused &&
				this.entryChoice != null && this.current2 >= 0 && this.current2 < this.entryChoice.Length)
			{
				this.ShowDescription(this.box2);
				return true;
			}
			return false;
		}
		
		public override bool FocusFirst()
		{
			// Focus goes to the first existing box, in the order type box, list box, entry box.
			if(this.box != null)
			{
				this.box.SetFocus();
			}
			else if(this.box2 != null)
			{
				this.box2.SetFocus();
			}
			else if(this.box3 != null)
			{
				this.box3.SetFocus();
			}
			else return false; // nothing focused
			return true; //focus has changed
		}

		public override bool IsFocused()
		{
			// True if any of the three boxes has focus.
			return (this.box != null && this.box.Focused)
				|| (this.box2 != null && this.box2.Focused)
				|| (this.box3 != null && this.box3.Focused);
		}

		public override void Refresh()
		{
			// Clears the refresh flag first, so a change raised while rebuilding can mark it
			// again.
			base.markRefresh = false;
			//we refresh only the types (entry list if none is displayed)
			if(GUIBox.IsActive(this.box))
			{
				//displaying types
				this.ShowTypes();
			}
			else
			{
				// Without an active type box, only the type list is rebuilt, which keeps tmpTypeID
				// valid for the list and title.
				this.CreateTypeList();
			}
			//if the bestiary box is present, we refresh it
			if(GUIBox.IsActive(this.box2))
			{
				this.ShowBestiary(false);
			}
			if(GUIBox.IsActive(this.box3))
			{
				this.ShowEntry(false);
			}
		}

		/// <summary>
		/// Displays this MenuPart on the specified screen.
		/// </summary>
		/// <param name="s">The screen where this MenuPart gets displayed.</param>
		public override void Show(Menu.MenuScreen s)
		{
			this.screen = s;

			// The list is built with the old parent value, and then the parent is reset to the
			// start level. Show() rebuilds the list again through the show methods.
			this.CreateTypeList();
			this.currentParentType = this.setStartParentType ? this.startParentTypeID : -1;

			// In 'Same' mode the serialized box ID is overwritten, so the list box opens with the
			// entry box's GUI box. The type box ID is then copied the same way.
			if(MenuBoxDisplay.Same == this.displayText)
			{
				this.guiBoxID2 = this.guiBoxID3;
			}
			if(MenuTypeDisplay.GUIBox == this.typeDisplay &&
				MenuBoxDisplay.Same == this.display)
			{
				this.guiBoxID = this.guiBoxID2;
			}

			// MarkRefresh is subscribed here and removed in Close, so each Show must be matched by
			// a Close.
			ORK.Game.Bestiary.Changed += this.MarkRefresh;
			this.Show();
		}
		
		public override void Close(bool closeImmediately)
		{
			ORK.Game.Bestiary.Changed -= this.MarkRefresh;
			// An immediate close ends each active box and clears its field. Otherwise the box
			// fades out with Exit, and Closed clears the field afterwards.
			if(GUIBox.IsActive(this.box))
			{
				if(closeImmediately)
				{
					this.box.SetOutDone();
					this.box = null;
				}
				else
				{
					this.box.InitOut(GUIBoxClosingBehaviour.Exit);
				}
			}
			if(GUIBox.IsActive(this.box2))
			{
				if(closeImmediately)
				{
					this.box2.SetOutDone();
					this.box2 = null;
				}
				else
				{
					this.box2.InitOut(GUIBoxClosingBehaviour.Exit);
				}
			}
			if(GUIBox.IsActive(this.box3))
			{
				if(closeImmediately)
				{
					this.box3.SetOutDone();
					this.box3 = null;
				}
				else
				{
					this.box3.InitOut(GUIBoxClosingBehaviour.Exit);
				}
			}
		}

		public override void ResetSelection()
		{
			// Resets the type, entry and page indices.
			this.current = 0;
			this.current2 = 0;
			this.current3 = 0; // entry page
		}
		
		#endregion

		#region --- Methods ---

		public void Show()
		{
			// Without Remember Selection, every showing starts at the first type, entry and page.
			if(!this.screen.RememberSelection)
			{
				this.current = 0;
				this.current2 = 0;
				this.current3 = 0; // entry page
			}
			if(MenuTypeDisplay.GUIBox == this.typeDisplay)
			{
				// In GUIBox mode the type box opens first and gets focus; SelectionChanged then
				// fills the other boxes.
				this.ShowTypes();
				this.box.SetFocus();
				this.SelectionChanged(this.current, this.box);
			}
			else
			{
				// In the other modes there is no type box, so the list box opens focused.
				this.ShowBestiary(true);
				this.box2.SetFocus();
				this.SelectionChanged(this.current2, this.box2);
			}
		}

		public void FocusGained(GUIBox origin)
		{
			// Bestiary changes are checked each time a box gains focus.
			ORK.Game.Bestiary.CheckDataChanged();
			if(this.box == origin && GUIBox.IsActive(this.box))
			{
				//gained focus
				this.ShowDescription(origin);

				//close other boxes
				if(MenuBoxDisplay.Sequence == this.display)
				{
					//close bestiary and entry
					if(GUIBox.IsActive(this.box2))
					{
						this.box2.InitOut(GUIBoxClosingBehaviour.None);
					}
					if(GUIBox.IsActive(this.box3))
					{
						this.box3.InitOut(GUIBoxClosingBehaviour.None);
					}
				}
				// An open entry box is handled by the list-to-entry mode. In 'Same' mode the box
				// turns back into the list box. Sequence mode closes it. In One mode it closes
				// with Root, and Closed then reopens it unfocused and focuses the type box. Multi
				// mode leaves it open.
				if(GUIBox.IsActive(this.box3))
				{
					//close entry
					if(MenuBoxDisplay.Same == this.displayText)
					{
						this.box2 = this.box3;
						this.box3 = null;
						this.ShowBestiary(false);
					}
					else if(MenuBoxDisplay.Sequence == this.displayText)
					{
						this.box3.InitOut(GUIBoxClosingBehaviour.None);
					}
					else if(MenuBoxDisplay.One == this.displayText)
					{
						this.box3.InitOut(GUIBoxClosingBehaviour.Root);
					}
				}
			}
			else if(this.box2 == origin && GUIBox.IsActive(this.box2))
			{
				//gained focus
				this.ShowDescription(origin);
				//unmark new content
				this.UnmarkView();
				// Focusing the list clears the new marks on all shown entries and on the selected
				// one.
				this.UnmarkSelection();

				//close other boxes
				if(MenuBoxDisplay.Sequence == this.displayText && 
					GUIBox.IsActive(this.box3))
				{
					// In Sequence mode the entry box only stays open while it is being used.
					this.box3.InitOut(GUIBoxClosingBehaviour.None);
				}
			}
		}
		
		public void FocusLost(GUIBox origin)
		{
		}

		public void OutOfBoxClick(GUIBox origin)
		{
		}

		#region -------- Show methods --------
		
		void ShowTypes()
		{
			this.CreateTypeChoices();
			//create box
			if((this.box == null || this.box.IsClosing) || this.box.IsClosed)
			{
				this.box = ORK.GUIBoxes.Create(this.guiBoxID);
				this.box.inPause = this.screen.pauseGame;
				this.box.InitIn();
			}
			// current is clamped so that a shorter rebuilt list cannot leave it past the end.
			ValueHelper.Limit(ref this.current, 0, this.typeChoice.Length - 1);
			// Content is only replaced when it is not a DialogueContent, for example when the box
			// object came from the entry box. Otherwise it is updated in place.
			if(this.box.Content == null || 
				!(this.box.Content is DialogueContent))
			{
				//create content
				this.box.Content = 
					new DialogueContent("", 
					this.useTypeTitle ? this.typeTitle[ORK.Game.Language] : "", 
					this.typeChoice, this, this.current);
				(this.box.Content as DialogueContent).Header = 
					this.typeHeaderTexts.GetContent();
			}
			else
			{
				(this.box.Content as DialogueContent).Update("",
					this.useTypeTitle ? this.typeTitle[ORK.Game.Language] : "", 
					this.typeChoice, this.current, null, false);
				(this.box.Content as DialogueContent).Header = 
					this.typeHeaderTexts.GetContent();
			}
			// Only a focused type box passes its selection on; in Multi mode this refreshes the
			// list box.
			if(this.box.Focused)
			{
				this.SelectionChanged(this.current, this.box);
			}
		}

		void ShowBestiary(bool openFocused)
		{
			// Entries are built before any box is touched, so the list, title and entry box all
			// read the same data.
			this.CreateBestiaryChoices();
			// In Multi and Sequence modes the type box must stay visible next to the list, so it
			// is reopened when it is not active.
			if(MenuTypeDisplay.GUIBox == this.typeDisplay &&
				!GUIBox.IsActive(this.box) &&
				(MenuBoxDisplay.Multi == this.display || 
					MenuBoxDisplay.Sequence == this.display))
			{
				//also showing types
				this.ShowTypes();
			}
			//create box
			if((this.box2 == null || this.box2.IsClosing) || this.box2.IsClosed)
			{
				this.box2 = ORK.GUIBoxes.Create(this.guiBoxID2);
				this.box2.inPause = this.screen.pauseGame;
				// openFocused is only applied to a newly created box.
				this.box2.openFocused = openFocused;
				this.box2.InitIn();
			}
			// With no choices the selection resets to 0; otherwise it is clamped to the new
			// length.
			if(this.entryChoice == null)
			{
				this.current2 = 0;
			}
			else
			{
				ValueHelper.Limit(ref this.current2, 0, this.entryChoice.Length - 1);
			}
			if(this.box2.Content == null || 
				!(this.box2.Content is DialogueContent))
			{
				//create content
				this.box2.Content = 
					new DialogueContent("", this.GetTitle(), this.entryChoice, this, 
					this.current2);
				(this.box2.Content as DialogueContent).Header = 
					this.headerTexts.GetContent();
			}
			else
			{
				(this.box2.Content as DialogueContent)
					.Update("", this.GetTitle(), this.entryChoice, 
					this.current2, null, false);
				(this.box2.Content as DialogueContent).Header = 
					this.headerTexts.GetContent();
			}
			// Tabs show the type buttons, with current as the active tab.
			if(MenuTypeDisplay.Tabs == this.typeDisplay)
			{
				this.box2.Content.SetTabs(this.typeChoice, this.current);
			}
			// In Multi mode the entry box follows the list, so it is rebuilt here.
			if(MenuBoxDisplay.Multi == this.displayText)
			{
				this.ShowEntry(false);
			}
			// Only a focused list clears new marks and passes on its selection.
			if(this.box2.Focused)
			{
				this.UnmarkView();
				this.SelectionChanged(this.current2, this.box2);
			}
		}

		string GetTitle()
		{
			if(this.useTitle)
			{
				// With types in a box or tabs, %n becomes the selected button's text, which
				// includes the 'All' button; a back action falls through to the next branch. For
				// example, the title "Bestiary: %n" with "Beasts" selected gives "Bestiary:
				// Beasts".
				if((MenuTypeDisplay.GUIBox == this.typeDisplay ||
					MenuTypeDisplay.Tabs == this.typeDisplay) &&
					(this.typeChoice != null && this.current >= 0 && this.current < this.typeChoice.Length) &&
					!(this.typeAction[this.current] == -1))
				{
					return this.title[ORK.Game.Language]
						.Replace("%n", this.typeChoice[this.current].Content.text);
				}
				else
				{
					// In None mode the name comes from tmpTypeID: 'All' uses the button name, and
					// a real ID uses the type name.
					if(this.typeDisplay == MenuTypeDisplay.None)
					{
						if(this.tmpTypeID == -2 && this.addAllTypeChoice)
						{
							return this.title[ORK.Game.Language]
								.Replace("%n", this.allTypeButton.button[ORK.Game.Language].GetName());
						}
						if(this.tmpTypeID >= 0)
						{
							return this.title[ORK.Game.Language]
								.Replace("%n", ORK.CombatantTypes.GetName(this.tmpTypeID));
						}
					}
					// In every other case, including Merged mode, %n is removed.
					return this.title[ORK.Game.Language].Replace("%n", "");
				}
			}
			return "";
		}
		
		void ShowEntry(bool openFocused)
		{
			// With Close Type Box set, any active type box fades out as soon as an entry is shown.
			if(GUIBox.IsActive(this.box) && this.closeTypeBox)
			{
				this.box.InitOut(GUIBoxClosingBehaviour.None);
			}

			//create box
			if((this.box3 == null || this.box3.IsClosing) || this.box3.IsClosed)
			{
				this.box3 = ORK.GUIBoxes.Create(this.guiBoxID3);
				this.box3.inPause = this.screen.pauseGame;
				this.box3.openFocused = openFocused;
				this.box3.InitIn();
			}

			// The combatant stays null when there is no valid non-null entry at current2, and the
			// page is built from null.
			Combatant c = null;
			if(this.entries.Count > 0 &&
				this.current2 >= 0 && this.current2 < this.entries.Count &&
				this.entries[this.current2] != null)
			{
				c = this.entries[this.current2].GetCombatant();
			}

			// The page is created when the content is not BestiaryHUDContent, for example when the
			// box object came from the list. Otherwise it is updated in place. A portrait type of
			// -1 means no portrait.
			if(this.box3.Content == null || 
				!(this.box3.Content is BestiaryHUDContent))
			{
				//create content
				this.box3.Content =
					this.entryInfo.GetBestiaryPage(
						this, c,
						(this.showEntryPortrait ? this.entryPortraitType : -1),
						this.current3,
						((this.showOkButton || this.showCancelButton)));
			}
			else
			{
				//update content
				this.entryInfo.UpdateBestiaryPage(
					this.box3.Content as BestiaryHUDContent,
					this, c,
					(this.showEntryPortrait ? this.entryPortraitType : -1),
					this.current3);
			}
		}

		#endregion

		#endregion
		#region --- IMultiBoxMenuPart ---

		public void Closed(GUIBox origin)
		{
			// Exit closing comes from Close, so the box field is only cleared and nothing else
			// opens.
			if(GUIBoxClosingBehaviour.Exit == origin.closingBehaviour)
			{
				//box, box2 or box3 removed
				if(this.box == origin)
				{
					this.box = null;
				}
				else if(this.box2 == origin)
				{
					this.box2 = null;
				}
				else if(this.box3 == origin)
				{
					this.box3 = null;
				}
			}
			else
			{
				if(this.box == origin)
				{
					//type box closed
					this.box = null;
					// Default closing of the type box in One mode comes from ChoiceSelected, and
					// the list then opens focused.
					if(GUIBoxClosingBehaviour.Default == origin.closingBehaviour)
					{
						//input closing of type box
						if(MenuBoxDisplay.One == this.display)
						{
							//show bestiary
							this.ShowBestiary(true);
							this.box2.SetFocus();
							this.SelectionChanged(this.current2, this.box2);
						}
					}
				}
				else if(this.box2 == origin)
				{
					//bestiary box closed
					this.box2 = null;
					// Default closing of the list in One mode comes from ChoiceSelected, and the
					// entry box then opens.
					if(GUIBoxClosingBehaviour.Default == origin.closingBehaviour)
					{
						//input closing of bestiary box
						if(MenuBoxDisplay.One == this.displayText)
						{
							//show entry box
							this.ShowEntry(true);
						}
					}
					else if(GUIBoxClosingBehaviour.Cancel == origin.closingBehaviour)
					{
						//auto closing of bestiary box, by back, for example
						if(MenuTypeDisplay.GUIBox == this.typeDisplay &&
							MenuBoxDisplay.One == this.display)
						{
							//show type box
							this.ShowTypes();
						}
					}
				}
				else if(this.box3 == origin)
				{
					//entry box closed
					this.box3 = null;
					// In One mode, Root closing (from FocusGained) reopens the entry box unfocused
					// and gives focus to the type box. Cancel closing reopens the list focused.
					if(MenuBoxDisplay.One == this.displayText)
					{
						if(GUIBoxClosingBehaviour.Root == origin.closingBehaviour)
						{
							this.ShowEntry(false);
							if(this.box != null)
							{
								this.box.SetFocus();
							}
						}
						else if(GUIBoxClosingBehaviour.Cancel == origin.closingBehaviour)
						{
							//input closing of entry box, quit showing the entries
							this.ShowBestiary(true);
							this.box2.SetFocus();
							this.SelectionChanged(this.current2, this.box2);
						}
					}
				}
			}
		}

		#endregion

		#region --- IPartMenuPart ---

		public override void CombatantChoiceClosed(bool canceled)
		{
			// Any change of the combatant choice leads to a full refresh.
			this.MarkRefresh();
		}

		public override void ChangeCombatant(Combatant old)
		{
		}

		#endregion

		#region --- IChoice, IChoiceSimple ---

		public void ChoiceSelected(int index, GUIBox origin)
		{
			//is in type box
			if(this.box == origin && this.typeChoice != null &&
				index >= 0 && index < this.typeChoice.Length)
			{
				// SelectionChanged runs only when the index changed, which keeps lastTypeSelection
				// and the other boxes up to date.
				if(this.current != index)
				{
					this.SelectionChanged(index, origin);
				}
				this.current = index;

				// A -1 action works like canceling: it moves up one level or closes the screen.
				if(this.typeAction[this.current] == -1)
				{
					//go back
					this.Cancel(this.box);
				}
				else
				{
					//enter parent type?
					CombatantType compareType =
						(!this.mergeSubTypes && this.typeAction[this.current] != -2 ? 
						ORK.CombatantTypes.Get(this.typeAction[this.current]) : null);
					if(compareType != null && compareType.ID != this.currentParentType &&
						compareType.HasSubTypes())
					{
						//redisplaying
						this.currentParentType = compareType.ID;
						if(this.lastTypeSelection.ContainsKey(this.currentParentType))
						{
							this.current = this.lastTypeSelection[this.currentParentType];
						}
						else
						{
							this.current = 0;
						}
						this.ShowTypes();
					}
					else
					{
						//goto entries
						if(this.display == MenuBoxDisplay.Same)
						{
							//move box
							this.box2 = this.box;
							this.box = null;
							this.ShowBestiary(true);
							this.box2.SetFocus();
							this.SelectionChanged(this.current2, this.box2);
						}
						else if(MenuBoxDisplay.One == this.display)
						{
							this.box.InitOut();
						}
						else if(MenuBoxDisplay.Multi == this.display)
						{
							this.box2.SetFocus();
							this.SelectionChanged(this.current2, this.box2);
						}
						else if(MenuBoxDisplay.Sequence == this.display)
						{
							//show entries
							this.ShowBestiary(true);
							this.box2.SetFocus();
							this.SelectionChanged(this.current2, this.box2);
						}
					}
				}
			}
			//is bestiary entry
			else if(this.box2 == origin &&
				this.entryChoice != null && 
				index >= 0 && index < this.entryChoice.Length)
			{
				this.current2 = index;

				// A null entry is the back choice.
				if(this.entries[this.current2] == null)
				{
					this.Cancel(this.box2);
				}
				else
				{
					// These branches match the type box ones: 'Same' moves the box, One fades the
					// list out (and the type box too with Close Type Box), Multi focuses the entry
					// box that SelectionChanged keeps current, and Sequence opens the entry box.
					if(this.displayText == MenuBoxDisplay.Same)
					{
						//move box
						this.box3 = this.box2;
						this.box2 = null;
						this.ShowEntry(true);
					}
					else if(MenuBoxDisplay.One == this.displayText)
					{
						this.box2.InitOut();
						if(this.closeTypeBox &&
							GUIBox.IsActive(this.box))
						{
							this.box.InitOut(GUIBoxClosingBehaviour.None);
						}
					}
					else if(MenuBoxDisplay.Multi == this.displayText)
					{
						this.box3.SetFocus();
					}
					else if(MenuBoxDisplay.Sequence == this.displayText)
					{
						//show entries
						this.ShowEntry(true);
					}
				}
			}
			//is in entry box
			else if(this.box3 == origin)
			{
				//use key for next page when accepting
				if(this.entryInfo.pageKeys.acceptNext)
				{
					this.ChangeEntryPage(1);
				}
			}
		}

		public void SelectionChanged(int index, GUIBox origin)
		{
			//is type box
			if(this.box == origin)
			{
				this.current = index;
				this.ShowDescription(origin);

				// The index is stored under the current parent, for Cancel and ChoiceSelected to
				// restore later.
				if(this.lastTypeSelection.ContainsKey(this.currentParentType))
				{
					this.lastTypeSelection[this.currentParentType] = this.current;
				}
				else
				{
					this.lastTypeSelection.Add(this.currentParentType, this.current);
				}

				// In Multi mode the list follows the cursor. In Sequence mode the list is only
				// refreshed when it is already open.
				if(MenuBoxDisplay.Multi == this.display)
				{
					this.ShowBestiary(false);
				}
				else if(MenuBoxDisplay.Sequence == this.display)
				{
					//check for type selection change
					if(GUIBox.IsActive(this.box2))
					{
						this.ShowBestiary(false);
					}
				}
			}
			//is bestiary box
			else if(this.box2 == origin)
			{
				this.current2 = index;
				this.ShowDescription(origin);

				// Only a focused list clears the new mark of the hovered entry.
				if(this.box2.Focused)
				{
					this.UnmarkSelection();
				}

				// In Multi mode the entry box follows the list cursor.
				if(MenuBoxDisplay.Multi == this.displayText)
				{
					this.ShowEntry(false);
				}
			}
		}
		
		public void TabChanged(int index, GUIBox box)
		{
			// Tabs live in the list box; the tab index is a typeChoice index, so it is stored in
			// current.
			if(this.box2 == box)
			{
				this.current = index;
				this.ShowBestiary(false);
			}
		}

		public void Canceled(GUIBox origin)
		{
			// The cancel sound plays before the shared Cancel logic, which ChoiceSelected also
			// uses without sound.
			origin.Audio.PlayCancel();
			this.Cancel(origin);
		}
		
		private void Cancel(GUIBox origin)
		{
			ORK.Game.Bestiary.CheckDataChanged();
			//is type box
			if(this.box == origin)
			{
				// At the starting level, canceling the type box closes the whole screen.
				if(this.currentParentType == (this.setStartParentType ? this.startParentTypeID : -1))
				{
					this.screen.Close();
				}
				else
				{
					// Otherwise the view moves up to the parent's parent and restores its saved
					// index. For example, with parent 5 whose ParentType is 2, it shows the level
					// under 2 and selects lastTypeSelection[2], or 0 if nothing is saved.
					this.currentParentType = ORK.CombatantTypes.Get(this.currentParentType).ParentType;
					
					if(this.lastTypeSelection.ContainsKey(this.currentParentType))
					{
						this.current = this.lastTypeSelection[this.currentParentType];
					}
					else
					{
						this.current = 0;
					}
					this.ShowTypes();
				}
			}
			//is bestiary
			else if(this.box2 == origin)
			{
				// Without a type box, canceling the list closes the screen.
				if(MenuTypeDisplay.GUIBox == this.typeDisplay)
				{
					// 'Same' mode moves the box back to the type field and closes the entry box.
					// One mode closes the list with Cancel, and Closed reopens the types. Multi
					// mode only moves focus. Sequence mode closes the list and focuses the types.
					if(this.display == MenuBoxDisplay.Same)
					{
						//change box
						this.box = this.box2;
						this.box2 = null;
						this.ShowTypes();
						if(GUIBox.IsActive(this.box3))
						{
							this.box3.InitOut(GUIBoxClosingBehaviour.None);
						}
					}
					else if(MenuBoxDisplay.One == this.display)
					{
						this.box2.InitOut(GUIBoxClosingBehaviour.Cancel);
						if(GUIBox.IsActive(this.box3))
						{
							this.box3.InitOut(GUIBoxClosingBehaviour.None);
						}
					}
					else if(MenuBoxDisplay.Multi == this.display)
					{
						this.box.SetFocus();
					}
					else if(MenuBoxDisplay.Sequence == this.display)
					{
						//close entries
						this.box2.InitOut(GUIBoxClosingBehaviour.None);
						this.box.SetFocus();
					}
				}
				else
				{
					this.screen.Close();
				}
			}
			//is entry box
			else if(this.box3 == origin)
			{
				//close entry box
				if(this.displayText == MenuBoxDisplay.Same)
				{
					//change box
					this.box2 = this.box3;
					this.box3 = null;
					this.ShowBestiary(true);
				}
				else if(MenuBoxDisplay.One == this.displayText)
				{
					this.box3.InitOut(GUIBoxClosingBehaviour.Cancel);
				}
				else if(MenuBoxDisplay.Multi == this.displayText)
				{
					this.box2.SetFocus();
				}
				else if(MenuBoxDisplay.Sequence == this.displayText)
				{
					//close entries
					this.box3.InitOut(GUIBoxClosingBehaviour.None);
					this.box2.SetFocus();
				}
			}
		}

		#endregion
		
		#region --- New Bestiary Entry ---

		void UnmarkView()
		{
			// Does nothing unless the bestiary new-content setting unmarks on view.
			if(!MarkNewContent.Bestiary.IsUnmarkView)
			{
				return;
			}

			// Every shown entry that is new and has statusChanged set is unmarked.
			for(int i = 0; i < this.entries.Count; ++i)
			{
				if(this.entries[i] != null && this.entries[i].IsNewContent &&
					this.entries[i].statusChanged)
				{
					MarkNewContent.Bestiary.UnmarkView(this.entries[i], -1);
				}
			}
		}

		void UnmarkSelection()
		{
			// Unmarks only the selected entry. When that reports a change, the bestiary is marked
			// as changed.
			if(this.entries != null &&  
				this.current2 >= 0 && this.current2 < this.entries.Count &&
				this.entries[this.current2] != null &&
				MarkNewContent.Bestiary.UnmarkSelection(this.entries[this.current2], -1))
			{
				ORK.Game.Bestiary.MarkDataChanged(true);
			}
		}

		#endregion
	}
}
