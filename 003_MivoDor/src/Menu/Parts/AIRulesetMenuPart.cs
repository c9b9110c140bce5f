using System;
using System.Collections.Generic;
using UnityEngine;
using MivoDor.AI;
using MivoDor;
using MivoDor.UI;

namespace MivoDor.Menu.Parts
{
	/// <summary>
	/// AI ruleset menu part.
	/// </summary>
	[ORKEditorHelp("AI Ruleset", "Displays the AI rulesets of a combatant.\n" +
	               "The AI ruleset slots of a combatant are displayed, AI rulesets can be equipped" +
	               " on each slot.", "")]
	public class AIRulesetMenuPart : BaseMenuPart, IChoice, IChoiceSimple, IChoiceDrop, ITabChoice,
		IDragOrigin
	{
		/// <summary>
		/// Indicates whether all AI types are available.
		/// </summary>
		[ORKEditorHelp("All AI Types", "All AI types will be available.\n" +
		               "If disabled, you have to select the AI types that will be available.", "")]
		[ORKEditorInfo("Available AI Types",
			"Define what AI types will be displayed in this menu screen.", "")]
		public bool allTypes = true;
		
		/// <summary>
		/// Merges sub-type AI rulesets together with parent types for display.
		/// </summary>
		[ORKEditorHelp("Merge Sub-Types", "Display all AI rulesets from sub-types of a selected type.\n" +
		               "Only the root parent types (or lowest available types) will be displayed.", "")]
		public bool mergeSubTypes = false;
		
		/// <summary>
		/// Indicates whether tooltips can be displayed for types.
		/// </summary>
		[ORKEditorHelp("Enable Tooltip", "A tooltip HUD can be displayed when the mouse position" +
		               " is over a type menu item.", "")]
		public bool enableTypeTooltip = false;

		/// <summary>
		/// AI type sorter. (when not using display type 'Merged')
		/// </summary>
		public TypeSorter typeSorter = new TypeSorter();
		
		/// <summary>
		/// Indicates whether the start parent type will be defined.
		/// </summary>
		[ORKEditorHelp("Set Start Parent Type", "Set an AI type to be used as start partent type.\n" +
		               "Only sub types of the selected parent type will be displayed.", "")]
		[ORKEditorInfo(separator = true)]
		public bool setStartParentType = false;
		/// <summary>
		/// The start parent type ID.
		/// </summary>
		[ORKEditorHelp("Start Parent Type", "Select the AI type that will be used as start parent type.\n" +
		               "Only sub types of the selected parent type will be displayed.", "")]
		[ORKEditorLayout("setStartParentType", true, endCheckGroup = true)]
		public int startParentTypeID = 0;
		
		/// <summary>
		/// Inidicates whether the 'All' type choice is displayed.
		/// </summary>
		[ORKEditorHelp("Add 'All' Type", "Add an 'All' type choice for all displayed AI types," +
		               " showing all available AI rulesets.", "")]
		[ORKEditorInfo(separator = true)]
		[ORKEditorLayout("allTypes", true, setDefault = true, defaultValue = false)]
		public bool addAllTypeChoice = false;
		/// <summary>
		/// Indicates whether the 'All' button is the first choice.
		/// </summary>
		[ORKEditorHelp("'All' Type First", "The 'All' type choice will be the first" +
		               " choice in the list.", "")]
		[ORKEditorLayout("addAllTypeChoice", true)]
		public bool allTypeChoiceFirst = true;
		/// <summary>
		/// The 'All' ai type button.
		/// </summary>
		[ORKEditorInfo("'All' Type Button", "Define the name, description and icon of" +
		               " the 'All' type button.", "", endFoldout = true)]
		[ORKEditorLayout(endCheckGroup = true, autoInit = true)]
		public ContentButton allTypeButton;
		
		/// <summary>
		/// The IDs of the available AI types.
		/// </summary>
		[ORKEditorHelp("AI Type", "Select the AI type that will be available.", "")]
		[ORKEditorArray(false, "Add AI Type", "Adds an AI type that will be available.", "",
			"Remove", "Removes this AI type.", "", noRemoveCount = 1, isHorizontal = true)]
		[ORKEditorLayout(elseCheckGroup = true, endCheckGroup = true, autoInit = true, autoSize = 1)]
		public int[] availableTypeID;
		
		/// <summary>
		/// Indicates whether the types used to filter the displayed AI Rulesets can be changed using keys.
		/// </summary>
		[ORKEditorHelp("Use Change Keys", "The AI type can be changed by input keys.", "")]
		[ORKEditorInfo("Type Change Keys", "The AI type can be changed by input keys.", "")]
		[ORKEditorLayout("typeDisplay", MenuTypeDisplay.Merged, elseCheckGroup = true,
			setDefault = true, defaultValue = false)]
		public bool useTypeKeys = false;
		/// <summary>
		/// The input key used to select the next AI type.
		/// </summary>
		[ORKEditorHelp("Next Type", "Select the key used to select the next AI type.", "")]
		[ORKEditorInfo(typeOverwrite = ORKDataType.InputKey)]
		[ORKEditorLayout("useTypeKeys", true)]
		public int nextTypeKey = 0;
		/// <summary>
		/// The input key used to select the previous AI type.
		/// </summary>
		[ORKEditorHelp("Previous Type", "Select the key used to select the previous AI type.", "")]
		[ORKEditorInfo(typeOverwrite = ORKDataType.InputKey)]
		public int prevTypeKey = 0;
		/// <summary>
		/// The GUIBox audio type played when using the type input keys.
		/// </summary>
		[ORKEditorHelp("Play Audio", "Select which audio clip of the GUI box will " +
		               "be played when changing the type.", "")]
		[ORKEditorInfo(endFoldout = true, endFolds = 2)]
		[ORKEditorLayout(endCheckGroup = true, endGroups = 2)]
		public GUIBoxAudioType typeKeysAudioType = GUIBoxAudioType.Cursor;
		
		/// <summary>
		/// Defines how the slots and types/rulesets will be displayed.
		/// </summary>
		[ORKEditorHelp("Display Slot>Type", "Select the box display mode (AI ruleset slot to" +
		               " AI type/ruleset):\n" +
		               "- Same: Slots and types/rulesets use the same GUI box.\n" +
		               "- One: Only one box will be displayed at a time. Slots and types/rulesets" +
		               " use different GUI boxes.\n" +
		               "- Multi: Multiple boxes are displayed at the same time. Slots and" +
		               " types/rulesets use different GUI boxes.\n" +
		               "- Sequence: Same as 'Multi', but the types/rulesets will only be" +
		               " displayed when a slot was selected.", "")]
		[ORKEditorInfo("Slot Box Settings",
			"Define the content and layout of the AI rulesets slot box.",
			"", isEnumToolbar = true, toolbarWidth = 75)]
		public MenuBoxDisplay displayType = MenuBoxDisplay.Multi;
		/// <summary>
		/// The ID of the slot GUI box.
		/// </summary>
		[ORKEditorHelp("Slot Box", "Select the GUI box used to display the AI ruleset slots.", "")]
		[ORKEditorInfo(typeOverwrite = ORKDataType.GUIBox)]
		[ORKEditorLayout("displayType",
			MenuBoxDisplay.Same, elseCheckGroup = true, endCheckGroup = true)]
		public int slotBoxID = 0;
		
		/// <summary>
		/// Indicates whether portraits are used for AI ruleset slots.
		/// </summary>
		[ORKEditorHelp("Show Portraits", "Display the portrait of a selected AI ruleset (if available).", "")]
		public bool showSlotPortraits = false;

		/// <summary>
		/// Indicates whether the back button will be displayed in the slots GUI box.
		/// </summary>
		[ORKEditorInfo(separator = true)]
		public AddBackButton slotBackButton = new AddBackButton();

		/// <summary>
		/// Indicates whether the list name setting is used for the slots GUI box.
		/// </summary>
		[ORKEditorHelp("Show Title", "Display a title in the name box of the used" +
		               " slot GUI box.", "")]
		[ORKEditorInfo(separator = true, labelText = "Title Settings")]
		public bool useSlotTitle = false;
		/// <summary>
		/// The title of the slot box.
		/// </summary>
		[ORKEditorHelp("Title", "The title of the box.", "")]
		[ORKEditorInfo(expandWidth = true)]
		[ORKEditorArray(ORKDataType.Text)]
		[ORKEditorLayout("useSlotTitle", true, endCheckGroup = true, autoInit = true, autoLangSize = true)]
		public string[] slotTitle;
		/// <summary>
		/// The layout of the slot content.
		/// </summary>
		[ORKEditorInfo("Content Layout", "Define the layout of the slot buttons.",
			"", endFoldout = true)]
		public TitleContentLayout slotContentLayout = new TitleContentLayout(
			ContentLayoutType.Both, ContentLayoutType.Both, ContentLayoutInfoType.None);
		/// <summary>
		/// The slot box header texts.
		/// </summary>
		[ORKEditorInfo("Header Texts", "The header texts displayed above the choices.",
			"", endFoldout = true)]
		public UI.TitleHeaderTexts slotHeaderTexts = new UI.TitleHeaderTexts();
		/// <summary>
		/// The number offset added to the slot number when being displayed.
		/// </summary>
		[ORKEditorHelp("Slot Index Display", "Offset added to the index of the slot" +
		               " when displayed in the name ('%').\n" +
		               "The first slot has the index 0, i.e. if you want to start your slot index" +
		               " numbers at 1, set this setting to 1.", "")]
		[ORKEditorInfo("Slot Title", "The name and icon displayed for the AI ruleset" +
		               " slots, can be displayed in the title part of the choice.", "")]
		public int slotIndexDisplay = 0;
		/// <summary>
		/// The display values of AI ruleset slots.
		/// </summary>
		[ORKEditorInfo(endFoldout = true, label = new string[] {
			"% = slot index"})]
		[ORKEditorArray(ORKDataType.Text,
			foldout = true, languageFoldout = true)]
		public TextImageContent[] slotContent = ArrayHelper.CreateArray<TextImageContent>(
			ORK.Languages.Count, new Type[] { typeof(string) }, new object[] { "Slot %" });
		
		/// <summary>
		/// The empty slot content.
		/// </summary>
		[ORKEditorInfo("Empty Button", "The empty button is displayed when an" +
		               " AI ruleset slot has nothing equipped.", "", endFoldout = true)]
		public ContentButton emptySlotButton = new ContentButton("Empty");

		/// <summary>
		/// Indicates whether the slots can be dragged.
		/// </summary>
		[ORKEditorHelp("Enable Dragging", "AI ruleset slots can be dragged.\n" +
		               "Dragging an AI ruleset from an AI ruleset slot will unequip it.", "")]
		[ORKEditorInfo("Drag and Drop", "AI ruleset slots can be unequipped by dragging" +
		               " or double clicking.", "")]
		public bool enableDragSlot = false;
		/// <summary>
		/// Indicates whether the slots are clickable.
		/// </summary>
		[ORKEditorHelp("Enable Clicking", "AI ruleset slots can be clicked.\n" +
		               "Clicking on an AI ruleset slot the defined amount of times and clicking" +
		               " somewhere else (e.g. AI ruleset list) will unequip it.", "")]
		public bool enableClickSlot = false;
		/// <summary>
		/// Number of clicks required for unequipping.
		/// </summary>
		[ORKEditorHelp("Click Count", "Define the number of clicks needed.", "")]
		[ORKEditorInfo(indent = true)]
		[ORKEditorLimit(1, false)]
		[ORKEditorLayout("enableClickSlot", true, endCheckGroup = true)]
		public int clickCountSlot = 2;
		/// <summary>
		/// Indicates whether tooltips can be displayed for slots.
		/// </summary>
		[ORKEditorHelp("Enable Tooltip", "A tooltip HUD can be displayed when the mouse position" +
		               " is over a menu item.", "")]
		[ORKEditorInfo(endFoldout = true, endFolds = 2)]
		public bool enableTooltipSlot = false;
		
		/// <summary>
		/// Defines how the AI types are displayed.
		/// </summary>
		[ORKEditorHelp("Type Display", "Select how the AI types will be displayed:\n" +
		               "- None: The types wont be displayed, they can be changed using the type change keys.\n" +
		               "- GUI Box: The types are displayed in their own GUI box.\n" +
		               "- Merged: The types are merged together, i.e. no type separation.\n" +
		               "- Tabs: The types are displayed as tabs in the AI ruleset box.", "")]
		[ORKEditorInfo("Type Box Settings", "Define the content and layout" +
		               " of the AI type box.", "")]
		public MenuTypeDisplay typeDisplay = MenuTypeDisplay.GUIBox;
		/// <summary>
		/// Indicates whether empty AI types are displayed.
		/// </summary>
		[ORKEditorHelp("Show Empty Types", "Empty AI types (without any AI rulesets available)" +
		               " will be displayed (with inactive buttons).\n" +
		               "If disabled, only the AI types with available AI rulesets will be" +
		               " displayed.", "")]
		public bool showEmptyTypes = false;
		/// <summary>
		/// Indicates whether empty types are active (buttons that can be used).
		/// </summary>
		[ORKEditorHelp("Active Buttons", "Empty type buttons will be displayed using" +
		               " active buttons (i.e. can be used).", "")]
		[ORKEditorInfo(indent = true)]
		[ORKEditorLayout("showEmptyTypes", true, endCheckGroup = true)]
		public bool activeEmptyTypes = false;
		
		/// <summary>
		/// Defines how the slots and types/rulesets will be displayed.
		/// </summary>
		[ORKEditorHelp("Display Type>Ruleset", "Select the box display mode (AI type to AI ruleset):\n" +
		               "- Same: Types and rulesets use the same GUI box.\n" +
		               "- One: Only one box will be displayed at a time. Types and" +
		               " rulesets use different GUI boxes.\n" +
		               "- Multi: Multiple boxes are displayed at the same time. Types" +
		               " and rulesets use different GUI boxes.\n" +
		               "- Sequence: Same as 'Multi', but the rulesets will only be" +
		               " displayed when a type was selected.", "")]
		[ORKEditorInfo(isEnumToolbar = true, toolbarWidth = 75)]
		[ORKEditorLayout("typeDisplay", MenuTypeDisplay.GUIBox,
			setDefault = true, defaultValue = MenuBoxDisplay.Multi)]
		public MenuBoxDisplay displayRuleset = MenuBoxDisplay.Multi;
		/// <summary>
		/// The ID of the type GUI box.
		/// </summary>
		[ORKEditorHelp("Type Box", "Select the GUI box used to display the AI types.", "")]
		[ORKEditorInfo(typeOverwrite = ORKDataType.GUIBox)]
		[ORKEditorLayout("displayRuleset",
			MenuBoxDisplay.Same, elseCheckGroup = true, endCheckGroup = true)]
		public int typeBoxID = 0;
		
		/// <summary>
		/// Indicates whether the back button will be displayed in the type GUI box.
		/// </summary>
		[ORKEditorInfo(separator = true)]
		public AddBackButton typeBackButton = new AddBackButton();
		/// <summary>
		/// Indicates whether the title is displayed for the type GUI box.
		/// </summary>
		[ORKEditorHelp("Show Title", "Display a title in the name box of the used" +
		               " type GUI box.", "")]
		[ORKEditorInfo(separator = true, labelText = "Title Settings")]
		[ORKEditorLayout(setDefault = true, defaultValue = false)]
		public bool useTypeTitle = false;
		/// <summary>
		/// The title of the type box.
		/// </summary>
		[ORKEditorHelp("Title", "The title of the box.", "")]
		[ORKEditorInfo(expandWidth = true)]
		[ORKEditorArray(ORKDataType.Text)]
		[ORKEditorLayout("useTypeTitle", true, endCheckGroup = true, endGroups = 2,
			autoInit = true, autoLangSize = true)]
		public string[] typeTitle;
		/// <summary>
		/// Indicates whether a different layout is used on new content.
		/// </summary>
		[ORKEditorHelp("Mark New Types", "Use a different content layout for types that" +
		               " have new content.", "")]
		[ORKEditorInfo(separator = true)]
		public bool useNewTypeContentLayout = false;
		/// <summary>
		/// The layout of the content.
		/// </summary>
		[ORKEditorInfo("Content Layout", "Define the layout of the AI type buttons.",
			"", endFoldout = true)]
		public ContentLayout typeContentLayout = new ContentLayout(
			ContentLayoutType.Both, ContentLayoutInfoType.None);
		/// <summary>
		/// The layout of the content with new content.
		/// </summary>
		[ORKEditorInfo("New Type Content Layout", "Define the layout of the AI type" +
		               " buttons with new content.", "", endFoldout = true)]
		[ORKEditorLayout("useNewTypeContentLayout", true, endCheckGroup = true, endGroups = 2)]
		public ContentLayout newTypeContentLayout = new ContentLayout(
			ContentLayoutType.Both, ContentLayoutInfoType.None);
		/// <summary>
		/// The AI type box header texts.
		/// </summary>
		[ORKEditorInfo("Header Texts", "The header texts displayed above the choices.", "",
			endFoldout = true, endFolds = 2)]
		[ORKEditorLayout("typeDisplay", MenuTypeDisplay.GUIBox, endCheckGroup = true)]
		public UI.HeaderTexts typeHeaderTexts = new UI.HeaderTexts();

		/// <summary>
		/// The ID of the ruleset GUI box.
		/// </summary>
		[ORKEditorHelp("AI Ruleset Box", "Select the GUI box used to" +
		               " display the AI rulesets.\n" +
		               "If 'Same' box display is selected, this box will also" +
		               " display the AI types.", "")]
		public int rulesetBoxID = 0;
		
		/// <summary>
		/// Indicates whether portraits are used for AI rulesets.
		/// </summary>
		[ORKEditorHelp("Show Portraits", "Display the portrait of a selected AI ruleset (if available).", "")]
		public bool showRulesetPortraits = false;
		/// <summary>
		/// The portrait type ID.
		/// </summary>
		[ORKEditorHelp("Portrait Type", "Select the portrait type that will be displayed" +
		               " for AI rulesets.", "")]
		[ORKEditorInfo(typeOverwrite = ORKDataType.PortraitType)]
		[ORKEditorLayout("showRulesetPortraits", true, endCheckGroup = true)]
		public int rulesetPortraitTypeID = 0;
		/// <summary>
		/// The sorter used for the displayed rulesets.
		/// </summary>
		[ORKEditorInfo(separator = true)]
		public AdvancedContentSorter contentSorter
			= new AdvancedContentSorter();

		/// <summary>
		/// Indicates whether the back button will be displayed in the rulesets GUI box.
		/// </summary>
		[ORKEditorInfo(separator = true)]
		public AddBackButton rulesetBackButton = new AddBackButton();
		/// <summary>
		/// Indicates whether the unequip button will be displayed in the ruleset GUI box.
		/// </summary>
		[ORKEditorInfo(separator = true)]
		public AddUnequipButton unequipButton = new AddUnequipButton();
		/// <summary>
		/// Indicates whether the unequip button is added before the back button if both are selected for adding.
		/// </summary>
		[ORKEditorHelp("Unequip First", "If both 'Back' and 'Unequip' are displayed first" +
		               " or last in the list, the 'Unequip' button will be added before" +
		               " the 'Back' button.\n" +
		               "If disabled, the 'Back' button will be before the 'Unequip' button.", "")]
		public bool unequipBeforeBack = false;
		
		/// <summary>
		/// Indicates whether the list name setting is used.
		/// </summary>
		[ORKEditorHelp("Show Title", "Display a title in the name box of the used" +
		               " AI ruleset GUI box.", "")]
		[ORKEditorInfo(separator = true, labelText = "Title Settings")]
		public bool useTitle = false;
		/// <summary>
		/// The title of the AI ruleset box.
		/// </summary>
		[ORKEditorHelp("Title", "The title of the AI ruleset box.", "")]
		[ORKEditorInfo(expandWidth = true, label = new string[] {
			"%n = type name (only if 'Merged' isn't selected)"})]
		[ORKEditorArray(ORKDataType.Text)]
		[ORKEditorLayout("useTitle", true, endCheckGroup = true, autoInit = true, autoLangSize = true)]
		public string[] title;
		/// <summary>
		/// Indicates whether these settings are active.
		/// </summary>
		[ORKEditorHelp("Mark New Behaviours", "Use a different content layout" +
		               " for new AI rulesets.", "")]
		[ORKEditorInfo(separator = true)]
		public bool useNewContentLayout = false;
		/// <summary>
		/// The layout of the content.
		/// </summary>
		[ORKEditorInfo("Content Layout", "Define the layout of the AI ruleset buttons.",
			"", endFoldout = true)]
		public ContentLayout contentLayout = new ContentLayout(
			ContentLayoutType.Both, ContentLayoutInfoType.Info);
		/// <summary>
		/// The layout of the content.
		/// </summary>
		[ORKEditorInfo("New Content Layout", "Define the layout of the new AI ruleset buttons.",
			"", endFoldout = true)]
		[ORKEditorLayout("useNewContentLayout", true, endCheckGroup = true)]
		public ContentLayout newContentLayout = new ContentLayout(
			ContentLayoutType.Both, ContentLayoutInfoType.Info);
		/// <summary>
		/// The ruleset box header texts.
		/// </summary>
		[ORKEditorInfo("Header Texts", "The header texts displayed above the choices.", "",
			endFoldout = true)]
		public UI.HeaderTexts headerTexts = new UI.HeaderTexts();

		/// <summary>
		/// Indicates whether the rulesets can be dragged.
		/// </summary>
		[ORKEditorHelp("Enable Dragging", "AI rulesets can be dragged.\n" +
		               "Dragging an AI ruleset on a AI ruleset slot will equip it" +
		               " on the slot.", "")]
		[ORKEditorInfo("Drag and Drop", "AI rulesets can be equipped using dragging" +
		               " or double clicking.", "")]
		public bool enableDragRulesets = false;
		/// <summary>
		/// Indicates whether the clicking is activated.
		/// </summary>
		[ORKEditorHelp("Enable Clicking", "Weapons/armors can be clicked.\n" +
		               "Clicking on an equipment the defined amount of times and clicking" +
		               " on a equipment part slot will equip it on the part.\n" +
		               "Clicking on an equipment the defined amount of times and clicking" +
		               " on a combatant will equip it on the combatant or give it to the" +
		               " combatant.", "")]
		public bool enableClickRulesets = false;
		/// <summary>
		/// Number of clicks required for activation.
		/// </summary>
		[ORKEditorHelp("Click Count", "Define the number of clicks needed.", "")]
		[ORKEditorInfo(indent = true)]
		[ORKEditorLimit(1, false)]
		[ORKEditorLayout("enableClickRulesets", true, endCheckGroup = true)]
		public int clickCountRulesets = 2;
		/// <summary>
		/// Indicates whether tooltips can be displayed for weapons/armors.
		/// </summary>
		[ORKEditorHelp("Enable Tooltip", "A tooltip HUD can be displayed when the mouse position" +
		               " is over a menu item.", "")]
		[ORKEditorInfo(endFoldout = true, endFolds = 2)]
		public bool enableTooltipRulesets = false;

		/// <summary>
		/// The AI slot box.
		/// </summary>
		GUIBox slotBox;
		/// <summary>
		/// The type box.
		/// </summary>
		GUIBox typeBox;
		/// <summary>
		/// The ruleset box.
		/// </summary>
		GUIBox rulesetBox;
		
		/// <summary>
		/// The AI slot choices.
		/// </summary>
		ChoiceContent[] slotChoice;
		/// <summary>
		/// The AI slot actions (indicating the slot index).
		/// </summary>
		int[] slotAction;
		
		/// <summary>
		/// The AI type choices.
		/// </summary>
		ChoiceContent[] typeChoice;
		/// <summary>
		/// The AI type actions (indicating the AI type ID).
		/// </summary>
		int[] typeAction;
		/// <summary>
		/// List of displayed AI types.
		/// </summary>
		List<int> aiTypes;
		/// <summary>
		/// The temporary AI type.
		/// </summary>
		int tmpTypeID = -1;
		
		/// <summary>
		/// The ruleset choices.
		/// </summary>
		ChoiceContent[] rulesetChoice;
		/// <summary>
		/// The ruleset actions.
		/// </summary>
		int[] rulesetAction;

		// currents
		/// <summary>
		/// The real current selection.
		/// </summary>
		int currentSlot = 0;
		int currentType = 0;
		int currentRuleset = 0;
		int currentParentType = -1;
		Dictionary<int, int> lastTypeSelection = new Dictionary<int, int>();

		// display
		List<AIRulesetShortcut> rulesets = new List<AIRulesetShortcut>();
		
		/// <summary>
		/// Sets the data.
		/// </summary>
		/// <param name="data">The data.</param>
		public override void SetData(DataObject data)
		{
			// Older saved data kept the back and unequip settings as flat keys; the presence of
			// "addBackType" marks that layout, and the values are moved into the button settings
			// objects.
			base.SetData(data);
			
			if (data.Contains<bool>("addBackType"))
			{
				this.slotBackButton.DataUpgrade(data, "addBackSlot", "backFirstSlot");
				this.typeBackButton.DataUpgrade(data, "addBackType", "backFirstType");
				this.rulesetBackButton.DataUpgrade(data, "addBackRuleset", "backFirstRuleset");
				this.unequipButton.DataUpgrade(data, "addUnequip", "unequipFirst");
			}
			// An 'All' button stored in the older array form replaces the current one, but only
			// when the 'All' choice is enabled.
			if (this.addAllTypeChoice && data.ContainsArray<DataObject>("allTypeButton"))
			{
				this.allTypeButton = new ContentButton();
				this.allTypeButton.DataUpgrade(data.GetFileArray("allTypeButton"));
			}
			if (data.ContainsArray<DataObject>("emptySlotButton"))
			{
				this.emptySlotButton.DataUpgrade(data.GetFileArray("emptySlotButton"));
			}
		}
		
		/// <summary>
		/// Gets the ORK data type.
		/// </summary>
		/// <value>The type of the data.</value>
		public override ORKDataType TypeDataType
		{
			get
			{
				return ORKDataType.AIType;
			}
		}
		
		/// <summary>
		/// Called when the OK button is shown.
		/// </summary>
		/// <returns><c>true</c>, if OK button is shown, <c>false</c> otherwise.</returns>
		/// <param name="origin">The origin.</param>
		public bool ShowOKButton(GUIBox origin)
		{
			return false;
		}
		
		/// <summary>
		/// Called when the cancel button is shown.
		/// </summary>
		/// <returns><c>true</c>, if cancel button is shown, <c>false</c> otherwise.</returns>
		/// <param name="origin">The origin.</param>
		public bool ShowCancelButton(GUIBox origin)
		{
			return false;
		}
		
		/// <summary>
		/// Checks whether the OK button is active.
		/// </summary>
		/// <returns><c>true</c>, if OK button is active, <c>false</c> otherwise.</returns>
		/// <param name="origin">The origin.</param>
		public bool IsOKButtonActive(GUIBox origin)
		{
			return true;
		}

		/// <summary>
		/// Checks whether the cancel button is active.
		/// </summary>
		/// <returns><c>true</c>, if cancel button is active, <c>false</c> otherwise.</returns>
		/// <param name="origin">The origin.</param>
		public bool IsCancelButtonActive(GUIBox origin)
		{
			return true;
		}
		
		/// <summary>
		/// Gets a value indicating whether this <see cref="MivoDor.Menu.Parts.AIRulesetMenuPart"/> is controlable.
		/// </summary>
		/// <value><c>true</c> if controlable; otherwise, <c>false</c>.</value>
		public override bool Controlable
		{
			get
			{
				return this.IsOpened;
			}
		}

		/// <summary>
		/// Gets a value indicating whether this <see cref="MivoDor.Menu.Parts.AIRulesetMenuPart"/> is opened.
		/// </summary>
		/// <value><c>true</c> if this instance is opened; otherwise, <c>false</c>.</value>
		public override bool IsOpened
		{
			get
			{
				return (this.slotBox != null && this.slotBox.IsOpened) ||
					(this.typeBox != null && this.typeBox.IsOpened) ||
					(this.rulesetBox != null && this.rulesetBox.IsOpened);
			}
		}

		/// <summary>
		/// Gets a value indicating whether this <see cref="MivoDor.Menu.Parts.AIRulesetMenuPart"/> is closed.
		/// </summary>
		/// <value><c>true</c> if this instance is closed; otherwise, <c>false</c>.</value>
		public override bool IsClosed
		{
			get
			{
				return this.slotBox == null && this.typeBox == null && this.rulesetBox == null;
			}
		}

		/// <summary>
		/// The box tick has updated the input.
		/// </summary>
		/// <param name="origin">The origin box.</param>
		public bool Tick(GUIBox origin)
		{
			// Returning true tells the box the input was consumed this tick, so only one type
			// change happens per key press.
			if (this.useTypeKeys)
			{
				if (ORK.InputKeys.Get(this.nextTypeKey).GetButton())
				{
					this.ChangeTypeKey(1, origin);
					return true;
				}
				if (ORK.InputKeys.Get(this.prevTypeKey).GetButton())
				{
					this.ChangeTypeKey(-1, origin);
					return true;
				}
			}
			return false;
		}
		
		/// <summary>
		/// The box tick has updated the input (if not focused).
		/// </summary>
		/// <param name="origin">The origin box.</param>
		public bool UnfocusedTick(GUIBox origin)
		{
			return false;
		}
		
		/// <summary>
		/// The not focused tick.
		/// </summary>
		/// <param name="origin">The origin box.</param>
		public bool NotControlableTick(GUIBox origin)
		{
			return false;
		}
		
		/// <summary>
		/// Changes the type by using type keys.
		/// </summary>
		/// <param name="change">Change value.</param>
		/// <param name="origin">Origin.</param>
		private void ChangeTypeKey(int change, GUIBox origin)
		{
			origin.Audio.Play(this.typeKeysAudioType);
			if (MenuTypeDisplay.GUIBox == this.typeDisplay)
			{
				// Wraps around at both ends, e.g. with 4 type choices, 0 - 1 gives 3 and 3 + 1
				// gives 0.
				int value = this.currentType + change;
				if (value < 0)
				{
					value = this.typeChoice.Length - 1;
				}
				else if (value >= this.typeChoice.Length)
				{
					value = 0;
				}
				// Setting the box selection goes through the box, which reports back through
				// SelectionChanged and updates currentType there.
				if (this.typeBox != null)
				{
					this.typeBox.Content.Selection = value;
				}
				// The ruleset list is rebuilt only when the key was pressed in the ruleset box.
				if (this.rulesetBox == origin)
				{
					this.ShowRulesets(false);
				}
			}
			else if (this.rulesetBox == origin)
			{
				// The type list is rebuilt first so the wrap below uses the current types.
				this.CreateTypeList();
				if (MenuTypeDisplay.Tabs == this.typeDisplay)
				{
					this.currentType += change;
					if (this.currentType < 0)
					{
						this.currentType = this.aiTypes.Count - 1;
					}
					else if (this.currentType >= this.aiTypes.Count)
					{
						this.currentType = 0;
					}
				}
				else
				{
					// If tmpTypeID is no longer in the list, stepping starts from index 0.
					int index = 0;
					for (int i = 0; i < this.aiTypes.Count; i++)
					{
						if (this.aiTypes[i] == this.tmpTypeID)
						{
							index = i;
							break;
						}
					}
					index += change;
					if (index < 0)
					{
						index = this.aiTypes.Count - 1;
					}
					else if (index >= this.aiTypes.Count)
					{
						index = 0;
					}
					// -1 marks "no type" and only happens when the type list is empty.
					this.tmpTypeID = index >= 0 && index < this.aiTypes.Count
						? this.aiTypes[index] : -1;
				}
				this.ShowRulesets(false);
			}
		}
		
		/// <summary>
		/// Creates the slot choices.
		/// </summary>
		void CreateSlotChoices()
		{
			this.slotChoice = null;
			this.slotAction = null;
			
			if (this.screen.Combatant != null)
			{
				List<ChoiceContent> choice = new List<ChoiceContent>();
				List<int> action = new List<int>();
				
				// One choice and one action per slot, so slotAction[i] is the slot index; the back
				// button appended afterwards uses -1.
				for (int i = 0; i < this.screen.Combatant.AI.AIRulesetSlot.Length; i++)
				{
					ChoiceContent choiceSlot = null;
					if (this.screen.Combatant.AI.AIRulesetSlot[i].Equipped)
					{
						choiceSlot = this.slotContentLayout.GetChoiceContent(
							this.screen.Combatant.AI.AIRulesetSlot[i].AIRuleset, this.screen.Combatant);
						choiceSlot.isDragable = this.enableDragSlot;
						choiceSlot.clickCount = this.enableClickSlot ? this.clickCountSlot : 0;
						choiceSlot.isTooltip = this.enableTooltipSlot;
						// Drag data is only built when dragging, clicking or a tooltip needs it;
						// the slot index is stored so a drag from here can unequip that slot.
						if (choiceSlot.isDragable || choiceSlot.clickCount > 0 || choiceSlot.isTooltip)
						{
							choiceSlot.Data = this.screen.Combatant.AI.AIRulesetSlot[i].AIRuleset.GetDrag(this.screen.Combatant);
							((ShortcutHUDWrapper)choiceSlot.Data).ShortcutSlot = i;
						}
					}
					else
					{
						choiceSlot = this.slotContentLayout.GetChoiceContent(this.emptySlotButton);
					}
					// "%" in the slot name becomes the slot index plus slotIndexDisplay, e.g. slot
					// 0 with an offset of 1 is shown as "Slot 1".
					choiceSlot.Title = this.slotContentLayout.GetTitleContent((this.slotContent[ORK.Game.Language].GetName()
						.Replace("%", ORK.TextDisplaySettings.numberFormatting.FormatInt(i
							+ this.slotIndexDisplay))), this.slotContent[ORK.Game.Language].GetIcon());
					choice.Add(choiceSlot);
					action.Add(i);
				}
				
				this.slotBackButton.AddButton(this.slotContentLayout, choice, action);
				
				this.slotChoice = choice.ToArray();
				this.slotAction = action.ToArray();
			}
		}
		
		/// <summary>
		/// Creates the type list.
		/// </summary>
		void CreateTypeList()
		{
			// Set when a fixed list of available types is used, which switches the parent
			// filtering below to sub-type removal.
			bool mergeSubTypesMenu = false;
			
			// create type id list
			if (this.allTypes)
			{
				if (this.showEmptyTypes)
				{
					this.aiTypes = new List<int>();
					for (int i = 0; i < ORK.AITypes.Count; i++)
					{
						this.aiTypes.Add(i);
					}
				}
				else
				{
					// The current parent type is only passed in GUI box mode or when sub-types are
					// merged; otherwise -2 is passed.
					this.aiTypes = this.screen.Combatant.Inventory.AIRulesets.GetAITypes(
						MenuTypeDisplay.GUIBox == this.typeDisplay || this.mergeSubTypes
							? this.currentParentType : -2);
				}
			}
			else
			{
				if (this.showEmptyTypes)
				{
					// With empty types shown, the configured IDs are taken as they are, without
					// checking the inventory.
					this.aiTypes = new List<int>(this.availableTypeID);
				}
				else
				{
					this.aiTypes = new List<int>();
					for (int i = 0; i < this.availableTypeID.Length; i++)
					{
						if (this.screen.Combatant.Inventory.AIRulesets.HasAIType(
							MenuTypeDisplay.GUIBox == this.typeDisplay || this.mergeSubTypes,
							this.availableTypeID[i], false))
						{
							this.aiTypes.Add(this.availableTypeID[i]);
						}
					}
				}
				
				mergeSubTypesMenu = true;
				
				// if current parent type isn't part of the parent types, reset it
				if (this.currentParentType >= 0)
				{
					bool used = false;
					for (int i = 0; i < this.aiTypes.Count; i++)
					{
						if (this.currentParentType == this.aiTypes[i])
						{
							used = true;
						}
					}
					if (!used && (!this.setStartParentType
						|| this.currentParentType != this.startParentTypeID))
					{
						this.currentParentType = -1;
					}
				}
			}
			// At the root level only types belonging to the root are kept; RemoveAt(i--) keeps the
			// loop on the element that moves into the removed slot.
			if (this.currentParentType == -1)
			{
				if (MenuTypeDisplay.GUIBox == this.typeDisplay)
				{
					for (int i = 0; i < this.aiTypes.Count; i++)
					{
						// Type IDs below 0 are never removed by this filter.
						if (this.aiTypes[i] >= 0)
						{
							AIType type = ORK.AITypes.Get(this.aiTypes[i]);
							if (mergeSubTypesMenu)
							{
								for (int j = 0; j < this.availableTypeID.Length; j++)
								{
									if (this.availableTypeID[j] >= 0
										&& type.IsSubTypeOf(this.availableTypeID[j]))
									{
										this.aiTypes.RemoveAt(i--);
										break;
									}
								}
							}
							else if (type.ParentType != this.currentParentType
								&& (this.aiTypes[i] != this.currentParentType
									|| !this.screen.Combatant.Inventory.AIRulesets.HasAIType(
										false, this.currentParentType, false)))
							{
								this.aiTypes.RemoveAt(i--);
							}
						}
					}
				}
			}
			else if (this.mergeSubTypes ? !mergeSubTypesMenu
				: MenuTypeDisplay.GUIBox == this.typeDisplay)
			{
				for (int i = 0; i < this.aiTypes.Count; i++)
				{
					AIType type = ORK.AITypes.Get(this.aiTypes[i]);
					
					if ((type.ID != this.currentParentType
						|| !this.screen.Combatant.Inventory.AIRulesets.HasAIType(
							false, this.currentParentType, false))
						&& type.ParentType != this.currentParentType)
					{
						this.aiTypes.RemoveAt(i--);
					}
				}
			}
			// Sorting happens before the 'All' entry (-2) is added, so that entry keeps its first
			// or last place.
			this.typeSorter.Sort(ref this.aiTypes, ORKDataType.AIType);
			// The 'All' choice is only offered at the root level, i.e. at the start parent type or
			// at -1 when none is set.
			if (this.allTypes
				&& this.addAllTypeChoice
				&& this.currentParentType == (this.setStartParentType
					? this.startParentTypeID : -1))
			{
				if (this.allTypeChoiceFirst)
				{
					this.aiTypes.Insert(0, -2);
				}
				else
				{
					this.aiTypes.Add(-2);
				}
			}
			// tmpTypeID keeps its value while it is still listed; otherwise it falls back to the
			// first entry, or -1 for an empty list.
			bool usedType = false;
			if (this.tmpTypeID != -1)
			{
				for (int i = 0; i < this.aiTypes.Count; i++)
				{
					if (this.aiTypes[i] == this.tmpTypeID)
					{
						usedType = true;
						break;
					}
				}
			}
			if (!usedType)
			{
				this.tmpTypeID = this.aiTypes.Count > 0 ? this.aiTypes[0] : -1;
			}
		}
		
		/// <summary>
		/// Creates the type choices.
		/// </summary>
		void CreateTypeChoices()
		{
			// Actions hold the AI type ID for each choice; -2 is the 'All' choice and -1 the back
			// button, which is only added in GUI box mode.
			this.typeChoice = null;
			this.typeAction = null;
			if (this.screen.Combatant != null)
			{
				this.CreateTypeList();
				
				List<ChoiceContent> choice = new List<ChoiceContent>();
				List<int> action = new List<int>();
				
				for (int i = 0; i < this.aiTypes.Count; i++)
				{
					ChoiceContent choiceType = null;
					if (-2 == this.aiTypes[i])
					{
						// The 'All' button is marked as new when any of the listed types has new
						// rulesets.
						if (this.useNewTypeContentLayout
							&& this.screen.Combatant.Inventory.AIRulesets.HasNewAITypes(true, this.aiTypes))
						{
							choiceType = this.newTypeContentLayout.GetChoiceContent(this.allTypeButton);
						}
						else
						{
							choiceType = this.typeContentLayout.GetChoiceContent(this.allTypeButton);
						}
						// With empty types shown as inactive, the 'All' button is only active when
						// the inventory has anything.
						if (this.showEmptyTypes && !this.activeEmptyTypes)
						{
							choiceType.Active = !this.screen.Combatant.Inventory.IsEmpty;
						}
					}
					else
					{
						AIType type = ORK.AITypes.Get(this.aiTypes[i]);
						if (this.useNewTypeContentLayout
							&& this.screen.Combatant.Inventory.AIRulesets.HasAIType(true, this.aiTypes[i], true))
						{
							choiceType = this.newTypeContentLayout.GetChoiceContent(type);
						}
						else
						{
							choiceType = this.typeContentLayout.GetChoiceContent(type);
						}
						if (this.showEmptyTypes && !this.activeEmptyTypes)
						{
							choiceType.Active = this.screen.Combatant.Inventory.AIRulesets.HasAIType(
								MenuTypeDisplay.GUIBox == this.typeDisplay || this.mergeSubTypes,
								this.aiTypes[i], false);
						}
						if (this.enableTypeTooltip)
						{
							choiceType.isTooltip = true;
							choiceType.Data = new TooltipHUDWrapper(type, this.screen.Combatant);
						}
					}
					choice.Add(choiceType);
					action.Add(this.aiTypes[i]);
				}
				
				if (MenuTypeDisplay.GUIBox == this.typeDisplay)
				{
					this.typeBackButton.AddButton(this.typeContentLayout, choice, action);
				}
				
				this.typeChoice = choice.ToArray();
				this.typeAction = action.ToArray();
			}
		}
		
		/// <summary>
		/// Creates the ruleset choices.
		/// </summary>
		void CreateRulesetChoices()
		{
			this.rulesets.Clear();
			this.rulesetChoice = null;
			this.rulesetAction = null;
			if (this.screen.Combatant != null)
			{
				// In tab mode the tabs are the type choices, so they are rebuilt with the ruleset
				// list to keep typeAction current.
				if (MenuTypeDisplay.Tabs == this.typeDisplay)
				{
					this.CreateTypeChoices();
				}

				// get rulesets
				if ((MenuTypeDisplay.GUIBox == this.typeDisplay
					|| MenuTypeDisplay.Tabs == this.typeDisplay) && this.currentType >= 0
					&& this.currentType < this.typeAction.Length)
				{
					// A type action of -1 (back) adds no rulesets; -2 ('All') queries with -1 to
					// get every type.
					if (this.typeAction[this.currentType] >= 0)
					{
						this.screen.Combatant.Inventory.AIRulesets.GetByAIType(
							this.typeAction[this.currentType], this.mergeSubTypes, ref this.rulesets);
					}
					else if (this.typeAction[this.currentType] == -2)
					{
						this.screen.Combatant.Inventory.AIRulesets.GetByAIType(
							-1, this.mergeSubTypes, ref this.rulesets);
					}
				}
				else if (MenuTypeDisplay.Merged == this.typeDisplay
					|| (MenuTypeDisplay.None == this.typeDisplay && this.tmpTypeID == -2))
				{
					if (this.allTypes)
					{
						this.screen.Combatant.Inventory.AIRulesets.GetByAIType(
							-1, this.mergeSubTypes, ref this.rulesets);
					}
					else if (this.aiTypes != null)
					{
						for (int i = 0; i < this.aiTypes.Count; i++)
						{
							this.screen.Combatant.Inventory.AIRulesets.GetByAIType(
								this.aiTypes[i], this.mergeSubTypes, ref this.rulesets);
						}
					}
				}
				else
				{
					if (this.tmpTypeID != -1)
					{
						this.screen.Combatant.Inventory.AIRulesets.GetByAIType(
							this.tmpTypeID, this.mergeSubTypes, ref this.rulesets);
					}
				}
				
				List<ChoiceContent> choice = new List<ChoiceContent>();
				List<int> action = new List<int>();
				
				if (this.rulesets.Count > 0)
				{
					// sort
					Screen.GetCurrentSorting(this.contentSorter).Sort(
						this.screen.Combatant, ref this.rulesets);
					
					// Null entries are skipped in both lists, so choice, action and rulesets stay
					// index-aligned.
					for (int i = 0; i < this.rulesets.Count; i++)
					{
						if (this.rulesets[i] != null)
						{
							ChoiceContent choiceContent;
							if (this.useNewContentLayout && this.rulesets[i].IsNewContent)
							{
								choiceContent = this.newContentLayout.GetChoiceContent(
									this.rulesets[i], this.screen.Combatant);
							}
							else 
							{
								choiceContent = this.contentLayout.GetChoiceContent(
									this.rulesets[i], this.screen.Combatant);
							}
							ChoiceContent cc = choiceContent;
							// Rulesets the combatant can't equip are still listed, but as inactive
							// buttons.
							cc.Active = this.rulesets[i].Setting.CanEquip(this.screen.Combatant);
							if (this.showRulesetPortraits)
							{
								cc.portrait = this.rulesets[i].GetPortrait(this.rulesetPortraitTypeID);
							}
							cc.isDragable = this.enableDragRulesets;
							cc.clickCount = this.enableClickRulesets
								? this.clickCountRulesets : 0;
							cc.isTooltip = this.enableTooltipRulesets;
							if(cc.isDragable || cc.clickCount > 0 || cc.isTooltip)
							{
								// No user is passed, so a drag from the list has no source slot to
								// unequip.
								cc.Data = this.rulesets[i].GetDrag(null);
							}
							choice.Add(cc);
							action.Add(this.rulesets[i].ID);
						}
					}
				}
				// Every extra button also inserts a null into rulesets so rulesets[i] still
				// matches choice i; ChoiceSelected and ShowDescription rely on that. Inserting at
				// 0 reverses the order, so here back is inserted first to end up after unequip.
				// Action -1 is back, -2 is unequip.
				if (this.unequipBeforeBack)
				{
					if (this.rulesetBackButton.First)
					{
						choice.Insert(0, this.rulesetBackButton.GetButton(this.contentLayout));
						action.Insert(0, -1);
						this.rulesets.Insert(0, null);
					}
					if (this.unequipButton.UnequipFirst)
					{
						choice.Insert(0, this.GetUnequipButton());
						action.Insert(0, -2);
						this.rulesets.Insert(0, null);
					}
					if (this.unequipButton.UnequipLast)
					{
						choice.Add(this.GetUnequipButton());
						action.Add(-2);
						this.rulesets.Add(null);
					}
					if (this.rulesetBackButton.Last)
					{
						choice.Add(this.rulesetBackButton.GetButton(this.contentLayout));
						action.Add(-1);
						this.rulesets.Add(null);
					}
				}
				else
				{
					// Unequip is inserted at 0 before back, so back ends up first; at the end back
					// is added before unequip.
					if (this.unequipButton.UnequipFirst)
					{
						choice.Insert(0, this.GetUnequipButton());
						action.Insert(0, -2);
						this.rulesets.Insert(0, null);
					}
					if (this.rulesetBackButton.First)
					{
						choice.Insert(0, this.rulesetBackButton.GetButton(this.contentLayout));
						action.Insert(0, -1);
						this.rulesets.Insert(0, null);
					}
					if (this.rulesetBackButton.Last)
					{
						choice.Add(this.rulesetBackButton.GetButton(this.contentLayout));
						action.Add(-1);
						this.rulesets.Add(null);
					}
					if (this.unequipButton.UnequipLast)
					{
						choice.Add(this.GetUnequipButton());
						action.Add(-2);
						this.rulesets.Add(null);
					}
				}
				
				this.rulesetChoice = choice.ToArray();
				this.rulesetAction = action.ToArray();
			}
		}

		/// <summary>
		/// Gets the unequip button.
		/// </summary>
		/// <returns>The unequip button.</returns>
		ChoiceContent GetUnequipButton()
		{
			ChoiceContent cc = this.unequipButton.GetButton(this.contentLayout);
			// The unequip button is only usable when the selected slot has a ruleset; the back
			// entry in the slot list gives no ruleset.
			cc.Active = this.GetSlotRuleset() != null;
			return cc;
		}
		
		/// <summary>
		/// Gets the current slot ruleset, if there is one.
		/// </summary>
		/// <returns>The slot ruleset.</returns>
		AIRulesetShortcut GetSlotRuleset()
		{
			// slotAction holds -1 for the back button, which is rejected by the >= 0 check.
			if (this.currentSlot >= 0 && this.currentSlot < this.slotAction.Length
				&& this.slotAction[this.currentSlot] >= 0
				&& this.slotAction[this.currentSlot] < this.screen.Combatant.AI.AIRulesetSlot.Length)
			{
				return this.screen.Combatant.AI.AIRulesetSlot[this.slotAction[this.currentSlot]].AIRuleset;
			}
			return null;
		}
		
		/// <summary>
		/// Sets the description of the currently selected element.
		/// </summary>
		/// <param name="origin">The origin box.</param>
		private void ShowDescription(GUIBox origin)
		{
			if (this.slotBox == origin)
			{
				if (this.slotChoice != null && this.currentSlot >= 0
					&& this.currentSlot < this.slotChoice.Length)
				{
					this.screen.ShowDescription(
						this.slotChoice[this.currentSlot].description,
						this.slotChoice[this.currentSlot].Content.text, this.GetSlotRuleset());
				}
				else
				{
					this.screen.ShowDescription("", "", null);
				}
			}
			else if (this.typeBox == origin)
			{
				if (this.typeChoice != null && this.currentType >= 0
					&& this.currentType < this.typeChoice.Length)
				{
					// The 'All' (-2) and back (-1) entries have no AI type to describe.
					this.screen.ShowDescription(this.typeChoice[this.currentType].description,
						this.typeChoice[this.currentType].Content.text,
							this.typeAction[this.currentType] >= 0
							? ORK.AITypes.Get(this.typeAction[this.currentType]) : null);
				}
				else
				{
					this.screen.ShowDescription("", "", null);
				}
			}
			else if (this.rulesetBox == origin)
			{
				if (this.rulesetChoice != null && this.currentRuleset >= 0
					&& this.currentRuleset < this.rulesetChoice.Length)
				{
					this.screen.ShowDescription(this.rulesetChoice[this.currentRuleset].description,
						this.rulesetChoice[this.currentRuleset].Content.text,
							this.rulesets[currentRuleset]);
				}
				else
				{
					this.screen.ShowDescription("", "", null);
				}
			}
		}
		
		/// <summary>
		/// Show the first description found of the currently focused elements.
		/// </summary>
		public override bool ShowFirstDescription()
		{
			if (this.slotBox != null && this.slotBox.Focused && this.slotChoice != null
				&& this.currentSlot >= 0 && this.currentSlot < this.slotChoice.Length)
			{
				this.ShowDescription(this.slotBox);
				return true;
			}
			else if (this.typeBox != null && this.typeBox.Focused && this.typeChoice != null
				&& this.currentType >= 0 && this.currentType < this.typeChoice.Length)
			{
				this.ShowDescription(this.typeBox);
				return true;
			}
			else if (this.rulesetBox != null && this.rulesetBox.Focused && this.rulesetChoice != null
				&& this.currentRuleset >= 0 && this.currentRuleset < this.rulesetChoice.Length)
			{
				this.ShowDescription(this.rulesetBox);
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Set the focus to the first opened box, that can be focused.
		/// </summary>
		public override bool FocusFirst()
		{
			if (this.slotBox != null)
			{
				this.slotBox.SetFocus();
				return true;
			}
			else if (this.typeBox != null)
			{
				this.typeBox.SetFocus();
				return true;
			}
			else if (this.rulesetBox != null)
			{
				this.rulesetBox.SetFocus();
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Is this part focused right now?
		/// </summary>
		public override bool IsFocused()
		{
			return (this.slotBox != null && this.slotBox.Focused)
				|| (this.typeBox != null && this.typeBox.Focused)
				|| (this.rulesetBox != null && this.rulesetBox.Focused);
		}
		
		/// <summary>
		/// Refreshes the content.
		/// </summary>
		public override void Refresh()
		{
			// mark refresh false
			this.markRefresh = false;
			
			// When the type box isn't shown the type list is still rebuilt, since the ruleset list
			// and the type keys read aiTypes and tmpTypeID.
			if (GUIBox.IsActive(this.slotBox))
			{
				this.ShowSlots();
			}
			if (GUIBox.IsActive(this.typeBox))
			{
				this.ShowTypes(false);
			}
			else
			{
				this.CreateTypeList();
			}
			if (GUIBox.IsActive(this.rulesetBox))
			{
				this.ShowRulesets(false);
			}
		}
		
		/// <summary>
		/// Shows the slot selection.
		/// </summary>
		public override void Show(MenuScreen s)
		{
			this.screen = s;
			// The type list is built before the parent type is reset, so it uses the parent type
			// left from the last time the screen was shown.
			this.CreateTypeList();
			this.currentParentType = (this.setStartParentType
				? this.startParentTypeID : -1);
			
			// synchronize GUIlist IDs
			if (MenuTypeDisplay.GUIBox == this.typeDisplay
				&& this.displayRuleset == MenuBoxDisplay.Same)
			{
				this.typeBoxID = this.rulesetBoxID;
			}
			if (this.displayType == MenuBoxDisplay.Same)
			{
				this.slotBoxID = this.typeBoxID;
			}
			// events
			this.screen.Combatant.Changed += this.CombatantChanged;
			this.screen.Combatant.AI.Changed += this.CombatantChanged;
			this.screen.Combatant.Inventory.Changed += this.MarkRefresh;
			// show
			this.Show();
		}
		
		/// <summary>
		/// The character was changed.
		/// </summary>
		/// <param name="old">The old character.</param>
		public override void ChangeCombatant(Combatant old)
		{
			// events
			old.Changed -= this.CombatantChanged;
			old.AI.Changed -= this.CombatantChanged;
			old.Inventory.Changed -= this.MarkRefresh;
			this.screen.Combatant.Changed += this.CombatantChanged;
			this.screen.Combatant.AI.Changed += this.CombatantChanged;
			this.screen.Combatant.Inventory.Changed += this.MarkRefresh;
			this.MarkRefresh();
		}
		
		/// <summary>
		/// Closes the menu part.
		/// </summary>
		/// <param name="closeImmediately">Close without closing animation</param>
		public override void Close(bool closeImmediately)
		{
			// events
			if (this.screen != null && this.screen.Combatant != null)
			{
				this.screen.Combatant.Changed -= this.CombatantChanged;
				this.screen.Combatant.AI.Changed -= this.CombatantChanged;
				this.screen.Combatant.Inventory.Changed -= this.MarkRefresh;
			}
			// close box
			if (GUIBox.IsActive(this.slotBox))
			{
				// Closing immediately clears the field right away; otherwise Closed clears it when
				// the closing animation ends.
				if (closeImmediately)
				{
					this.slotBox.SetOutDone();
					this.slotBox = null;
				}
				else
				{
					this.slotBox.InitOut(GUIBoxClosingBehaviour.Exit);
				}
			}
			if (GUIBox.IsActive(this.typeBox))
			{
				if (closeImmediately)
				{
					this.typeBox.SetOutDone();
					this.typeBox = null;
				}
				else
				{
					this.typeBox.InitOut(GUIBoxClosingBehaviour.Exit);
				}
			}
			if (GUIBox.IsActive(this.rulesetBox))
			{
				if (closeImmediately)
				{
					this.rulesetBox.SetOutDone();
					this.rulesetBox = null;
				}
				else
				{
					this.rulesetBox.InitOut(GUIBoxClosingBehaviour.Exit);
				}
			}
		}
		
		/// <summary>
		/// The combatant of the AI ruleset listing was changed.
		/// </summary>
		/// <param name="c">The combatant.</param>
		public void CombatantChanged(Combatant c)
		{
			this.MarkRefresh();
		}
		
		/// <summary>
		/// Resets the selection settings.
		/// </summary>
		public override void ResetSelection()
		{
			this.currentSlot = 0;
			this.currentType = 0;
			this.currentRuleset = 0;
			this.lastTypeSelection.Clear();
		}
		
		/// <summary>
		/// Shows the boxes.
		/// </summary>
		public void Show()
		{
			// Without remembered selection every open starts at the first slot, type and ruleset.
			if(!this.screen.RememberSelection)
			{
				this.currentSlot = 0;
				this.currentType = 0;
				this.currentRuleset = 0;
				this.lastTypeSelection.Clear();
			}
			// slots
			this.ShowSlots();
			if (MenuBoxDisplay.Multi == this.displayType)
			{
				if (MenuTypeDisplay.GUIBox == this.typeDisplay)
				{
					this.ShowTypes(false);
					if (MenuBoxDisplay.Multi == this.displayRuleset)
					{
						this.ShowRulesets(false);
					}
				}
				else
				{
					this.ShowRulesets(false);
				}
			}
			// focus
			this.slotBox.SetFocus();
			// Called directly so the description of the slot is shown even if focusing doesn't
			// report a selection.
			this.SelectionChanged(this.currentSlot, this.slotBox);
		}

		/// <summary>
		/// Called when this box gained the focus.
		/// </summary>
		/// <param name="origin">The origin.</param>
		public void FocusGained(GUIBox origin)
		{
			// check for character changes
			if (this.screen != null && this.screen.Combatant != null)
			{
				// Pending 'new' mark changes of the rulesets are applied before boxes react to the
				// focus change.
				this.screen.Combatant.Inventory.AIRulesets.CheckDataChanged();
			}

			if (this.slotBox == origin && GUIBox.IsActive(this.slotBox)
				&& this.slotChoice != null
				&& this.currentSlot >= 0 && this.currentSlot < this.slotChoice.Length)
			{
				this.ShowDescription(origin);
				// Returning to the slot box in Sequence mode closes the boxes that only belong to
				// the previous slot choice.
				if (MenuBoxDisplay.Sequence == this.displayType)
				{
					if (GUIBox.IsActive(this.typeBox))
					{
						this.typeBox.InitOut(GUIBoxClosingBehaviour.None);
					}
					if (GUIBox.IsActive(this.rulesetBox))
					{
						this.rulesetBox.InitOut(GUIBoxClosingBehaviour.None);
					}
				}
				if (GUIBox.IsActive(this.rulesetBox))
				{
					// With 'Same' the ruleset box is the type box object, so it is handed back and
					// shows types again.
					if (MenuBoxDisplay.Same == this.displayRuleset
						&& MenuTypeDisplay.GUIBox == this.typeDisplay)
					{
						this.typeBox = this.rulesetBox;
						this.rulesetBox = null;
						this.ShowTypes(false);
					}
					else if (MenuBoxDisplay.Sequence == this.displayRuleset)
					{
						this.rulesetBox.InitOut(GUIBoxClosingBehaviour.None);
					}
					else if (MenuBoxDisplay.One == this.displayRuleset)
					{
						// Closing with Root makes Closed reopen the type box and keep the focus on
						// the slot box.
						this.rulesetBox.InitOut(GUIBoxClosingBehaviour.Root);
					}
				}
			}
			else if (this.typeBox == origin && GUIBox.IsActive(this.typeBox)
				&& this.typeChoice != null
				&& this.currentType >= 0 && this.currentType < this.typeChoice.Length)
			{
				this.ShowDescription(origin);
				if (MenuBoxDisplay.Sequence == this.displayRuleset
					&& GUIBox.IsActive(this.rulesetBox))
				{
					this.rulesetBox.InitOut(GUIBoxClosingBehaviour.None);
				}
			}
			else if (this.rulesetBox == origin && GUIBox.IsActive(this.rulesetBox)
				&& this.rulesetChoice != null
				&& this.currentRuleset >= 0 && this.currentRuleset < this.rulesetChoice.Length)
			{
				this.ShowDescription(origin);
				// unmark view
				this.UnmarkView();
				// unmark selection
				this.UnmarkSelection();
			}
		}
		
		/// <summary>
		/// Called when this box lost the focus.
		/// </summary>
		/// <param name="origin">The origin.</param>
		public void FocusLost(GUIBox origin)
		{
			if (this.rulesetBox == origin)
			{
				if (GUIBox.IsActive(this.rulesetBox) && MenuTypeDisplay.GUIBox == this.typeDisplay
					&& MenuBoxDisplay.Sequence == this.displayRuleset)
				{
					this.rulesetBox.InitOut(GUIBoxClosingBehaviour.None);
				}
			}
		}
		
		/// <summary>
		/// Called when the position of the mouse cursor is not over the GUIBox.
		/// </summary>
		/// <param name="origin">The origin.</param>
		public void OutOfBoxClick(GUIBox origin)
		{
			// boxes can't be unfocused
		}
		
		/// <summary>
		/// Shows the slots.
		/// </summary>
		void ShowSlots()
		{
			this.CreateSlotChoices();
			
			// create box
			if (this.slotBox == null || this.slotBox.IsClosing || this.slotBox.IsClosed)
			{
				this.slotBox = ORK.GUIBoxes.Create(this.slotBoxID);
				this.slotBox.inPause = this.screen.pauseGame;
				this.slotBox.InitIn();
			}
			// Keeps the selection within the choices after the slot count changed.
			ValueHelper.Limit(ref this.currentSlot, 0, this.slotChoice.Length - 1);
			if (this.slotBox.Content == null)
			{
				this.slotBox.Content = new DialogueContent("",
					this.useSlotTitle ? this.slotTitle[ORK.Game.Language] : "",
					this.slotChoice, this, currentSlot);
				((DialogueContent)this.slotBox.Content).Header = this.slotHeaderTexts.GetContent();
			}
			else
			{
				((DialogueContent)this.slotBox.Content).Update("",
					this.useSlotTitle ? this.slotTitle[ORK.Game.Language] : "",
					this.slotChoice, this.currentSlot);
				((DialogueContent)this.slotBox.Content).Header = this.slotHeaderTexts.GetContent();
			}
			if (MenuBoxDisplay.Sequence == this.displayType)
			{
				// close others
				if (GUIBox.IsActive(this.typeBox))
				{
					this.typeBox.InitOut(GUIBoxClosingBehaviour.None);
				}
				if (GUIBox.IsActive(this.rulesetBox))
				{
					this.rulesetBox.InitOut(GUIBoxClosingBehaviour.None);
				}
			}
			// In Sequence mode the ruleset box belongs to a selected type, so it is closed when
			// the slots are shown again.
			if (MenuTypeDisplay.GUIBox == this.typeDisplay
				&& MenuBoxDisplay.Sequence == this.displayRuleset && GUIBox.IsActive(this.rulesetBox))
			{
				this.rulesetBox.InitOut(GUIBoxClosingBehaviour.None);
			}
			if (this.slotBox.Focused)
			{
				this.SelectionChanged(this.currentSlot, this.slotBox);
			}
		}

		/// <summary>
		/// Shows the types.
		/// </summary>
		void ShowTypes(bool openFocused)
		{
			this.CreateTypeChoices();
			
			// create box
			if (this.typeBox == null || this.typeBox.IsClosing || this.typeBox.IsClosed)
			{
				this.typeBox = ORK.GUIBoxes.Create(this.typeBoxID);
				this.typeBox.inPause = this.screen.pauseGame;
				this.typeBox.openFocused = openFocused;
				this.typeBox.InitIn();
			}
			ValueHelper.Limit(ref this.currentType, 0, this.typeChoice.Length - 1);
			if (this.typeBox.Content == null)
			{
				this.typeBox.Content = new DialogueContent("",
					this.useTypeTitle ? this.typeTitle[ORK.Game.Language] : "",
					this.typeChoice, this, currentType);
				((DialogueContent)this.typeBox.Content).Header = this.typeHeaderTexts.GetContent();
			}
			else
			{
				((DialogueContent)this.typeBox.Content).Update("",
					this.useTypeTitle ? this.typeTitle[ORK.Game.Language] : "",
					this.typeChoice, this.currentType);
				((DialogueContent)this.typeBox.Content).Header = this.typeHeaderTexts.GetContent();
			}
			if (this.typeBox.Focused)
			{
				this.SelectionChanged(this.currentType, this.typeBox);
			}
		}
		
		/// <summary>
		/// Shows the rulesets.
		/// </summary>
		void ShowRulesets(bool openFocused)
		{
			this.CreateRulesetChoices();
			
			// create box
			if (this.rulesetBox == null || this.rulesetBox.IsClosing || this.rulesetBox.IsClosed)
			{
				this.rulesetBox = ORK.GUIBoxes.Create(this.rulesetBoxID);
				this.rulesetBox.inPause = this.screen.pauseGame;
				this.rulesetBox.openFocused = openFocused;
				this.rulesetBox.InitIn();
			}
			// A null ruleset list happens when there is no combatant; the selection falls back to
			// 0.
			if (this.rulesetChoice == null)
			{
				this.currentRuleset = 0;
			}
			else
			{
				ValueHelper.Limit(ref this.currentRuleset, 0, this.rulesetChoice.Length - 1);
			}
			if (this.rulesetBox.Content == null)
			{
				this.rulesetBox.Content = new DialogueContent("", this.GetTitle(),
					this.rulesetChoice, this, currentRuleset);
				((DialogueContent)this.rulesetBox.Content).Header = this.headerTexts.GetContent();
			}
			else
			{
				((DialogueContent)this.rulesetBox.Content).Update("",
					this.GetTitle(), this.rulesetChoice, this.currentRuleset);
				((DialogueContent)this.rulesetBox.Content).Header = this.headerTexts.GetContent();
			}
			// In tab mode the types are shown as tabs of the ruleset box with the current type
			// selected.
			if (MenuTypeDisplay.Tabs == this.typeDisplay)
			{
				this.rulesetBox.Content.SetTabs(this.typeChoice, this.currentType);
			}
			// unmark view
			if (this.rulesetBox.Focused)
			{
				this.UnmarkView();
				this.SelectionChanged(this.currentRuleset, this.rulesetBox);
			}
		}
		
		/// <summary>
		/// Gets the title for the ruleset box.
		/// </summary>
		/// <returns>The title.</returns>
		string GetTitle()
		{
			if (this.useTitle)
			{
				// get title
				if ((MenuTypeDisplay.GUIBox == this.typeDisplay
					|| MenuTypeDisplay.Tabs == this.typeDisplay) && this.typeChoice != null
					&& this.currentType >= 0 && this.currentType < this.typeChoice.Length
					&& this.typeAction[this.currentType] != -1)
				{
					return this.title[ORK.Game.Language].Replace("%n",
						this.typeChoice[this.currentType].Content.text);
				}
				else
				{
					// With no type display the name comes from tmpTypeID: the 'All' button name
					// for -2, the type name for a real type.
					if (this.typeDisplay == MenuTypeDisplay.None)
					{
						if (this.tmpTypeID == -2 && this.addAllTypeChoice)
						{
							return this.title[ORK.Game.Language].Replace(
								"%n", this.allTypeButton.button[ORK.Game.Language].GetName());
						}
						if (this.tmpTypeID >= 0)
						{
							return this.title[ORK.Game.Language].Replace(
								"%n", ORK.AITypes.GetName(this.tmpTypeID));
						}
					}
					// With nothing to name, "%n" is removed from the title.
					return this.title[ORK.Game.Language].Replace("%n", "");
				}
			}
			return "";
		}
		
		/// <summary>
		/// A box was closed completely.
		/// </summary>
		/// <param name="origin">The origin.</param>
		public void Closed(GUIBox origin)
		{
			// Exit means the whole part is closing, so only the reference is cleared and no other
			// box is opened.
			if (GUIBoxClosingBehaviour.Exit == origin.closingBehaviour)
			{
				if (this.slotBox == origin)
				{
					this.slotBox = null;
				}
				else if (this.typeBox == origin)
				{
					this.typeBox = null;
				}
				else if (this.rulesetBox == origin)
				{
					this.rulesetBox = null;
				}
			}
			else
			{
				if (this.slotBox == origin)
				{
					this.slotBox = null;
					// Default closing happens after a choice in 'One' mode, so the next box in the
					// chain opens focused.
					if (GUIBoxClosingBehaviour.Default == origin.closingBehaviour)
					{
						if (MenuTypeDisplay.GUIBox == this.typeDisplay)
						{
							if (MenuBoxDisplay.One == this.displayType)
							{
								this.ShowTypes(true);
							}
						}
						else
						{
							if (MenuBoxDisplay.One == this.displayType)
							{
								this.ShowRulesets(true);
							}
						}
					}
				}
				else if (this.typeBox == origin)
				{
					this.typeBox = null;
					if (GUIBoxClosingBehaviour.Default == origin.closingBehaviour)
					{
						if (MenuBoxDisplay.One == this.displayRuleset)
						{
							this.ShowRulesets(true);
						}
					}
					else if (GUIBoxClosingBehaviour.Cancel == origin.closingBehaviour)
					{
						if (MenuBoxDisplay.One == this.displayType)
						{
							this.ShowSlots();
						}
					}
				}
				else if (this.rulesetBox == origin)
				{
					this.rulesetBox = null;
					// Root closing (after refocusing the slot box) reopens the type box without
					// focus.
					if (GUIBoxClosingBehaviour.Root == origin.closingBehaviour)
					{
						if (MenuTypeDisplay.GUIBox == this.typeDisplay
							&& MenuBoxDisplay.One == this.displayRuleset)
						{
							this.ShowTypes(false);
							// set focus
							if (this.slotBox != null)
							{
								this.slotBox.SetFocus();
							}
						}
					}
					else if (GUIBoxClosingBehaviour.Cancel == origin.closingBehaviour)
					{
						if (MenuTypeDisplay.GUIBox == this.typeDisplay)
						{
							if (MenuBoxDisplay.One == this.displayRuleset)
							{
								this.ShowTypes(true);
							}
						}
						else
						{
							if (MenuBoxDisplay.One == this.displayType)
							{
								this.ShowSlots();
							}
						}
					}
				}
			}
		}
		
		/// <summary>
		/// A choice was selected.
		/// </summary>
		/// <param name="index">The selected index.</param>
		/// <param name="origin">The origin.</param>
		public void ChoiceSelected(int index, GUIBox origin)
		{
			if (this.slotBox == origin && this.slotChoice != null
				&& index >= 0 && index < this.slotChoice.Length)
			{
				if (this.currentSlot != index)
				{
					this.SelectionChanged(index, origin);
				}
				this.currentSlot = index;

				// Action -1 is the back button.
				if (this.slotAction[this.currentSlot] == -1)
				{
					this.Cancel(this.slotBox);
				}
				else
				{
					if (MenuTypeDisplay.GUIBox == this.typeDisplay)
					{
						// With 'Same' the slot box object is handed to the types and reused; the
						// slot box field is cleared so it isn't closed twice.
						if (this.displayType == MenuBoxDisplay.Same)
						{
							this.typeBox = this.slotBox;
							this.slotBox = null;
							this.ShowTypes(true);
						}
						else if (MenuBoxDisplay.One == this.displayType)
						{
							// In 'One' mode closing the slot box with the default behaviour makes
							// Closed open the next box.
							this.slotBox.InitOut();
						}
						else if (MenuBoxDisplay.Multi == this.displayType)
						{
							this.typeBox.SetFocus();
						}
						else if (MenuBoxDisplay.Sequence == this.displayType)
						{
							this.ShowTypes(true);
						}
					}
					else
					{
						if (this.displayType == MenuBoxDisplay.Same)
						{
							this.rulesetBox = this.slotBox;
							this.slotBox = null;
							this.ShowRulesets(true);
						}
						else if (MenuBoxDisplay.One == this.displayType)
						{
							this.slotBox.InitOut();
						}
						else if (MenuBoxDisplay.Multi == this.displayType)
						{
							this.rulesetBox.SetFocus();
						}
						else if (MenuBoxDisplay.Sequence == this.displayType)
						{
							this.ShowRulesets(true);
						}
					}
				}
			}
			else if (this.typeBox == origin && this.typeChoice != null
				&& index >= 0 && index < this.typeChoice.Length)
			{
				if (this.currentType != index)
				{
					this.SelectionChanged(index, origin);
				}
				this.currentType = index;
				if (this.typeAction[this.currentType] == -1)
				{
					this.Cancel(typeBox);
				}
				else
				{
					// No parent navigation happens when sub-types are merged or for the 'All'
					// choice.
					AIType type = !this.mergeSubTypes
						&& this.typeAction[this.currentType] != -2
						? ORK.AITypes.Get(this.typeAction[this.currentType]) : null;
					// A type with sub-types opens its sub-types instead of its rulesets, restoring
					// the selection last used inside that parent.
					if (type != null && type.ID != this.currentParentType && type.HasSubTypes())
					{
						this.currentParentType = type.ID;
						if (this.lastTypeSelection.ContainsKey(this.currentParentType))
						{
							this.currentType = this.lastTypeSelection[
								this.currentParentType];
						}
						else
						{
							this.currentType = 0;
						}
						this.ShowTypes(true);
					}
					else
					{
						if (this.displayRuleset == MenuBoxDisplay.Same)
						{
							this.rulesetBox = this.typeBox;
							this.typeBox = null;
							this.ShowRulesets(true);
						}
						else if (MenuBoxDisplay.One == this.displayRuleset)
						{
							this.typeBox.InitOut();
						}
						else if (MenuBoxDisplay.Multi == this.displayRuleset)
						{
							this.rulesetBox.SetFocus();
						}
						else if (MenuBoxDisplay.Sequence == this.displayRuleset)
						{
							this.ShowRulesets(true);
						}
					}
				}
			}
			else if (this.rulesetBox == origin && this.rulesetChoice != null
				 && index >= 0 && index < this.rulesetChoice.Length)
			{
				this.currentRuleset = index;
				
				bool changed = false;
				// A null entry is one of the added buttons; the action tells back (-1) from
				// unequip (-2).
				if(this.rulesets[this.currentRuleset] == null)
				{
					if(this.rulesetAction[this.currentRuleset] == -1)
					{
						this.Cancel(this.rulesetBox);
					}
					else if(this.rulesetAction[this.currentRuleset] == -2)
					{
						// The equip and unequip calls act on the slot index stored for the current
						// slot choice.
						this.screen.Combatant.AI.UnequipAIRulesetAccess(
							this.slotAction[this.currentSlot], this.screen.Combatant.IsPlayerControlled(), true);
						changed = true;
					}
				}
				else if(this.rulesetAction[this.currentRuleset] >= 0)
				{
					this.screen.Combatant.AI.EquipAIRulesetAccess(
						this.rulesetAction[this.currentRuleset],
						this.slotAction[this.currentSlot],
						this.screen.Combatant.IsPlayerControlled(),
						this.screen.Combatant.IsPlayerControlled(), true);
					changed = true;
				}
				if(changed)
				{
					// After a change the flow returns to the slot box; in 'Same' modes the shared
					// box object is handed back to the slot field first.
					if(MenuTypeDisplay.GUIBox == this.typeDisplay)
					{
						if(MenuBoxDisplay.Same == this.displayType
							&& MenuBoxDisplay.Same == this.displayRuleset)
						{
							this.slotBox = this.rulesetBox;
							this.rulesetBox = null;
						}
						else if(MenuBoxDisplay.Multi == this.displayType)
						{
							if (MenuBoxDisplay.Same == this.displayRuleset)
							{
								this.typeBox = this.rulesetBox;
								this.rulesetBox = null;
								this.ShowTypes(true);
							}
							else if(MenuBoxDisplay.One == this.displayRuleset)
							{
								this.ShowTypes(true);
							}
							else if(MenuBoxDisplay.Sequence == this.displayRuleset)
							{
								this.rulesetBox.InitOut(GUIBoxClosingBehaviour.None);
							}
						}
						else
						{
							if (this.displayRuleset != MenuBoxDisplay.Multi
								&& GUIBox.IsActive(this.rulesetBox))
							{
								this.rulesetBox.InitOut(GUIBoxClosingBehaviour.None);
							}
							if (GUIBox.IsActive(this.typeBox))
							{
								this.typeBox.InitOut(GUIBoxClosingBehaviour.None);
							}
						}
					}
					else
					{
						if (this.displayType == MenuBoxDisplay.Same)
						{
							this.slotBox = this.rulesetBox;
							this.rulesetBox = null;
						}
						else if (this.displayType != MenuBoxDisplay.Multi
							&& GUIBox.IsActive(this.rulesetBox))
						{
							this.rulesetBox.InitOut(GUIBoxClosingBehaviour.None);
						}
					}
					// The slot list is rebuilt to show the new equipment before the focus moves
					// there.
					this.ShowSlots();
					this.slotBox.SetFocus();
				}
			}
		}
		
		/// <summary>
		/// The selection was changed.
		/// </summary>
		/// <param name="index">The selected index.</param>
		/// <param name="origin">The origin.</param>
		public void SelectionChanged(int index, GUIBox origin)
		{
			if (this.slotBox == origin)
			{
				this.currentSlot = index;
				this.ShowDescription(origin);
			}
			else if (this.typeBox == origin)
			{
				this.currentType = index;
				this.ShowDescription(origin);
				
				// The type selection is remembered per parent type so going into or out of a
				// parent restores it.
				if (this.lastTypeSelection.ContainsKey(this.currentParentType))
				{
					this.lastTypeSelection[this.currentParentType] = this.currentType;
				}
				else
				{
					this.lastTypeSelection.Add(this.currentParentType, this.currentType);
				}
				
				// In Multi mode the rulesets follow the type selection; in Sequence mode only
				// while the ruleset box is open.
				if (this.displayRuleset == MenuBoxDisplay.Multi)
				{
					this.ShowRulesets(false);
				}
				else if (this.displayRuleset == MenuBoxDisplay.Sequence
					&& GUIBox.IsActive(this.rulesetBox))
				{
					this.ShowRulesets(false);
				}
				this.typeBox.SetFocus();
			}
			else if (this.rulesetBox == origin)
			{
				this.currentRuleset = index;
				this.ShowDescription(origin);
				// unmark selection
				if (rulesetBox.Focused)
				{
					this.UnmarkSelection();
				}
			}
		}
		
		/// <summary>
		/// The tab has changed.
		/// </summary>
		/// <param name="index">The tab index.</param>
		/// <param name="box">The GUI box.</param>
		public void TabChanged(int index, GUIBox box)
		{
			if (this.rulesetBox == box)
			{
				// Tabs carry type indexes, so the tab index becomes currentType.
				this.currentType = index;
				this.ShowRulesets(false);
			}
		}
		
		/// <summary>
		/// The canceled with the input.
		/// </summary>
		/// <param name="origin">The origin.</param>
		public void Canceled(GUIBox origin)
		{
			origin.Audio.PlayCancel();
			this.Cancel(origin);
		}
		
		/// <summary>
		/// Complete canceling.
		/// </summary>
		/// <param name="origin">The origin.</param>
		private void Cancel(GUIBox origin)
		{
			// check for character changes
			this.screen.Combatant.Inventory.AIRulesets.CheckDataChanged();

			// Cancel in the slot box closes the whole menu screen.
			if (this.slotBox == origin)
			{
				// close screen
				this.screen.Close();
			}
			else if (this.typeBox == origin)
			{
				// At the root parent, cancel leaves the type box; inside a sub-type level it moves
				// up to the parent type instead.
				if (this.currentParentType == (this.setStartParentType
					? this.startParentTypeID : -1))
				{
					if (this.displayType == MenuBoxDisplay.Same)
					{
						this.slotBox = this.typeBox;
						this.typeBox = null;
						this.ShowSlots();
					}
					else if (MenuBoxDisplay.One == this.displayType)
					{
						this.typeBox.InitOut(GUIBoxClosingBehaviour.Cancel);
						// In 'One' mode with Multi rulesets, the ruleset box shown next to the
						// types closes with them.
						if (MenuBoxDisplay.Multi == this.displayRuleset)
						{
							this.rulesetBox.InitOut(GUIBoxClosingBehaviour.None);
						}
					}
					else if (MenuBoxDisplay.Multi == this.displayType)
					{
						this.slotBox.SetFocus();
					}
					else if (MenuBoxDisplay.Sequence == this.displayType)
					{
						this.typeBox.InitOut(GUIBoxClosingBehaviour.None);
						this.slotBox.SetFocus();
					}
				}
				else
				{
					// The parent type's own parent becomes the new level, and its last selection
					// is restored.
					this.currentParentType = ORK.AITypes.Get(this.currentParentType).ParentType;
					if (this.lastTypeSelection.ContainsKey(this.currentParentType))
					{
						this.currentType = this.lastTypeSelection[
							this.currentParentType];
					}
					else
					{
						this.currentType = 0;
					}
					this.ShowTypes(true);
				}
			}
			else if (this.rulesetBox == origin)
			{
				if (MenuTypeDisplay.GUIBox == this.typeDisplay)
				{
					if (this.displayRuleset == MenuBoxDisplay.Same)
					{
						this.typeBox = rulesetBox;
						this.rulesetBox = null;
						this.ShowTypes(true);
					}
					else if (MenuBoxDisplay.One == this.displayRuleset)
					{
						this.rulesetBox.InitOut(GUIBoxClosingBehaviour.Cancel);
					}
					else if (MenuBoxDisplay.Multi == this.displayRuleset)
					{
						this.typeBox.SetFocus();
					}
					else if (MenuBoxDisplay.Sequence == this.displayRuleset)
					{
						this.rulesetBox.InitOut(GUIBoxClosingBehaviour.None);
						this.typeBox.SetFocus();
					}
				}
				else
				{
					if (this.displayType == MenuBoxDisplay.Same)
					{
						this.slotBox = this.rulesetBox;
						this.rulesetBox = null;
						this.ShowSlots();
					}
					else if (MenuBoxDisplay.One == this.displayType)
					{
						this.rulesetBox.InitOut(GUIBoxClosingBehaviour.Cancel);
					}
					else if (MenuBoxDisplay.Multi == this.displayType)
					{
						this.slotBox.SetFocus();
					}
					else if (MenuBoxDisplay.Sequence == this.displayType)
					{
						this.rulesetBox.InitOut(GUIBoxClosingBehaviour.None);
						this.slotBox.SetFocus();
					}
				}
			}
		}
		
		/// <summary>
		/// A shortcut was dropped.
		/// </summary>
		/// <param name="drag">The dragged info.</param>
		public void Dropped(DragInfo drag)
		{
			// refresh everything
			this.MarkRefresh();
		}

		/// <summary>
		/// A shortcut was dropped on a combatant.
		/// </summary>
		/// <returns><c>true</c>, if the shortcut was used on the combatant, <c>false</c> otherwise.</returns>
		/// <param name="c">The combatant.</param>
		/// <param name="drag">The dragged info.</param>
		public bool DroppedOnCombatant(Combatant c, DragInfo drag)
		{
			ShortcutHUDWrapper hudWrapper;
			if (drag != null && drag.IsShortcut(out hudWrapper))
			{
				if (hudWrapper.UseOn(c, true))
				{
					return true;
				}
			}
			return false;
		}
		
		// world
		/// <summary>
		/// The shortcut was dropped somewhere in the world.
		/// </summary>
		/// <param name="position">The world position.</param>
		/// <param name="drag">The dragged info.</param>
		public bool DroppedToWorld(Vector3 position, DragInfo drag)
		{
			return false;
		}
		
		/// <summary>
		/// The shortcut was dropped on a choice.
		/// </summary>
		/// <param name="index">The choice index.</param>
		/// <param name="origin">GUIBox where the dropping happened.</param>
		/// <param name="drag">The dragged info.</param>
		/// <param name="playDropAudio">Play drop audio.</param>
		public void ChoiceDropped(int index, GUIBox origin, DragInfo drag, ref GUIBoxAudioType playDropAudio)
		{
			ShortcutHUDWrapper info;
			if (drag != null && drag.IsShortcut(out info) &&
				info.Shortcut is AIRulesetShortcut)
			{
				if (this.slotBox == origin && index >= 0 && index < this.slotAction.Length
					&& this.slotAction[index] >= 0 && this.slotAction[index]
					< this.screen.Combatant.AI.AIRulesetSlot.Length)
				{
					// unequip from source
					if (info.User != null)
					{
						info.User.AI.UnequipAIRulesetAccess(info.ShortcutSlot, true, true);
					}
					// equip on combatant
					this.screen.Combatant.AI.EquipAIRulesetAccess(info.Shortcut.ID,
						this.slotAction[index], true, true, true);
					
					this.slotBox.Content.Selection = index;
					this.currentSlot = index;
					// Same box cleanup as after choosing a slot, since the drop selected this
					// slot.
					if (MenuBoxDisplay.Sequence == this.displayType)
					{
						if (GUIBox.IsActive(this.typeBox))
						{
							this.typeBox.InitOut(GUIBoxClosingBehaviour.None);
						}
						if (GUIBox.IsActive(this.rulesetBox))
						{
							this.rulesetBox.InitOut(GUIBoxClosingBehaviour.None);
						}
					}
					if (MenuTypeDisplay.GUIBox == this.typeDisplay
						&& MenuBoxDisplay.Sequence == this.displayRuleset
						&& GUIBox.IsActive(this.rulesetBox))
					{
						this.rulesetBox.InitOut(GUIBoxClosingBehaviour.None);
					}
					this.slotBox.SetFocus();
				}
				else if (info.User != null && (this.typeBox == origin || this.rulesetBox == origin))
				{
					info.User.AI.UnequipAIRulesetAccess(info.ShortcutSlot, true, true);
				}
			}
		}
		
		/// <summary>
		/// Unmarks the rulesets in the view.
		/// </summary>
		void UnmarkView()
		{
			// Unmarking the view only marks the data changed with false, while unmarking a
			// selection passes true.
			if (MarkNewContent.AIRuleset.IsUnmarkView)
			{
				for (int i = 0; i < this.rulesets.Count; i++)
				{
					if (this.rulesets[i] != null && MarkNewContent.AIRuleset.UnmarkView(this.rulesets[i], -1))
					{
						this.screen.Combatant.Inventory.AIRulesets.MarkDataChanged(false);
					}
				}
			}
		}
		
		/// <summary>
		/// Unmarks the selected ruleset.
		/// </summary>
		void UnmarkSelection()
		{
			if (this.rulesets != null && this.currentRuleset >= 0 && this.currentRuleset < this.rulesets.Count)
			{
				if (this.rulesets[this.currentRuleset] != null
					&& MarkNewContent.AIRuleset.UnmarkSelection(this.rulesets[this.currentRuleset], -1))
				{
					this.screen.Combatant.Inventory.AIRulesets.MarkDataChanged(true);
				}
			}
		}
	}
}
