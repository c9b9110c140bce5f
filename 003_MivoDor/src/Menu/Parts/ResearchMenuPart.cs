/*
 * Drives a research menu that leads from research types to research trees, tree items and a
 * details box where research is started or cancelled. Each level rebuilds a choice array from the
 * screen combatant's research data and keeps a selection index. Trees come from the selected type,
 * items from the selected tree and details from the selected item. The Show* methods open, reuse
 * or close the four GUI boxes according to the Same, One, Multi and Sequence settings, and the box
 * callbacks move focus between levels. Show(MenuScreen) must run first, because it stores the
 * screen and subscribes to combatant events that Close removes.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using MivoDor;
using MivoDor.Behaviours;
using MivoDor.Menu;

namespace MivoDor.Menu.Parts
{
	/// <summary>
	/// Menu part displaying researchs in a box.
	/// </summary>
	[ORKEditorHelp("Research", "Displays research trees, optionally separated by research types.", "")]
	public class ResearchMenuPart : BaseMenuPart, IChoice, IChoiceSimple, ITabChoice
	{
		/// <summary>
		/// Close this menu screen after starting research.
		/// </summary>
		[ORKEditorHelp("Close After Start", "Close this menu screen after starting research.", "")]
		public bool closeAfterStart = false;
		/// <summary>
		/// Close this menu screen after stopping research.
		/// </summary>
		[ORKEditorHelp("Close After Stop", "Close this menu screen after stopping research.", "")]
		public bool closeAfterStop = false;
		/// <summary>
		/// Don't return to previously opened menu screens when closing the screen after use.
		/// </summary>
		[ORKEditorHelp("Don't Return", "Don't return to previously opened menu screens when closing the screen after use.", "")]
		public bool closeAfterNoReturn = false;
		/// <summary>
		/// Close all currently opened menu screens.
		/// </summary>
		[ORKEditorHelp("Close All", "Close all currently opened menu screens.", "")]
		[ORKEditorLayout("closeAfterNoReturn", true, endCheckGroup = true, endGroups = 2)]
		public bool closeAfterAll = false;
		
		/// <summary>
		/// ALL types will be available.
		/// If disabled, you have to select the research types that will be available.
		/// </summary>
		[ORKEditorHelp("All Research Types", "All research types will be available.\nIf disabled, you have to select the research types that will be available.", "")]
		[ORKEditorInfo("Available Research Types", "Define what research types will be displayed in this menu screen.", "")]
		public bool allTypes = true;
		/// <summary>
		/// Select the research type that will be available.
		/// </summary>
		[ORKEditorHelp("Research Type", "Select the research type that will be available.", "")]
		[ORKEditorArray(false, "Add Research Type", "Adds a research type that will be available.", "", 
		                "Remove", "Removes this research type.", "", noRemoveCount = 1, isHorizontal = true)]
		[ORKEditorLayout(elseCheckGroup = true, endCheckGroup = true, autoInit = true, autoSize = 1)]
		public int[] availableTypeID;
		
		/// <summary>
		/// Display all research trees from sub-types of a selected type.
		/// Only the root parent types (or lowest available types) will be displayed.
		/// </summary>
		[ORKEditorHelp("Merge Sub-Types", "Display all research trees from sub-types of a selected type.\n" +
		               "Only the root parent types (or lowest available types) will be displayed.", "")]
		public bool mergeSubTypes = false;
		/// <summary>
		/// A tooltip HUD can be displayed when the mouse position is over a type menu item.
		/// </summary>
		[ORKEditorHelp("Enable Tooltip", "A tooltip HUD can be displayed when the mouse position is over a type menu item.", "")]
		public bool enableTypeTooltip = false;
		
		/// <summary>
		/// The Sorter of the research types.
		/// </summary>
		public TypeSorter typeSorter = new TypeSorter();
		
		/// <summary>
		/// The title of the box.
		/// </summary>
		[ORKEditorHelp("Title", "The title of the box.", "")]
		[ORKEditorInfo(expandWidth = true)]
		[ORKEditorArray(ORKDataType.Text)]
		[ORKEditorLayout("useTypeTitle", true, endCheckGroup = true, endGroups = 2, autoInit = true, autoLangSize = true)]
		public string[] typeTitle;
		
		/// <summary>
		/// Set a research type to be used as start partent type.
		/// Only sub types of the selected parent type will be displayed.
		/// </summary>
		[ORKEditorHelp("Set Start Parent Type", "Set a research type to be used as start partent type.\n" +
		               "Only sub types of the selected parent type will be displayed.", "")]
		[ORKEditorInfo(separator = true)]
		public bool setStartParentType = false;
		/// <summary>
		/// Select the research type that will be used as start parent type.
		/// Only sub types of the selected parent type will be displayed.
		/// </summary>
		[ORKEditorHelp("Start Parent Type", "Select the research type that will be used as start parent type.\n" +
		               "Only sub types of the selected parent type will be displayed.", "")]
		[ORKEditorLayout("setStartParentType", true, endCheckGroup = true)]
		public int startParentTypeID = 0;
		
		/// <summary>
		/// Add an 'All' type choice for all displayed research types, showing all available research trees.
		/// </summary>
		[ORKEditorHelp("Add 'All' Type", "Add an 'All' type choice for all displayed research types, showing all available research trees.", "")]
		[ORKEditorInfo(separator = true)]
		[ORKEditorLayout("allTypes", true, setDefault = true, defaultValue = false)]
		public bool addAllTypeChoice = false;
		/// <summary>
		/// The 'All' type choice will be the first choice in the list.
		/// </summary>
		[ORKEditorHelp("'All' Type First", "The 'All' type choice will be the first choice in the list.", "")]
		[ORKEditorLayout("addAllTypeChoice", true)]
		public bool allTypeChoiceFirst = true;
		/// <summary>
		/// The name, description and icon of the 'All' type button.
		/// </summary>
		[ORKEditorInfo("'All' Types Button", "Define the name, description and icon of the 'All' type button.", "", endFoldout = true)]
		[ORKEditorLayout(endCheckGroup = true, autoInit = true)]
		public ContentButton allTypeButton;
		
		/// <summary>
		/// Use input keys to change the research type.
		/// </summary>
		[ORKEditorHelp("Use Change Keys", "The research type can be changed by input keys.", "")]
		[ORKEditorInfo("Type Change Keys", "The research type can be changed by input keys.", "")]
		[ORKEditorLayout("typeDisplay", MenuTypeDisplay.Merged, elseCheckGroup = true, setDefault = true, defaultValue = false)]
		public bool useTypeKeys = false;
		/// <summary>
		/// Select the key used to select the next research type.
		/// </summary>
		[ORKEditorHelp("Next Type", "Select the key used to select the next research type.", "")]
		[ORKEditorInfo(ORKDataType.InputKey)]
		[ORKEditorLayout("useTypeKeys", true)]
		public int nextTypeKey = 0;
		/// <summary>
		/// Select the key used to select the previous research type.
		/// </summary>
		[ORKEditorHelp("Previous Type", "Select the key used to select the previous research type.", "")]
		[ORKEditorInfo(ORKDataType.InputKey)]
		public int prevTypeKey = 0;
		/// <summary>
		/// Select which audio clip of the GUI box will be played when changing the type.
		/// </summary>
		[ORKEditorHelp("Play Audio", "Select which audio clip of the GUI box will be played when changing the type.", "")]
		[ORKEditorInfo(endFoldout = true, endFolds = 2)]
		[ORKEditorLayout(endCheckGroup = true, endGroups = 2)]
		public GUIBoxAudioType typeKeysAudioType = GUIBoxAudioType.Cursor;
		
		/// <summary>
		/// Select how the research types will be displayed:
		/// - None: The types wont be displayed, they can be changed using the type change keys.
		/// - GUI Box: The types are displayed in their own GUI box.
		/// - Merged: The types are merged together, i.e. no type separation.
		/// - Tabs: The types are displayed as tabs in the research tree box.
		/// </summary>
		[ORKEditorHelp("Type Display", "Select how the research types will be displayed:\n" +
		               "- None: The types wont be displayed, they can be changed using the type change keys.\n" +
		               "- GUI Box: The types are displayed in their own GUI box.\n" +
		               "- Merged: The types are merged together, i.e. no type separation.\n" +
		               "- Tabs: The types are displayed as tabs in the research tree box.", "")]
		[ORKEditorInfo("Type Box Settings", "Define the content and layout of the research type box.", "")]
		public MenuTypeDisplay typeDisplay = MenuTypeDisplay.GUIBox;
		/// <summary>
		/// Show empty research types (without any available research) too, 
		/// either using active or inactive buttons.
		/// Also applies to sub-types.
		/// Resulting in no effect when using the Merged Display Mode.
		/// </summary>
		[ORKEditorHelp("Show Empty Types", "Empty research types (without any available research trees) will be displayed " +
		               "(with inactive buttons).\nIf disabled, only the research types with added research trees " +
		               "will be displayed.", "")]
		public bool showEmptyTypes = false;
		/// <summary>
		/// Empty type buttons will be displayed as active.
		/// </summary>
		[ORKEditorHelp("Active Buttons", "Empty type buttons will be displayed using active buttons (i.e. can be used).", "")]
		[ORKEditorInfo(indent = true)]
		[ORKEditorLayout("showEmptyTypes", true, endCheckGroup = true)]
		public bool activeEmptyTypes = false;
		
		/// <summary>
		/// Select the box display mode (Research Type to Research Tree):
		/// - Same: Types and trees use the same GUI box.
		/// - One: Only one box will be displayed at a time. Types and trees use different GUI boxes.
		/// - Multi: Multiple boxes are displayed at the same time. Types and trees use different GUI boxes.
		/// - Sequence: Same as 'Multi', but the trees will only be displayed when a type was selected.
		/// </summary>
		[ORKEditorHelp("Display Type>Tree", "Select the box display mode (Research Type to Research Tree):\n" +
		               "- Same: Types and trees use the same GUI box.\n" +
		               "- One: Only one box will be displayed at a time. Types and trees use different GUI boxes.\n" +
		               "- Multi: Multiple boxes are displayed at the same time. Types and trees use different GUI boxes.\n" +
		               "- Sequence: Same as 'Multi', but the trees will only be displayed when a type was selected.", "")]
		[ORKEditorInfo(isEnumToolbar = true, toolbarWidth = 75)]
		[ORKEditorLayout("typeDisplay", MenuTypeDisplay.GUIBox, setDefault = true, defaultValue = MenuBoxDisplay.Multi)]
		public MenuBoxDisplay displayTree = MenuBoxDisplay.Multi;
		/// <summary>
		/// The GUI box used to display the research types.
		/// </summary>
		[ORKEditorHelp("Type Box", "Select the GUI box used to display the research types.", "")]
		[ORKEditorInfo(ORKDataType.GUIBox)]
		[ORKEditorLayout("displayTree", MenuBoxDisplay.Same, elseCheckGroup = true, endCheckGroup = true)]
		public int guiBoxID = 0;
		
		/// <summary>
		/// Type buttons to go back.
		/// </summary>
		[ORKEditorInfo(separator = true)]
		public UI.AddBackButton typeBackButton = new UI.AddBackButton();
		
		/// <summary>
		/// Display a title in the name box of the used type GUI box.
		/// </summary>
		[ORKEditorHelp("Show Title", "Display a title in the name box of the used type GUI box.", "")]
		[ORKEditorInfo(separator = true, labelText = "Title Settings")]
		[ORKEditorLayout(setDefault = true, defaultValue = false)]
		public bool useTypeTitle = false;
		
		/// <summary>
		/// Use different type content layouts if some contents are new.
		/// </summary>
		[ORKEditorHelp("Mark New Types", "Use a different content layout for types that have new content.", "")]
		[ORKEditorInfo(separator = true)]
		public bool useNewTypeContentLayout = false;
		
		/// <summary>
		/// Layout of the research type buttons.
		/// </summary>
		[ORKEditorInfo("Type Content Layout", "Define the layout of the research type buttons.", "", endFoldout = true)]
		public ContentLayout typeContentLayout = new ContentLayout(ContentLayoutType.Both, 
		      ContentLayoutInfoType.None);
		
		/// <summary>
		/// Layout of the research type buttons with new content.
		/// </summary>
		[ORKEditorInfo("New Type Content Layout", "Define the layout of the research type buttons with new content.", "", endFoldout = true)]
		[ORKEditorLayout("useNewTypeContentLayout", true, endCheckGroup = true, endGroups = 2)]
		public ContentLayout newTypeContentLayout = new ContentLayout(ContentLayoutType.Both, 
		      ContentLayoutInfoType.None);
		
		/// <summary>
		/// The header texts.
		/// </summary>
		[ORKEditorInfo("Type Header Texts", "The header texts displayed above the choices.", "", endFoldout = true, endFolds = 2)]
		[ORKEditorLayout("typeDisplay", MenuTypeDisplay.GUIBox, endCheckGroup = true)]
		public UI.HeaderTexts typeHeaderTexts = new UI.HeaderTexts();
		
		/// <summary>
		/// Select the box display mode (Research Tree to Research Item):
		/// - Same: Trees and items use the same GUI box.
		/// - One: Only one box will be displayed at a time. Trees and items use different GUI boxes.
		/// - Multi: Multiple boxes are displayed at the same time. Trees and items use different GUI boxes.
		/// - Sequence: Same as 'Multi', but the items will only be displayed when a tree was selected.
		/// </summary>
		[ORKEditorHelp("Display Tree>Items", "Select the box display mode (Research Tree to Research Item):\n" +
		               "- Same: Trees and items use the same GUI box.\n" +
		               "- One: Only one box will be displayed at a time. Trees and items use different GUI boxes.\n" +
		               "- Multi: Multiple boxes are displayed at the same time. Trees and items use different GUI boxes.\n" +
		               "- Sequence: Same as 'Multi', but the items will only be displayed when a tree was selected.", "")]
		[ORKEditorInfo("Research Tree Box Settings", "Define the content and layout of the research tree box.", "", 
		      isEnumToolbar = true, toolbarWidth = 75)]
		public MenuBoxDisplay displayItems = MenuBoxDisplay.Multi;
		/// <summary>
		/// The GUI box used to display the research trees.
		/// If 'Same' box display is selected, this box will also display the resarch types.
		/// </summary>
		[ORKEditorHelp("Research Tree Box", "Select the GUI box used to display the research trees.\n" +
		               "If 'Same' box display is selected, this box will also display the resarch types.", "")]
		[ORKEditorInfo(ORKDataType.GUIBox)]
		[ORKEditorLayout("displayItems", MenuBoxDisplay.Same, elseCheckGroup = true, endCheckGroup = true)]
		public int guiBoxID2 = 0;
		
		/// <summary>
		/// A tooltip HUD can be displayed when the mouse position is over a research tree menu item.
		/// </summary>
		[ORKEditorHelp("Enable Tooltip", "A tooltip HUD can be displayed when the mouse position is over a research tree menu item.", "")]
		public bool enableTreeTooltip = false;
		/// <summary>
		/// Show the portrait of selected research trees (if available).
		/// </summary>
		[ORKEditorHelp("Show Portraits", "Display the portrait of a selected research tree (if available).", "")]
		public bool showTreePortraits = false;
		/// <summary>
		/// The type of portrait that will be displayed when showing research tree portraits.
		/// </summary>
		[ORKEditorHelp("Portrait Type", "Select the portrait type that will be displayed for research trees.", "")]
		[ORKEditorInfo(ORKDataType.PortraitType)]
		[ORKEditorLayout("showTreePortraits", true, endCheckGroup = true)]
		public int treePortraitTypeID = 0;
		/// <summary>
		/// The Sorter of the research trees.
		/// </summary>
		[ORKEditorInfo(separator = true)]
		public ContentSorter treeSorter = new ContentSorter();
		
		/// <summary>
		/// Tree buttons to go back.
		/// </summary>
		[ORKEditorInfo(separator = true)]
		public UI.AddBackButton treeBackButton = new UI.AddBackButton();
		
		/// <summary>
		/// Display a title in the name box of the used research tree GUI box.
		/// </summary>
		[ORKEditorHelp("Show Title", "Display a title in the name box of the used research tree GUI box.", "")]
		[ORKEditorInfo(separator = true, labelText = "Title Settings")]
		public bool useTitleTree = false;
		/// <summary>
		/// The title of the research tree box.
		/// </summary>
		[ORKEditorHelp("Title", "The title of the research tree box.", "")]
		[ORKEditorInfo(expandWidth = true, label = new string[] {"%n = type name (only if 'Merged' isn't selected)"})]
		[ORKEditorArray(ORKDataType.Text)]
		[ORKEditorLayout("useTitleTree", true, endCheckGroup = true, autoInit = true, autoLangSize = true)]
		public string[] titleTree;
		
		/// <summary>
		/// Use different item content layouts if some contents are new.
		/// </summary>
		[ORKEditorHelp("Mark New Trees", "Use a different content layout for trees that have new content.", "")]
		[ORKEditorInfo(separator = true)]
		public bool useNewTreeContentLayout = false;
		
		/// <summary>
		/// Layout of the choice button.
		/// </summary>
		[ORKEditorInfo("Tree Content Layout", "Define the layout of the research tree buttons.", "", endFoldout = true)]
		public ContentLayout treeContentLayout = new ContentLayout(ContentLayoutType.Both, 
		      ContentLayoutInfoType.None);
		
		/// <summary>
		/// Layout of the choice button with new content.
		/// </summary>
		[ORKEditorInfo("New Tree Content Layout", "Define the layout of the research tree buttons with new content.", "", endFoldout = true)]
		[ORKEditorLayout("useNewTreeContentLayout", true, endCheckGroup = true)]
		public ContentLayout newTreeContentLayout = new ContentLayout(ContentLayoutType.Both, 
		      ContentLayoutInfoType.None);
		
		/// <summary>
		/// The header texts.
		/// </summary>
		[ORKEditorInfo("Header Texts", "The header texts displayed above the choices.", "", endFoldout = true, endFolds = 2)]
		public UI.HeaderTexts treeHeaderTexts = new UI.HeaderTexts();
		
		/// <summary>
		/// Select the box display mode (Research Item to Details):
		/// - Same: Item and details use the same GUI box.
		/// - One: Only one box will be displayed at a time. Item and details use different GUI boxes.
		/// - Multi: Multiple boxes are displayed at the same time. Item and details use different GUI boxes.
		/// - Sequence: Same as 'Multi', but the entries will only be displayed when an item was selected.
		/// </summary>
		[ORKEditorHelp("Display Item>Details", "Select the box display mode (Research Item to Details):\n" +
		               "- Same: Item and details use the same GUI box.\n" +
		               "- One: Only one box will be displayed at a time. Item and details use different GUI boxes.\n" +
		               "- Multi: Multiple boxes are displayed at the same time. Item and details use different GUI boxes.\n" +
		               "- Sequence: Same as 'Multi', but the entries will only be displayed when an item was selected.", "")]
		[ORKEditorInfo("Research Item Box Settings", "Define the content and layout of the research item list box.", "", 
		      isEnumToolbar = true, toolbarWidth = 75)]
		public MenuBoxDisplay displayDetails = MenuBoxDisplay.Multi;
		/// <summary>
		/// The GUI box used to display the research item list.
		/// If 'Same' box display is selected, this box will also display the details.
		/// </summary>
		[ORKEditorHelp("Research Item Box", "Select the GUI box used to display the research item list.\n" +
		               "If 'Same' box display is selected, this box will also display the details.", "")]
		[ORKEditorInfo(ORKDataType.GUIBox)]
		[ORKEditorLayout("displayDetails", MenuBoxDisplay.Same, elseCheckGroup = true, endCheckGroup = true)]
		public int guiBoxID3 = 0;
		/// <summary>
		/// Close the type box when displaying the items box.
		/// </summary>
		[ORKEditorHelp("Close Type Box", "Close the type box when displaying the item box.", "")]
		public bool itemCloseTypeBox = false;
		/// <summary>
		/// Show the portrait of selected research item (if available).
		/// </summary>
		[ORKEditorHelp("Show Portrait", "Display a portrait of the selected research item (if available).", "")]
		public bool showItemPortrait = false;
		/// <summary>
		/// A tooltip HUD can be displayed when the mouse position is over a research item.
		/// </summary>
		[ORKEditorHelp("Enable Tooltip", "A tooltip HUD can be displayed when the mouse position is over a research item.", "")]
		public bool enableItemTooltip = false;
		/// <summary>
		/// The type of portrait that will be displayed when showing research item portraits.
		/// </summary>
		[ORKEditorHelp("Portrait Type", "Select the portrait type that will be displayed for research items.", "")]
		[ORKEditorInfo(ORKDataType.PortraitType)]
		[ORKEditorLayout("showItemPortrait", true, endCheckGroup = true)]
		public int itemPortraitTypeID = 0;
		/// <summary>
		/// The Sorter of the research items.
		/// </summary>
		[ORKEditorInfo(separator = true)]
		public ContentSorter itemSorter = new ContentSorter();
		
		/// <summary>
		/// Show research items that can be researched.
		/// </summary>
		[ORKEditorHelp("Researchable", "Show research items that can be researched.", "")]
		[ORKEditorInfo(separator = true, labelText = "Research Item Display")]
		public bool addResearchable = true;
		/// <summary>
		/// Show research items that can't be researched due to the research limit (but with valid costs and requirements).
		/// </summary>
		[ORKEditorHelp("Research Limit", "Show research items that can't be researched due to the research limit (but with valid costs and requirements).", "")]
		public bool addNotResearchableLimit = false;
		/// <summary>
		/// Show research items that can't be researched due to costs (but with valid requirements).
		/// </summary>
		[ORKEditorHelp("Costs Fail", "Show research items that can't be researched due to costs (but with valid requirements).", "")]
		public bool addNotResearchableCosts = false;
		/// <summary>
		/// Show research items that can't be researched due to requirements.
		/// </summary>
		[ORKEditorHelp("Requirements Fail", "Show research items that can't be researched due to requirements.", "")]
		public bool addNotResearchableRequirements = false;
		/// <summary>
		/// Show research items that are currently being researched.
		/// </summary>
		[ORKEditorHelp("In Research", "Show research items that are currently being researched.", "")]
		public bool addInResearch = true;
		/// <summary>
		/// Show research items that are fully researched.
		/// </summary>
		[ORKEditorHelp("Complete", "Show research items that are fully researched.", "")]
		public bool addComplete = false;
		
		/// <summary>
		/// Item buttons to go back.
		/// </summary>
		[ORKEditorInfo(separator = true)]
		public UI.AddBackButton itemBackButton = new UI.AddBackButton();
		
		/// <summary>
		/// Display a title in the name box of the used research item GUI box.
		/// </summary>
		[ORKEditorHelp("Show Title", "Display a title in the name box of the used research item GUI box.", "")]
		[ORKEditorInfo(separator = true, labelText = "Title Settings")]
		public bool useTitleItem = false;
		/// <summary>
		/// The title of the research item box.
		/// </summary>
		[ORKEditorHelp("Title", "The title of the research item box.", "")]
		[ORKEditorInfo(expandWidth = true, label = new string[] {"%n = research tree name"})]
		[ORKEditorArray(ORKDataType.Text)]
		[ORKEditorLayout("useTitleItem", true, endCheckGroup = true, autoInit = true, autoLangSize = true)]
		public string[] titleItem;
		
		/// <summary>
		/// Use different item content layouts if some contents are new.
		/// </summary>
		[ORKEditorHelp("Mark New Items", "Use a different content layout for items that have new content.", "")]
		[ORKEditorInfo(separator = true)]
		public bool useNewItemContentLayout = false;
		
		/// <summary>
		/// The header texts.
		/// </summary>
		[ORKEditorInfo("Header Texts", "The header texts displayed above the choices.", "", endFoldout = true)]
		public UI.HeaderTexts itemHeaderTexts = new UI.HeaderTexts();
		
		/// <summary>
		/// Default layout of the choice button.
		/// </summary>
		[ORKEditorInfo(new string[] { "Item Content Layout", "Define the layout of the research item buttons.", "", 
		               "Default Layout", "The layout used for all research item buttons that don't use a special layout.", "" }, 
		               endFoldout = true)]
		public ContentLayout itemContentLayout = new ContentLayout(ContentLayoutType.Both, 
		      ContentLayoutInfoType.Info);
		
		/// <summary>
		/// Default layout of the choice button with new content.
		/// </summary>
		[ORKEditorInfo("Default New Layout", "Define the layout of the research item buttons with new content.", "", endFoldout = true)]
		[ORKEditorLayout("useNewItemContentLayout", true, endCheckGroup = true, autoInit = true)]
		public ContentLayout newItemContentLayout;
		
		/// <summary>
		/// Use a different content layout for item buttons that can be researched.
		/// </summary>
		[ORKEditorHelp("Use Researchable Layout", "Use a different content layout for research items that can be researched.", "")]
		[ORKEditorInfo("Researchable Layout", "Define the layout for research items that can be researched.", "", 
		      label = new string[] {
		      		"%p = progress (0), %p1 = progress (0.0), %p2 = progress (0.00)",
		      		"%pm = max progress (0), %pm1 = max progress (0.0), %pm2 = max progress (0.00)",
		      		"%c = research count, %cm = max research count (limit)",
		      		"%q = research item quantity"
		})]
		[ORKEditorLayout("addResearchable", true)]
		public bool useResearchableLayout = false;
		/// <summary>
		/// Use a different content layout for item buttons that can't be researched due to the research limit.
		/// </summary>
		[ORKEditorHelp("Use Research Limit Layout", "Use a different content layout for research items that can't " +
		               "be researched due to the research limit.", "")]
		[ORKEditorInfo("Research Limit Layout", "Define the layout for for research items that can't " +
		               "be researched due to the research limit.", "", 
		               label = new string[] {
		               		"%p = progress (0), %p1 = progress (0.0), %p2 = progress (0.00)",
		               		"%pm = max progress (0), %pm1 = max progress (0.0), %pm2 = max progress (0.00)",
		               		"%c = research count, %cm = max research count (limit)",
		               		"%q = research item quantity"
		               })]
		[ORKEditorLayout("addNotResearchableLimit", true)]
		public bool useNotResearchableLimitLayout = false;
		/// <summary>
		/// Use a different content layout for item buttons that can't be researched due to costs.
		/// </summary>
		[ORKEditorHelp("Use Costs Fail Layout", "Use a different content layout for research items that can't " +
		               "be researched due to costs.", "")]
		[ORKEditorInfo("Costs Fail Layout", "Define the layout for research items that can't be researched due to costs.", "", 
		               label = new string[] {
		               		"%p = progress (0), %p1 = progress (0.0), %p2 = progress (0.00)",
		               		"%pm = max progress (0), %pm1 = max progress (0.0), %pm2 = max progress (0.00)",
		               		"%c = research count, %cm = max research count (limit)",
		               		"%q = research item quantity"
		               })]
		[ORKEditorLayout("addNotResearchableCosts", true)]
		public bool useNotResearchableCostsLayout = false;
		/// <summary>
		/// Use a different content layout for item buttons that can't be researched due to requirements.
		/// </summary>
		[ORKEditorHelp("Use Requirements Fail Layout", "Use a different content layout for research items that can't " +
		               "be researched due to requirements.", "")]
		[ORKEditorInfo("Requirements Fail Layout", "Define the layout for research items that can't be researched due to requirements", "", 
		               label = new string[] {
		               		"%p = progress (0), %p1 = progress (0.0), %p2 = progress (0.00)",
		               		"%pm = max progress (0), %pm1 = max progress (0.0), %pm2 = max progress (0.00)",
		               		"%c = research count, %cm = max research count (limit)",
		               		"%q = research item quantity"
		               })]
		[ORKEditorLayout("addNotResearchableRequirements", true)]
		public bool useNotResearchableRequirementsLayout = false;
		/// <summary>
		/// Use a different content layout for item buttons that are currently being researched.
		/// </summary>
		[ORKEditorHelp("Use In Research Layout", "Use a different content layout for research items that are currently being researched.", "")]
		[ORKEditorInfo("In Research Layout", "Define the layout for research items that are currently being researched", "", 
		               label = new string[] {
		               		"%p = progress (0), %p1 = progress (0.0), %p2 = progress (0.00)",
		               		"%pm = max progress (0), %pm1 = max progress (0.0), %pm2 = max progress (0.00)",
		               		"%c = research count, %cm = max research count (limit)",
		               		"%q = research item quantity"
		               })]
		[ORKEditorLayout("addInResearch", true)]
		public bool useInResearchLayout = false;
		/// <summary>
		/// Use a different content layout for item buttons that are fully researched.
		/// </summary>
		[ORKEditorHelp("Use Complete Layout", "Use a different content layout for research items that are fully researched.", "")]
		[ORKEditorInfo("Complete Layout", "Define the layout for research items that are fully researched.", "", 
		               label = new string[] {
		               		"%p = progress (0), %p1 = progress (0.0), %p2 = progress (0.00)",
		               		"%pm = max progress (0), %pm1 = max progress (0.0), %pm2 = max progress (0.00)",
		               		"%c = research count, %cm = max research count (limit)",
		               		"%q = research item quantity"
		               })]
		[ORKEditorLayout("addComplete", true)]
		public bool useCompleteLayout = false;
		
		/// <summary>
		/// Use the extended display option of the research item buttons, creating additional HUD elements.
		/// </summary>
		[ORKEditorHelp("Use Extended Display", "Display extended information in the research item buttons using HUD elements.", "")]
		[ORKEditorInfo("Extended Display", "Research items can display extended information in their buttons using " +
		               "HUD elements.\nE.g. display the progress as a value bar.", "")]
		public bool itemExtendedDisplay = false;
		/// <summary>
		/// Defines how the HUD elements are placed in relation to the content.
		/// </summary>
		[ORKEditorHelp("HUD Placement", "Select how the HUD elements are placed in relation to the choice's content:\n" +
		               "- Ignore Content: The HUD elements ignore the content and are placed as defined by their bounds.\n" +
		               "- Above Content: The HUD elements are placed above the content.\n" +
		               "- Below Content: The HUD elements are placed below the content.", "")]
		[ORKEditorLayout("itemExtendedDisplay", true)]
		public HUDWrapperPlacement itemHUDPlacement = HUDWrapperPlacement.IgnoreContent;
		/// <summary>
		/// The layout of the researchable choice button.
		/// </summary>
		[ORKEditorInfo("Content Layout", "Define the layout of the researchable item buttons.", "", endFoldout = true)]
		[ORKEditorLayout("useResearchableLayout", true, autoInit = true)]
		public ContentLayout itemResearchableContentLayout;
		/// <summary>
		/// The layout of the researchable choice button with new content.
		/// </summary>
		[ORKEditorInfo("New Content Layout", "Define the layout of the researchable item buttons with new content.", "", 
		               endFoldout = true, endFolds = 2)]
		[ORKEditorLayout("useNewItemContentLayout", true, endCheckGroup = true, endGroups = 3, autoInit = true)]
		public ContentLayout newItemResearchableContentLayout;
		/// <summary>
		/// The layout of the not researchable (limit) choice button.
		/// </summary>
		[ORKEditorInfo("Content Layout", "Define the layout of the not researchable (limit) item buttons.", "", endFoldout = true)]
		[ORKEditorLayout("useNotResearchableLimitLayout", true, autoInit = true)]
		public ContentLayout itemNotResearchableLimitContentLayout;
		/// <summary>
		/// The layout of the not researchable (limit) choice button with new content.
		/// </summary>
		[ORKEditorInfo("New Content Layout", "Define the layout of the not researchable (limit) item buttons with new content.", "", 
		               endFoldout = true, endFolds = 2)]
		[ORKEditorLayout("useNewItemContentLayout", true, endCheckGroup = true, endGroups = 3, autoInit = true)]
		public ContentLayout newItemNotResearchableLimitContentLayout;
		/// <summary>
		/// The layout of the not researchable (costs) choice button.
		/// </summary>
		[ORKEditorInfo("Content Layout", "Define the layout of the not researchable (costs) item buttons.", "", endFoldout = true)]
		[ORKEditorLayout("useNotResearchableCostsLayout", true, autoInit = true)]
		public ContentLayout itemNotResearchableCostsContentLayout;
		/// <summary>
		/// The layout of the not researchable (costs) choice button with new content.
		/// </summary>
		[ORKEditorInfo("New Content Layout", "Define the layout of the not researchable (costs) item buttons with new content.", "", 
		               endFoldout = true, endFolds = 2)]
		[ORKEditorLayout("useNewItemContentLayout", true, endCheckGroup = true, endGroups = 3, autoInit = true)]
		public ContentLayout newItemNotResearchableCostsContentLayout;
		/// <summary>
		/// The layout of the not researchable (requirements) choice button.
		/// </summary>
		[ORKEditorInfo("Content Layout", "Define the layout of the not researchable (requirements) item buttons.", "", endFoldout = true)]
		[ORKEditorLayout("useNotResearchableRequirementsLayout", true, autoInit = true)]
		public ContentLayout itemNotResearchableRequirementsContentLayout;
		/// <summary>
		/// The layout of the not researchable (requirements) choice button with new content.
		/// </summary>
		[ORKEditorInfo("New Content Layout", "Define the layout of the not researchable (requirements) item buttons with new content.",
		               "", endFoldout = true, endFolds = 2)]
		[ORKEditorLayout("useNewItemContentLayout", true, endCheckGroup = true, endGroups = 3, autoInit = true)]
		public ContentLayout newItemNotResearchableRequirementsContentLayout;
		/// <summary>
		/// The layout of the in research choice button.
		/// </summary>
		[ORKEditorInfo("Content Layout", "Define the layout of the in research item buttons.", "", endFoldout = true)]
		[ORKEditorLayout("useInResearchLayout", true, autoInit = true)]
		public ContentLayout itemInResearchContentLayout;
		/// <summary>
		/// The layout of the in research choice button with new content.
		/// </summary>
		[ORKEditorInfo("New Content Layout", "Define the layout of the in research item buttons with new content.", "", 
		               endFoldout = true, endFolds = 2)]
		[ORKEditorLayout("useNewItemContentLayout", true, endCheckGroup = true, endGroups = 3, autoInit = true)]
		public ContentLayout newItemInResearchContentLayout;
		/// <summary>
		/// The layout of the complete choice button.
		/// </summary>
		[ORKEditorInfo("Content Layout", "Define the layout of the completed research item buttons.", "", endFoldout = true)]
		[ORKEditorLayout("useCompleteLayout", true, autoInit = true)]
		public ContentLayout itemCompleteContentLayout;
		/// <summary>
		/// The layout of the complete choice button with new content.
		/// </summary>
		[ORKEditorInfo("New Content Layout", "Define the layout of the completed research item buttons with new content.", "", 
		               endFoldout = true, endFolds = 3)]
		[ORKEditorLayout("useNewItemContentLayout", true, endCheckGroup = true, endGroups = 3, autoInit = true)]
		public ContentLayout newItemCompleteContentLayout;
		
		/// <summary>
		/// The HUD elements of the buttons.
		/// </summary>
		[ORKEditorInfo(endFoldout = true, endFolds = 2)]
		[ORKEditorArray(false, "Add HUD Element", "Adds a HUD element.", "", 
		                "Remove", "Removes this HUD element.", "", 
		                isMove = true, isCopy = true, foldout = true,
		                foldoutText = new string[]{ "HUD Element",
		                "Set the position, size, content and background image of this element.\nThe coordinates X=0, Y=0 are located at the upper left corner of the button displaying the ability.", ""})]
		[ORKEditorLayout(endCheckGroup = true, autoInit = true)]
		public HUDResearchItem[] itemHUDElement;

		/// <summary>
		/// The title of the details box.
		/// </summary>
		[ORKEditorHelp("Title", "The title of the details box.", "")]
		[ORKEditorInfo(expandWidth = true, label = new string[] {"%n = research item name"})]
		[ORKEditorArray(ORKDataType.Text)]
		[ORKEditorLayout("useTitleDetails", true, endCheckGroup = true, autoInit = true, autoLangSize = true)]
		public string[] titleDetails;
		/// <summary>
		/// The text displayed in the details panel.
		/// </summary>
		[ORKEditorHelp("Text", "The text that will be displayed.", "")]
		[ORKEditorInfo("Content", "Define the text that will be used to display a research item.", "", endFoldout = true, isTextArea = true,
		      label = new string[] {"%n = research item name, %sn = research item short name, %d = research item description, %i = research item icon",
		      		"%tn = type name, %tsn = type short name, %td = type description, %ti = type icon",
		      		"%p = progress (0), %p1 = progress (0.0), %p2 = progress (0.00)",
		      		"%pm = max progress (0), %pm1 = max progress (0.0), %pm2 = max progress (0.00)",
		      		"%c = research count, %cm = max research count (limit)",
		      		"%q = research item quantity, % = costs"})]
		[ORKEditorArray(ORKDataType.Text)]
		[ORKEditorLayout(autoInit = true, autoLangSize = true)]
		public string[] detailsText;
		
		/// <summary>
		/// The details box mode:
		/// - None: Doesn't display the details box, research is started/stopped is done by accepting a research item in the research item box.
		/// - Use: Shows details of the research item and allows starting/stopping the research.
		/// - Info: Only displays the details of the research item (no starting/stopping possible).
		/// - HUD: Only displays the details of the research item, starting/stopping is done by accepting a research item in the research item box.
		/// </summary>
		[ORKEditorHelp("Details Box Mode", "Select how the details box is used:\n" +
		               "- None: Doesn't display the details box, research is started/stopped is done by accepting a research item in the research item box.\n" +
		               "- Use: Shows details of the research item and allows starting/stopping the research.\n" +
		               "- Info: Only displays the details of the research item (no starting/stopping possible).\n" +
		               "- HUD: Only displays the details of the research item, starting/stopping is done by accepting a research item in the research item box.", "")]
		[ORKEditorInfo("Details Box Settings", "Define the content and layout of the details box.", "")]
		public MenuDetailsBoxMode detailsBoxMode = MenuDetailsBoxMode.None;
		/// <summary>
		/// The GUI box displaying the research item details.
		/// </summary>
		[ORKEditorHelp("Details Box", "Select the GUI box used to display details of the a selected research item.\n" +
		               "If 'Same' box display is selected, this box will also display the research item list.", "")]
		[ORKEditorInfo(ORKDataType.GUIBox)]
		[ORKEditorLayout("detailsBoxMode", MenuDetailsBoxMode.None, elseCheckGroup = true)]
		public int guiBoxID4 = 0;
		/// <summary>
		/// Blocks the focus while displaying the details box.
		/// </summary>
		[ORKEditorHelp("Block Focus", "Block the focus while displaying the details box.\n" +
		               "No other GUI box can be selected/clicked while the focus is blocked.", "")]
		[ORKEditorLayout("displayDetails", MenuBoxDisplay.Sequence, endCheckGroup = true, setDefault = true, defaultValue = false)]
		public bool detailsBlockFocus = false;
		/// <summary>
		/// Close the type box when displaying the details box.
		/// </summary>
		[ORKEditorHelp("Close Type Box", "Close the type box when displaying the details box.", "")]
		public bool detailsCloseTypeBox = false;
		/// <summary>
		/// Close the tree box when displaying the details box.
		/// </summary>
		[ORKEditorHelp("Close Tree Box", "Close the tree box when displaying the details box.", "")]
		[ORKEditorLayout(endCheckGroup = true, setDefault = true, defaultValue = false)]
		public bool detailsCloseTreeBox = false;
		/// <summary>
		/// Show the settable click buttons even if they are not available.
		/// </summary>
		[ORKEditorHelp("Show All Buttons", "Show start and cancel button, even if they're not available.", "")]
		public bool detailsShowAllButtons = false;
		/// <summary>
		/// Cancel button will be displayed first, instead of the click button.
		/// </summary>
		[ORKEditorHelp("Cancel First", "The cancel button will be displayed before the start button.\n" +
		               "If disabled, the start button will be displayed before the cancel button.", "")]
		public bool detailsCancelFirst = false;
		/// <summary>
		/// Show the portrait of the research item.
		/// </summary>
		[ORKEditorHelp("Show Portrait", "Display a portrait of the research item (if available).", "")]
		public bool showDetailsPortrait = false;
		/// <summary>
		/// The type of portrait that will be displayed for the research item.
		/// </summary>
		[ORKEditorHelp("Portrait Type", "Select the portrait type that will be displayed for the research item.", "")]
		[ORKEditorInfo(ORKDataType.PortraitType)]
		[ORKEditorLayout("showDetailsPortrait", true, endCheckGroup = true)]
		public int detailsPortraitTypeID = 0;
		/// <summary>
		/// Show a title in the name box of the GUI box displaying the details.
		/// </summary>
		[ORKEditorHelp("Show Title", "Display a title in the name box of the used details GUI box.", "")]
		[ORKEditorInfo(separator = true, labelText = "Title Settings")]
		public bool useTitleDetails = false;
		/// <summary>
		/// The buttons for the details panel.
		/// </summary>
		[ORKEditorInfo(separator = true)]
		public UI.AddBackButton detailsBackButton = new UI.AddBackButton();
		/// <summary>
		/// Layout of the details box buttons.
		/// </summary>
		[ORKEditorInfo("Details Content Layout", "Define the layout of the details box buttons.", "", endFoldout = true)]
		public ContentLayout detailsContentLayout = new ContentLayout(ContentLayoutType.Both, 
			ContentLayoutInfoType.None);
		/// <summary>
		/// The button used to start researching.
		/// </summary>
		[ORKEditorInfo("Start Research Button", "Define the name, description and icon of the button used to start researching.", "", endFoldout = true)]
		[ORKEditorLayout("detailsBoxMode", MenuDetailsBoxMode.Use, autoInit = true)]
		public ContentButton startResearchButton;
		/// <summary>
		/// The button used to cancel researching.
		/// </summary>
		[ORKEditorInfo("Cancel Research Button", "Define the name, description and icon of the button used to cancel researching.", "", endFoldout = true)]
		[ORKEditorLayout(endCheckGroup = true, autoInit = true)]
		public ContentButton cancelResearchButton;
		/// <summary>
		/// Use the extended display option of the details box, creating additional HUD elements.
		/// </summary>
		[ORKEditorHelp("Use Extended Display", "Display extended information in the details box using HUD elements.", "")]
		[ORKEditorInfo("Extended Display", "Research items can display extended information in the details box using " +
		               "HUD elements.\nE.g. display the progress as a value bar.", "")]
		public bool detailsExtendedDisplay = false;
		/// <summary>
		/// Defines how the HUD elements are placed in relation to the content.
		/// </summary>
		[ORKEditorHelp("HUD Placement", "Select how the HUD elements are placed in relation to the dialogue's content:\n" +
		               "- Ignore Content: The HUD elements ignore the content and are placed as defined by their bounds.\n" +
		               "- Before Content: The HUD elements are placed before the content, with the content being added after them.\n" +
		               "- After Content: The HUD elements are placed after the content, with the content being added before them.", "")]
		[ORKEditorLayout("detailsExtendedDisplay", true)]
		public HUDWrapperPlacement detailsHUDPlacement = HUDWrapperPlacement.IgnoreContent;
		/// <summary>
		/// A tooltip HUD can be displayed when the mouse position is over a details GUI box.
		/// </summary>
		[ORKEditorHelp("Enable Tooltip", "A tooltip HUD can be displayed when the mouse position is over a details box.", "")]
		public bool enableDetailsTooltip = false;
		/// <summary>
		/// The HUD elements of the details box.
		/// </summary>
		[ORKEditorInfo(endFoldout = true, endFolds = 2)]
		[ORKEditorArray(false, "Add HUD Element", "Adds a HUD element.", "", 
		                "Remove", "Removes this HUD element.", "", 
		                isMove = true, isCopy = true, foldout = true,
		                foldoutText = new string[]{ "HUD Element",
		                "Set the position, size, content and background image of this element.\nThe coordinates X=0, Y=0 are located at the upper left corner of the button displaying the ability.", ""})]
		[ORKEditorLayout(endCheckGroup = true, endGroups = 2, autoInit = true)]
		public HUDResearchItem[] detailsHUDElement;
		
		/// <summary>
		/// Shows a question dialogue when starting research of a research item.
		/// </summary>
		[ORKEditorHelp("Show Start Question", "Show a question dialogue before starting research of a research item.", "")]
		[ORKEditorInfo("Start Question Dialogue", "You can display a question dialogue to confirm starting research of a research item.", "")]
		public bool showStartQuestion = false;
		/// <summary>
		/// The question dialogue displayed when starting research.
		/// </summary>
		[ORKEditorInfo(endFoldout = true, separator = true)]
		[ORKEditorLayout("showStartQuestion", true, endCheckGroup = true, autoInit = true)]
		public ResearchItemQuestionChoice startQuestion;
		/// <summary>
		/// Shows a question dialogue when canceling research of a research item.
		/// </summary>
		[ORKEditorHelp("Show Cancel Question", "Show a question dialogue before canceling research of a research item.", "")]
		[ORKEditorInfo("Cancel Question Dialogue", "You can display a question dialogue to confirm canceling research of a research item.", "")]
		public bool showCancelQuestion = false;
		/// <summary>
		/// The question dialogue displayed when canceling research.
		/// </summary>
		[ORKEditorInfo(endFoldout = true, separator = true)]
		[ORKEditorLayout("showCancelQuestion", true, endCheckGroup = true, autoInit = true)]
		public ResearchItemQuestionChoice cancelQuestion;
		
		/// <summary>
		/// Loads the settings through the base part, then converts older data layouts into the
		/// current fields. Old back-button flags become AddBackButton settings, old button arrays
		/// become ContentButton objects, and an old showDetails flag switches the details box mode.
		/// Each conversion runs only when its old key is present, so data already in the current
		/// layout passes through unchanged.
		/// </summary>
		public override void SetData(DataObject data)
		{
			base.SetData(data);
			// The "addBackType" key marks old data. When it is found, all four back buttons are
			// upgraded from their pairs of old add/first keys in a single pass.
			if(data.Contains<bool>("addBackType"))
			{
				this.typeBackButton.DataUpgrade(data, "addBackType", "backFirstType");
				this.treeBackButton.DataUpgrade(data, "addBackTree", "backFirstTree");
				this.itemBackButton.DataUpgrade(data, "addBackItem", "backFirstItem");
				this.detailsBackButton.DataUpgrade(data, "addBackDetails", "backFirstDetails");
			}
			// The 'All' button is rebuilt only when the 'All' choice is enabled and the data holds
			// a DataObject array under that key. Otherwise the value the base loader set is kept.
			if(this.addAllTypeChoice && data.ContainsArray<DataObject>("allTypeButton"))
			{
				this.allTypeButton = new ContentButton();
				this.allTypeButton.DataUpgrade(data.GetFileArray("allTypeButton"));
			}
			// An old showDetails value of true maps to the Use details mode. A value of false
			// leaves detailsBoxMode as it was loaded.
			if(data.Contains<bool>("showDetails"))
			{
				bool show = false;
				data.Get("showDetails", ref show);
				if(show)
				{
					this.detailsBoxMode = MenuDetailsBoxMode.Use;
				}
			}
			
			// dialogue part
			if(MenuDetailsBoxMode.Use == this.detailsBoxMode && 
				data.ContainsArray<DataObject>("startResearchButton"))
			{
				// This check runs after the showDetails conversion, so a mode that was just
				// upgraded to Use also gets its start and cancel buttons. Both are read the same
				// way, each from its own key.
				this.startResearchButton = new ContentButton();
				this.startResearchButton.DataUpgrade(data.GetFileArray("startResearchButton"));
				this.cancelResearchButton = new ContentButton();
				this.cancelResearchButton.DataUpgrade(data.GetFileArray("cancelResearchButton"));
			}
		}
		
		/// <summary>
		/// box shows research types, box2 shows trees, box3 shows items and box4 shows details. A
		/// null field means that level has no box. With Same display, one GUIBox instance is moved
		/// from one field to another instead of a new box being opened.
		/// </summary>
		private GUIBox box = null;
		private GUIBox box2 = null;
		private GUIBox box3 = null;
		private GUIBox box4 = null;
		
		/// <summary>
		/// The Type of the Menu part.
		/// </summary>
		public override ORKDataType TypeDataType
		{
			get
			{
				// Tells the base menu part that the types used by this part are research types.
				return ORKDataType.ResearchTypes;
			}
		}
		
		/// <summary>
		/// No box of this part ever shows an OK button.
		/// </summary>
		public bool ShowOKButton(GUIBox origin)
		{
			return(false);
		}
		
		/// <summary>
		/// Only the details box in Info mode can show a cancel button, and only when the details
		/// back button reports None. In that mode the details box offers no start or stop choices,
		/// so cancel is its way back.
		/// </summary>
		public bool ShowCancelButton(GUIBox origin)
		{
			return(box4 == origin && MenuDetailsBoxMode.Info == this.detailsBoxMode && 
			       this.detailsBackButton.None);
		}
		
		/// <summary>
		/// Always false, matching ShowOKButton.
		/// </summary>
		public bool IsOKButtonActive(GUIBox origin)
		{
			return(false);
		}
		
		/// <summary>
		/// Cancel is active for the Info details box whatever the back-button setting is, so cancel
		/// input still works there when the button itself is hidden.
		/// </summary>
		public bool IsCancelButtonActive(GUIBox origin)
		{
			return(box4 == origin && MenuDetailsBoxMode.Info == this.detailsBoxMode);
		}
		
		/// <summary>
		/// Initialize this instance.
		/// </summary>
		public ResearchMenuPart() : base()
		{
		}

		/// <summary>
		/// typeChoice and typeAction are parallel arrays. Each typeAction entry is the research
		/// type ID behind the choice at the same index, or -2 for the 'All' choice. A -1 entry is
		/// handled as going back by ChoiceSelected.
		/// </summary>
		private ChoiceContent[] typeChoice = null;
		private int[] typeAction = null;
		/// <summary>
		/// Type IDs for the current level as built by CreateTypeList, with -2 standing for the
		/// 'All' choice. In Tabs display its indices match typeChoice, because no back button is
		/// added there.
		/// </summary>
		private List<int> researchTypes = null;
		/// <summary>
		/// treeChoice lines up with the trees list, itemChoice with items, and detailsChoice with
		/// detailsAction. detailsAction uses 0 for start, 1 for cancel and -1 for going back.
		/// </summary>
		private ChoiceContent[] treeChoice = null;
		private ChoiceContent[] itemChoice = null;
		private List<ResearchItem> items = null;
		private ChoiceContent[] detailsChoice = null;
		private List<int> detailsAction = null;
		
		/// <summary>
		/// True if the box is currently opened.
		/// </summary>
		public override bool Controlable
		{
			get
			{
				// Uses IsOpened, so the part accepts control while any one of its four boxes is
				// open.
				return(this.IsOpened);
			}
		}
		
		/// <summary>
		/// Closes the menu after research was started or stopped. Without 'Don't Return' only this
		/// screen is closed. With it, either all menus are closed, or this screen is cleared before
		/// closing, according to closeAfterAll.
		/// </summary>
		private void CloseAfterUse()
		{
			if(this.closeAfterNoReturn)
			{
				if(closeAfterAll)
				{
					ORK.Menu.CloseAllMenus(true);
				}
				else
				{
					// Clear runs before Close in this path, where no return to earlier menu
					// screens is wanted.
					this.screen.Clear();
					this.screen.Close();
				}
			}
			else
			{
				this.screen.Close();
			}
		}

		/// <summary>
		/// Returns true if the box is open.
		/// </summary>
		public override bool IsOpened
		{
			get
			{
				// True as soon as any one of the four boxes is open. One open box is enough to
				// keep the part open.
				return(
					(this.box != null && this.box.IsOpened) || 
					(this.box2 != null && this.box2.IsOpened) || 
					(this.box3 != null && this.box3.IsOpened) || 
					(this.box4 != null && this.box4.IsOpened)
				);
			}
		}
		
		/// <summary>
		/// Returns true if the box is closed.
		/// </summary>
		public override bool IsClosed
		{
			get
			{
				// True only when all four box fields are null. A box that is still fading out
				// keeps its field until Closed or Close(true) clears it.
				return(
					this.box == null && 
					this.box2 == null && 
					this.box3 == null && 
					this.box4 == null
				);
			}
		}

		/// <summary>
		/// This methods returns true if the input was used.
		/// </summary>
		public bool Tick(GUIBox origin)
		{
			// The next key is checked before the previous key. If both fire in the same tick, only
			// the next change happens, and returning true tells the caller the input was used.
			if(this.useTypeKeys)
			{
				if(ORK.InputKeys.Get(this.nextTypeKey).GetButton())
				{
					this.ChangeTypeKey(1, origin);
					return(true);
				}
				if(ORK.InputKeys.Get(this.prevTypeKey).GetButton())
				{
					this.ChangeTypeKey(-1, origin);
					return(true);
				}
			}
			return(false);
		}

		/// <summary>
		/// This methods returns true if the input was used.
		/// </summary>
		public bool UnfocusedTick(GUIBox origin)
		{
			// This part ignores input while its box is unfocused.
			return(false);
		}
		
		/// <summary>
		/// This methods returns true if the input was used.
		/// </summary>
		public bool NotControlableTick(GUIBox origin)
		{
			// Nothing is handled while the part is not controllable.
			return(false);
		}
		
		/// <summary>
		/// Moves the selected research type by change (+1 or -1) with wrap-around, after playing
		/// the configured box audio. With a type box, it only moves that box's selection. Without
		/// one, it updates current (Tabs) or tmpTypeID (None) and rebuilds the tree box.
		/// </summary>
		private  void ChangeTypeKey(int change, GUIBox origin)
		{
			origin.Audio.Play(this.typeKeysAudioType);
			if(MenuTypeDisplay.GUIBox == this.typeDisplay)
			{
				// Example: with 3 type choices, current 2 and change +1, i becomes 3, wraps to 0
				// and selects the first choice. current -1 wraps to the last index.
				int i = this.current + change;
				if(i < 0)
				{
					i = this.typeChoice.Length - 1;
				}
				else if(i >= this.typeChoice.Length)
				{
					i = 0;
				}
				if(this.box != null)
				{
					this.box.Content.Selection = i;
				}
				// Trees are redrawn directly only when the key was pressed in the tree box. When
				// the type box has focus, the selection change is left to the type box.
				if(this.box2 == origin)
				{
					this.ShowTrees(false);
				}
			}
			else
			{
				// Without a type box, keys only act while the tree box is the origin. The type
				// list is rebuilt first, so the wrap uses the current set of types.
				if(this.box2 == origin)
				{
					this.CreateTypeList();
					if(MenuTypeDisplay.Tabs == this.typeDisplay)
					{
						// In Tabs display, current is the tab index and is wrapped over
						// researchTypes. The two have the same length because CreateTypeChoices
						// adds no back button outside GUIBox display.
						this.current += change;
						if(this.current < 0)
						{
							this.current = this.researchTypes.Count - 1;
						}
						else if(this.current >= this.researchTypes.Count)
						{
							this.current = 0;
						}
					}
					else
					{
						// In None display, the position of tmpTypeID in the list is searched. If
						// it is not found, the start index stays 0. Example: list [3, 5, 7] with
						// tmpTypeID 7 gives index 2, +1 wraps to 0, and tmpTypeID becomes 3.
						int currentIndex = 0;
						for(int i = 0; i < this.researchTypes.Count; i++)
						{
							if(this.researchTypes[i] == this.tmpTypeID)
							{
								currentIndex = i;
								break;
							}
						}
						currentIndex += change;
						if(currentIndex < 0)
						{
							currentIndex = this.researchTypes.Count - 1;
						}
						else if(currentIndex >= this.researchTypes.Count)
						{
							currentIndex = 0;
						}
						// If the list is empty, the index fails the range check and tmpTypeID
						// becomes -1, meaning no type.
						this.tmpTypeID = (currentIndex >= 0 && currentIndex < this.researchTypes.Count) 
							? this.researchTypes[currentIndex] : -1;
					}
					// Rebuilds the trees for the new type. The false argument keeps a newly
					// created tree box from opening focused.
					this.ShowTrees(false);
				}
			}
		}
		
		/// <summary>
		/// Builds researchTypes for the current level. It takes the types from the source (all
		/// types or the configured list, with or without empty ones), filters them by their
		/// position under currentParentType, sorts them, adds the 'All' entry (-2) where allowed,
		/// and finally makes sure tmpTypeID names an entry of the list.
		/// </summary>
		private void CreateTypeList()
		{
			// merged is set only on the configured-list path. It later changes how the level
			// filter treats the list.
			bool merged = false;
			if(this.allTypes)
			{
				// With empty types shown, every type index from 0 to Count-1 is listed, whether or
				// not the combatant has research in it.
				if(this.showEmptyTypes)
				{
					this.researchTypes = new List<int>();
					for(int i = 0; i < ORK.ResearchTypes.Count; i++)
					{
						this.researchTypes.Add(i);
					}
				}
				else
				{
					// The combatant supplies only the types that hold research matching the
					// enabled display flags. The parent passed is currentParentType for a type box
					// or merged sub-types, and -2 otherwise.
					this.researchTypes = this.screen.Combatant.Research.GetTypes(
						(MenuTypeDisplay.GUIBox == this.typeDisplay || this.mergeSubTypes) ? this.currentParentType : -2,
						this.addResearchable, this.addNotResearchableLimit, this.addNotResearchableCosts, 
						this.addNotResearchableRequirements, this.addInResearch, this.addComplete
					);
				}
			}
			else
			{
				if(this.showEmptyTypes)
				{
					// The list constructor copies availableTypeID, so the later RemoveAt calls
					// never change the configured array.
					this.researchTypes = new List<int>(this.availableTypeID);
				}
				else
				{
					this.researchTypes = new List<int>();
					for(int i = 0; i < availableTypeID.Length; i++)
					{
						// Each configured type is kept only if the combatant has matching research
						// in it. The first argument is the same GUIBox-or-merge condition used for
						// the all-types call.
						if(this.screen.Combatant.Research.HasType(
							MenuTypeDisplay.GUIBox == this.typeDisplay || this.mergeSubTypes, 
							this.availableTypeID[i], this.addResearchable, this.addNotResearchableLimit, 
							this.addNotResearchableCosts, this.addNotResearchableRequirements, this.addInResearch, 
							this.addComplete))
						{
							this.researchTypes.Add(this.availableTypeID[i]);
						}
					}
				}
				merged = true;
				// A parent type that is neither in the configured list nor the start parent type
				// is dropped back to the root (-1). This keeps the level filter from looking for
				// children of a type that is not offered.
				if(this.currentParentType >= 0)
				{
					bool check = false;
					for(int i = 0; i < this.researchTypes.Count; i++)
					{
						if(this.currentParentType == this.researchTypes[i])
						{
							check = true;
						}
					}
					// The check flag stays false only if no entry equals the parent. The start
					// parent type is exempt, so a menu configured to start below a type stays
					// there.
					if(!check && !(this.setStartParentType && this.currentParentType == this.startParentTypeID))
					{
						this.currentParentType = -1;
					}
				}
			}
			// only root types or right level
			if(this.currentParentType == -1)
			{
				// At the root level, only the type-box display filters by level. Tabs, None and
				// Merged keep the whole list.
				if(MenuTypeDisplay.GUIBox == this.typeDisplay)
				{
					for(int i = 0; i < this.researchTypes.Count; i++)
					{
						// Only entries with an ID above zero are examined, so ID 0 and negative
						// entries always stay in the list.
						if(this.researchTypes[i] > 0)
						{
							ResearchType type = ORK.ResearchTypes.Get(this.researchTypes[i]);
							if(merged)
							{
								// A type listed under a configured type would show twice, so it is
								// removed. The i-- keeps the loop index right after RemoveAt. The
								// loop stops after the first removal, so a type under two
								// configured types is removed only once.
								for(int j = 0; j < availableTypeID.Length; j++)
								{
									// Configured IDs below zero are skipped in this sub-type
									// check.
									if(availableTypeID[j] >= 0 && type.IsSubTypeOf(availableTypeID[j]))
									{
										this.researchTypes.RemoveAt(i--);
										break;
									}
								}
							}
							else
							{
								// A type is kept when its parent is the current parent (-1 here,
								// so a root type), or when it is that parent itself and has
								// research of its own. Example: type 4 with parent -1 stays, and
								// type 6 with parent 4 is removed.
								if(type.ParentType != this.currentParentType && 
								   !(this.researchTypes[i] == this.currentParentType &&
								     this.screen.Combatant.Research.HasType(
								     	false, this.currentParentType, 
										this.addResearchable, this.addNotResearchableLimit, this.addNotResearchableCosts, 
										this.addNotResearchableRequirements, this.addInResearch, this.addComplete)))
								{
									// RemoveAt(i--) steps the index back so the entry that moved
									// into slot i is still checked.
									this.researchTypes.RemoveAt(i--);
								}
							}
						}
					}
				}
			}
			else
			{
				// Below the root, the level filter runs for a type box or for merged sub-types on
				// the all-types path. With merging, a configured list is left whole.
				if(this.mergeSubTypes ? !merged : (MenuTypeDisplay.GUIBox == this.typeDisplay))
				{
					for(int i = 0; i < this.researchTypes.Count; i++)
					{
						ResearchType type = ORK.ResearchTypes.Get(this.researchTypes[i]);
						// A type is kept if it is the current parent with research of its own, or
						// a direct child of that parent. Example: parent 4, list [4, 6, 9] where 6
						// is under 4 and 9 is under 6: type 9 is removed, and 4 stays only if
						// HasType(false, 4, ...) is true.
						if(!(type.ID == this.currentParentType &&
						     this.screen.Combatant.Research.HasType(false, this.currentParentType, 
								this.addResearchable, this.addNotResearchableLimit, this.addNotResearchableCosts, 
								this.addNotResearchableRequirements, this.addInResearch, this.addComplete)) && 
						   !(type.ParentType == this.currentParentType))
						{
							this.researchTypes.RemoveAt(i--);
						}
					}
				}
			}
			// Sorting happens before the 'All' entry is inserted, so that entry stays first or
			// last, as configured, instead of being sorted in.
			this.typeSorter.Sort(ref researchTypes, ORKDataType.ResearchTypes);
			// The 'All' entry (-2) appears only with all types enabled and only at the starting
			// level: the start parent type if one is set, otherwise the root. Deeper levels never
			// get it.
			if(this.allTypes && this.addAllTypeChoice && 
			   this.currentParentType == 
			   	(this.setStartParentType ? this.startParentTypeID : -1))
			{
				if(this.allTypeChoiceFirst)
				{
					this.researchTypes.Insert(0, -2);
				}
				else
				{
					this.researchTypes.Add(-2);
				}
			}
			// tmpTypeID is kept only if it still appears in the rebuilt list, and -1 is never
			// counted as present. Example: tmpTypeID 5 with a new list [2, 3] falls back to 2. An
			// empty list gives -1.
			bool contained = false;
			if(tmpTypeID >= 0 || tmpTypeID == -2)
			{
				for(int i = 0; i < this.researchTypes.Count; i++)
				{
					if(this.researchTypes[i] == tmpTypeID)
					{
						contained = true;
						break;
					}
				}
			}
			if(!contained)
			{
				this.tmpTypeID = (this.researchTypes.Count > 0) ? this.researchTypes[0] : -1;
			}
		}
		
		/// <summary>
		/// Turns researchTypes into type buttons and fills the parallel typeAction array. The 'All'
		/// entry uses allTypeButton and real types use their ResearchType. Both arrays are cleared
		/// first, so after a failure they stay null rather than keeping stale values.
		/// </summary>
		private void CreateTypeChoices()
		{
			this.typeChoice = null;
			this.typeAction = null;
			this.CreateTypeList();
			List<ChoiceContent> list = new List<ChoiceContent>();
			List<int> actionList = new List<int>();
			for(int i = 0; i < this.researchTypes.Count; i++)
			{
				ChoiceContent content = null;
				if(this.researchTypes[i] == -2)
				{
					// The 'All' button counts as new when any type in the whole list has new
					// content.
					if(this.useNewTypeContentLayout && 
					   this.screen.Combatant.Research.HasNewTypes(true, this.researchTypes))
					{
						content = this.newTypeContentLayout.GetChoiceContent(this.allTypeButton);
					}
					else
					{
						content = this.typeContentLayout.GetChoiceContent(this.allTypeButton);
					}
					// With empty types shown as inactive, the 'All' button is active only when the
					// combatant has research.
					if(showEmptyTypes && !this.activeEmptyTypes)
					{
						content.Active = this.screen.Combatant.Research.HasResearch;
					}
				}
				else
				{
					ResearchType type = ORK.ResearchTypes.Get(this.researchTypes[i]);
					if(this.useNewTypeContentLayout && 
					   this.screen.Combatant.Research.IsNewType(true, this.researchTypes[i]))
					{
						content = this.newTypeContentLayout.GetChoiceContent(type);
					}
					else
					{
						content = this.typeContentLayout.GetChoiceContent(type);
					}
					// When empty types are shown as inactive, each type button is active only if
					// the combatant has matching research in that type. The same flags are used as
					// when building the list.
					if(this.showEmptyTypes && !this.activeEmptyTypes)
					{
						content.Active =  this.screen.Combatant.Research.HasType(
							MenuTypeDisplay.GUIBox == this.typeDisplay || this.mergeSubTypes, this.researchTypes[i], 
							this.addResearchable, this.addNotResearchableLimit, this.addNotResearchableCosts, 
							this.addNotResearchableRequirements, this.addInResearch, this.addComplete);
					}
					// Only real types get a tooltip. The 'All' button has no ResearchType to
					// describe.
					if(this.enableTypeTooltip)
					{
						content.isTooltip = true;
						content.Data = new TooltipHUDWrapper(type, this.screen.Combatant);
					}
				}
				list.Add(content);
				actionList.Add(this.researchTypes[i]);
			}
			// A back button is appended only for a type box. Tabs and None therefore keep
			// typeChoice, typeAction and researchTypes aligned index for index.
			if(MenuTypeDisplay.GUIBox == this.typeDisplay)
			{
				this.typeBackButton.AddButton(this.typeContentLayout, list, actionList);
			}
			this.typeChoice = list.ToArray();
			this.typeAction = actionList.ToArray();
		}
		
		/// <summary>
		/// Trees of the selected type. The list is reused and cleared on each rebuild, and
		/// GetTreesByType fills it by reference. It lines up with treeChoice, and a null entry
		/// added with the back button is treated as going back by ChoiceSelected.
		/// </summary>
		private List<ResearchTree> trees = new List<ResearchTree>();
		
		/// <summary>
		/// Collects the trees for the current type selection and builds their buttons. With a type
		/// box or tabs, the source is typeAction[current]. For Merged, or None with 'All' selected,
		/// it is every allowed type. For None with a single type, it is tmpTypeID.
		/// </summary>
		private void CreateTreeChoices()
		{
			this.trees.Clear();
			this.treeChoice = null;
			// Tabs are drawn from typeChoice, and typeAction is indexed by current below, so the
			// type choices are rebuilt first in this display.
			if(MenuTypeDisplay.Tabs == this.typeDisplay)
			{
				this.CreateTypeChoices();
			}
			if((MenuTypeDisplay.GUIBox == this.typeDisplay || MenuTypeDisplay.Tabs == typeDisplay) && 
				current >= 0 && current < this.typeAction.Length)
			{
				// A real type fetches its trees. The 'All' entry (-2) passes -1 to fetch trees of
				// every type. A back entry (-1) fetches nothing, which leaves the list empty.
				if(this.typeAction[this.current] >= 0)
				{
					this.screen.Combatant.Research.GetTreesByType(this.typeAction[this.current], this.mergeSubTypes, 
						this.addResearchable, this.addNotResearchableLimit, this.addNotResearchableCosts, 
						this.addNotResearchableRequirements, this.addInResearch, this.addComplete, 
						ref this.trees);
				}
				else if(this.typeAction[this.current] == -2)
				{
					this.screen.Combatant.Research.GetTreesByType(-1, this.mergeSubTypes, 
						this.addResearchable, this.addNotResearchableLimit, this.addNotResearchableCosts, 
						this.addNotResearchableRequirements, this.addInResearch, this.addComplete, 
						ref this.trees);
				}
			}
			else if(MenuTypeDisplay.Merged == this.typeDisplay || 
			        	MenuTypeDisplay.None == this.typeDisplay && (this.tmpTypeID == -2))
			{
				if(this.allTypes)
				{
					this.screen.Combatant.Research.GetTreesByType(-1, this.mergeSubTypes, 
						this.addResearchable, this.addNotResearchableLimit, this.addNotResearchableCosts, 
						this.addNotResearchableRequirements, this.addInResearch, this.addComplete, 
						ref this.trees);
				}
				else if(researchTypes != null)
				{
					// With a configured type list, GetTreesByType is called once per type with the
					// same list, gathering the trees of all those types into it.
					for(int i = 0; i < this.researchTypes.Count; i++)
					{
						this.screen.Combatant.Research.GetTreesByType(this.researchTypes[i], this.mergeSubTypes, 
							this.addResearchable, this.addNotResearchableLimit, this.addNotResearchableCosts, 
							this.addNotResearchableRequirements, this.addInResearch, this.addComplete, 
							ref this.trees);
					}
				}
			}
			else if(this.tmpTypeID != -1)
			{
				this.screen.Combatant.Research.GetTreesByType(this.tmpTypeID, this.mergeSubTypes, 
					this.addResearchable, this.addNotResearchableLimit, this.addNotResearchableCosts, 
					this.addNotResearchableRequirements, this.addInResearch, this.addComplete, 
					ref this.trees);
			}
			List<ChoiceContent> list = new List<ChoiceContent>();
			if(this.trees.Count > 0)
			{
				this.treeSorter.Sort<ResearchTree>(ref trees);
				for(int i = 0; i < this.trees.Count; i++)
				{
					if(this.trees[i] != null)
					{
						// Null entries get no button here.
						ChoiceContent content = (this.useNewTreeContentLayout && this.trees[i].IsNewContent) ? 
							this.newTreeContentLayout.GetChoiceContent(this.trees[i]) : 
							this.treeContentLayout.GetChoiceContent(this.trees[i]);
						if(this.showTreePortraits)
						{
							content.portrait = this.trees[i].Setting.GetPortrait(this.treePortraitTypeID);
						}
						if(this.enableTreeTooltip)
						{
							content.isTooltip = true;
							content.Data = new TooltipHUDWrapper(this.trees[i], this.screen.Combatant);
						}
						list.Add(content);
					}
				}				
			}
			// The back button is added even when no trees were found, so an empty tree box still
			// offers a way back. Passing trees keeps the list and treeChoice the same length.
			this.treeBackButton.AddButton<ResearchTree>(this.treeContentLayout, list, this.trees);
			this.treeChoice = list.ToArray();
		}
		
		/// <summary>
		/// Builds the item buttons for the tree at current2. Items are filtered by their research
		/// display type against the enabled flags, and each kept item gets the layout of its
		/// category. Items that are filtered out are removed from items, so items and itemChoice
		/// share indices.
		/// </summary>
		private void CreateItemChoices()
		{
			this.items = null;
			this.itemChoice = null;
			// Without a valid selected tree, for example when current2 points at the back button's
			// null entry, an empty list is used. The box then shows only the back button.
			if(this.trees.Count > 0 && 
			   current2 >= 0 && current2 < this.trees.Count && this.trees[current2] != null)
			{
				this.items = this.trees[current2].GetItems();
			}
			else
			{
				this.items = new List<ResearchItem>();
			}
			if(this.items != null)
			{
				this.itemSorter.Sort<ResearchItem>(ref items);
				// These delegates are handed to each item button so it can attach its own notify
				// to the combatant's research StateChanged event and detach it later.
				RegisterNotify register = delegate(Notify notify)
				{
					this.screen.Combatant.Research.StateChanged += notify;
				};
				RegisterNotify unregister = delegate(Notify notify)
				{
					this.screen.Combatant.Research.StateChanged -= notify;
				};
				List<ChoiceContent> list = new List<ChoiceContent>();
				for(int i = 0; i < this.items.Count; i++)
				{
					if(this.items[i] != null)
					{
						bool add = false;
						ChoiceContent content = null;
						// The default or new-content default layout is chosen first. A category
						// layout replaces it only when that category is enabled and its own layout
						// flag is set.
						ResearchDisplayType type = this.items[i].GetResearchDisplayType();
						ContentLayout layout = (this.useNewItemContentLayout && this.items[i].IsNewContent) ? 
							this.newItemContentLayout : this.itemContentLayout;
						
						if(this.addResearchable && ResearchDisplayType.Researchable == type)
						{
							add = true;
							if(this.useResearchableLayout)
							{
								layout = (this.useNewItemContentLayout && this.items[i].IsNewContent) ? 
									this.newItemResearchableContentLayout : this.itemResearchableContentLayout;
							}
						}
						else if(this.addNotResearchableLimit &&
						        ResearchDisplayType.LimitFail == type)
						{
							add = true;
							if(this.useNotResearchableLimitLayout)
							{
								layout = (this.useNewItemContentLayout && this.items[i].IsNewContent) ? 
									this.newItemNotResearchableLimitContentLayout : 
									this.itemNotResearchableLimitContentLayout;
							}
						}
						else if(this.addNotResearchableCosts &&
						        ResearchDisplayType.CostsFail == type)
						{
							add = true;
							if(this.useNotResearchableCostsLayout)
							{
								layout = (this.useNewItemContentLayout && this.items[i].IsNewContent) ? 
									this.newItemNotResearchableCostsContentLayout : 
									this.itemNotResearchableCostsContentLayout;
							}
						}
						else if(this.addNotResearchableRequirements &&
						        ResearchDisplayType.RequirementsFail == type)
						{
							add = true;
							if(this.useNotResearchableRequirementsLayout)
							{
								layout = (this.useNewItemContentLayout && this.items[i].IsNewContent) ? 
									this.newItemNotResearchableRequirementsContentLayout : 
									this.itemNotResearchableRequirementsContentLayout;
							}
						}
						else if(this.addInResearch && ResearchDisplayType.InResearch == type)
						{
							add = true;
							if(this.useInResearchLayout)
							{
								layout = (this.useNewItemContentLayout && this.items[i].IsNewContent) ? 
									this.newItemInResearchContentLayout : this.itemInResearchContentLayout;
							}
						}
						else if(this.addComplete && ResearchDisplayType.Complete == type)
						{
							add = true;
							if(this.useCompleteLayout)
							{
								layout = (this.useNewItemContentLayout && this.items[i].IsNewContent) ? 
									this.newItemCompleteContentLayout : this.itemCompleteContentLayout;
							}
						}
						if(add)
						{
							content = layout.GetChoiceContent(this.items[i], this.screen.Combatant);
							ResearchItem tmpItem = this.items[i];
							// tmpItem, layout and content are declared inside the loop body, so
							// each closure keeps its own item and layout. Capturing the loop
							// variable i would instead read the index after the loop had moved on.
							content.recalculate = delegate()
							{
								content.UpdateContent(layout.GetChoiceContent(tmpItem, this.screen.Combatant));
							};
							content.registerNotify = register;
							content.unregisterNotify = unregister;
							if(this.showItemPortrait)
							{
								content.portrait = this.items[i].Setting.GetPortrait(this.itemPortraitTypeID);
							}
							// Without a details box, or with the HUD details mode, accepting an
							// item starts or cancels research directly. Only items that can be
							// started, or that are in research and can be cancelled, stay active.
							if(MenuDetailsBoxMode.None == this.detailsBoxMode || 
							   MenuDetailsBoxMode.HUD == this.detailsBoxMode)
							{
								content.Active = ResearchDisplayType.Researchable == type || 
									(ResearchDisplayType.InResearch == type && this.items[i].CanCancel());
							}
							// The extended display wrapper takes the place of the plain tooltip
							// wrapper and carries the tooltip flag itself. A plain tooltip is used
							// only without extended display.
							if(this.itemExtendedDisplay)
							{
								content.isTooltip = this.enableItemTooltip;
								content.Data = new ResearchItemHUDWrapper(this.items[i], this.screen.Combatant, 
								                                          this.itemHUDElement, this.enableItemTooltip);
								content.Data.placement = this.itemHUDPlacement;
							}
							else if(this.enableItemTooltip)
							{
								content.isTooltip = true;
								content.Data = new TooltipHUDWrapper(this.items[i], this.screen.Combatant);
							}
							list.Add(content);
						}
						else
						{
							// Items that are not displayed are removed, and RemoveAt(i--) steps
							// back so the next item is not skipped.
							this.items.RemoveAt(i--);
						}
					}
				}
				// The back button is appended with items, which keeps items and itemChoice the
				// same length for ChoiceSelected.
				this.itemBackButton.AddButton<ResearchItem>(this.itemContentLayout, list, this.items);
				this.itemChoice = list.ToArray();
			}
		}
		
		/// <summary>
		/// Builds the details buttons for the item at current3. The Use mode adds start (action 0)
		/// and cancel (action 1), and the Use and Info modes add the back button. Without a valid
		/// item, both detailsChoice and detailsAction stay null.
		/// </summary>
		private void CreateDetailsChoices()
		{
			this.detailsAction = null;
			this.detailsChoice = null;
			if(this.items != null && 
			   current3 >= 0 && current3 < this.items.Count && this.items[current3] != null)
			{
				List<ChoiceContent> list = new List<ChoiceContent>();
				this.detailsAction = new List<int>();
				if(MenuDetailsBoxMode.Use == this.detailsBoxMode)
				{
					bool startResearch = items[current3].CanResearch();
					// Show All Buttons adds the start button even when research can't start, but
					// it is then inactive.
					if(this.detailsShowAllButtons || startResearch)
					{
						ChoiceContent start = this.detailsContentLayout.GetChoiceContent(this.startResearchButton);
						start.Active = startResearch;
						list.Add(start);
						this.detailsAction.Add(0);
					}
					bool cancelResearch = items[current3].CanCancel();
					if(this.detailsShowAllButtons || cancelResearch)
					{
						ChoiceContent cancel = this.detailsContentLayout.GetChoiceContent(this.cancelResearchButton);
						cancel.Active = cancelResearch;
						// Inserting at index 0 in both lists keeps actions aligned with buttons.
						// Example: both buttons shown with cancel first gives actions [1, 0].
						if(this.detailsCancelFirst)
						{
							list.Insert(0, cancel);
							this.detailsAction.Insert(0, 1);
						}
						else
						{
							list.Add(cancel);
							this.detailsAction.Add(1);
						}
					}
				}
				if(MenuDetailsBoxMode.Use == this.detailsBoxMode || 
				   MenuDetailsBoxMode.Info == this.detailsBoxMode)
				{
					// The HUD mode gets no back button, and neither does None, because the details
					// box is not used for input in those modes.
					this.detailsBackButton.AddButton(this.detailsContentLayout, list, this.detailsAction);
				}
				this.detailsChoice = list.ToArray();
			}
		}
		
		/// <summary>
		/// Shows the name and description of the selected entry of the box that sent the event. An
		/// index out of range shows empty texts. The details box shows the selected item's
		/// description as well.
		/// </summary>
		private void ShowDescription(GUIBox origin)
		{
			if(this.box == origin)
			{
				if(typeChoice != null && current >= 0 && current < this.typeChoice.Length)
				{
					// The 'All' (-2) and back (-1) entries pass no ResearchType object, only their
					// texts.
					this.screen.ShowDescription(this.typeChoice[current].description, 
					     this.typeChoice[current].Content.text, 
					     (this.typeAction[current] >= 0) ? ORK.ResearchTypes.Get(this.typeAction[current]) : null);
				}
				else
				{
					this.screen.ShowDescription("", "", null);
				}
			}
			else if(this.box2 == origin)
			{
				if(this.treeChoice != null && current2 >= 0 && current2 < this.treeChoice.Length)
				{
					// trees[current2] is null for the back button, so no tree object is passed
					// then.
					this.screen.ShowDescription(this.treeChoice[current2].description, 
					     this.treeChoice[current2].Content.text, this.trees[current2]);
				}
				else
				{
					this.screen.ShowDescription("", "", null);
				}
			}
			else if(this.box3 == origin || this.box4 == origin)
			{
				if(this.itemChoice != null && current3 >= 0 && current3 < this.itemChoice.Length)
				{
					this.screen.ShowDescription(this.itemChoice[current3].description, 
					     this.itemChoice[current3].Content.text, this.items[current3]);
				}
				else
				{
					this.screen.ShowDescription("", "", null);
				}
			}
		}
		
		/// <summary>
		/// Shows the description of the first focused box that has a valid selection, checking
		/// types, then trees, then items or details. It returns false when none qualifies.
		/// </summary>
		public override bool ShowFirstDescription()
		{
			if(this.box != null && this.box.Focused && this.typeChoice != null && 
			   this.current >= 0 && this.current < this.typeChoice.Length)
			{
				this.ShowDescription(this.box);
				return(true);
			}
			else if(this.box2 != null && this.box2.Focused && this.treeChoice != null && 
			   this.current2 >= 0 && this.current2 < this.treeChoice.Length)
			{
				this.ShowDescription(this.box2);
				return(true);
			}
			else if(((this.box3 != null && this.box3.Focused) || 
			        (this.box4 != null && this.box4.Focused)) && 
			   	this.itemChoice != null && this.current3 >= 0 && this.current3 < this.itemChoice.Length)
			{
				// When the item box exists it is passed, even if the details box is the one
				// focused. Both map to the item description anyway.
				this.ShowDescription((this.box3 != null) ? this.box3 : this.box4);
				return(true);
			}
			return(false);
		}
		
		/// <summary>
		/// Focuses the highest-level box that exists, in the order types, trees, items, details.
		/// </summary>
		public override bool FocusFirst()
		{
			if(this.box != null)
			{
				this.box.SetFocus();
				return(true);
			}
			else if(this.box2 != null)
			{
				this.box2.SetFocus();
				return(true);
			}
			else if(this.box3 != null)
			{
				this.box3.SetFocus();
				return(true);
			}
			else if(this.box4 != null)
			{
				this.box4.SetFocus();
				return(true);
			}
			return(false);
		}
		
		public override bool IsFocused()
		{
			// True if any of the four boxes has focus.
			return(
				(this.box != null && this.box.Focused) || 
				(this.box2 != null && this.box2.Focused) ||
				(this.box3 != null && this.box3.Focused) ||
				(this.box4 != null && this.box4.Focused)
			);
		}
	
		/// <summary>
		/// Combatant and research changes only mark the part for a refresh. The rebuild happens
		/// later in Refresh, so several changes in a row cost one rebuild.
		/// </summary>
		public void ResearchChanged(Combatant combatant)
		{
			this.MarkRefresh();
		}
		
		/// <summary>
		/// Progress updates redraw only an open details box. The item buttons follow the same event
		/// through their own recalculate notify.
		/// </summary>
		public void ProgressChanged()
		{
			if(GUIBox.IsActive(this.box4))
			{
				this.ShowDetails();
			}
		}
		
		/// <summary>
		/// Rebuilds every level from the top down, because trees depend on typeAction, items on
		/// trees, and details on items. A level with an open box is redrawn, and a level without
		/// one still has its data rebuilt, so the levels below it use fresh data.
		/// </summary>
		public override void Refresh()
		{
			this.markRefresh = false;
			if(GUIBox.IsActive(this.box))
			{
				this.ShowTypes();
			}
			else
			{
				this.CreateTypeChoices();
			}
			if(GUIBox.IsActive(this.box2))
			{
				this.ShowTrees(false);
			}
			else
			{
				this.CreateTreeChoices();
			}
			if(GUIBox.IsActive(this.box3))
			{
				this.ShowItems(false);
			}
			else
			{
				this.CreateItemChoices();
			}
			if(GUIBox.IsActive(this.box4))
			{
				this.ShowDetails();
			}
		}

		/// <summary>
		/// Shows this part in the specified screen.
		/// </summary>
		public override void Show(MenuScreen s)
		{
			// The screen must be stored first, because CreateTypeList reads screen.Combatant. This
			// first list build also sets tmpTypeID for the None display before any box is shown.
			this.screen = s;
			this.CreateTypeList();
			// The parent type is reset to the start level on each opening, after the first list
			// build.
			this.currentParentType = this.setStartParentType ? this.startParentTypeID : -1;
			// Boxes that share with Same display take over the box ID of the level below. The
			// chain runs from details up to types, so with every level set to Same, all levels end
			// up with guiBoxID4. The configured ID fields are overwritten.
			if(MenuDetailsBoxMode.None != this.detailsBoxMode && 
			   MenuDetailsBoxMode.HUD != this.detailsBoxMode && 
			   MenuBoxDisplay.Same == this.displayDetails)
			{
				// The details box ID is borrowed only when the details box is really used for
				// input (Use or Info mode).
				this.guiBoxID3 = this.guiBoxID4;
			}
			if(MenuBoxDisplay.Same == this.displayItems)
			{
				this.guiBoxID2 = this.guiBoxID3;
			}
			if(MenuTypeDisplay.GUIBox == this.typeDisplay && 
			   MenuBoxDisplay.Same == this.displayTree)
			{
				this.guiBoxID = this.guiBoxID2;
			}
			// Each subscription here is removed again in Close and moved to the new combatant in
			// ChangeCombatant.
			this.screen.Combatant.Changed += this.ResearchChanged;
			this.screen.Combatant.Research.Changed += this.ResearchChanged;
			this.screen.Combatant.Research.StateChanged += this.ProgressChanged;
			// The screen must be set before this call, because Show() reads RememberSelection and
			// pauseGame from it.
			this.Show();
		}
		
		/// <summary>
		/// Unsubscribes from the combatant, then closes each open box. closeImmediately finishes
		/// the box and clears its field at once. Otherwise the box fades out with Exit behaviour,
		/// and Closed only clears the field for Exit, without opening another level.
		/// </summary>
		public override void Close(bool closeImmediately)
		{
			if(this.screen != null && this.screen.Combatant != null)
			{
				this.screen.Combatant.Changed -= this.ResearchChanged;
				this.screen.Combatant.Research.Changed -= this.ResearchChanged;
				this.screen.Combatant.Research.StateChanged -= this.ProgressChanged;
			}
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
			if(GUIBox.IsActive(this.box4))
			{
				if(closeImmediately)
				{
					this.box4.SetOutDone();
					this.box4 = null;
				}
				else
				{
					this.box4.InitOut(GUIBoxClosingBehaviour.Exit);
				}
			}
		}
		
		public override void ResetSelection()
		{
			// All four selection indices go back to the first entry. ShowTypes, ShowTrees and
			// ShowItems clamp them later, so 0 is valid even for an empty list.
			this.current = 0;
			this.current2 = 0;
			this.current3 = 0;
			this.current4 = 0;
		}

		/// <summary>
		/// Shows the box.
		/// </summary>
		public void Show()
		{
			// Without remembered selection, every opening starts at the first entry of each level.
			if(!this.screen.RememberSelection)
			{
				this.current = 0;
				this.current2 = 0;
				this.current3 = 0;
				this.current4 = 0;
			}
			// With a type box, the menu opens on the types. Otherwise it opens straight on the
			// tree box, focused, with tabs or key switching covering the types.
			if(this.typeDisplay == MenuTypeDisplay.GUIBox)
			{
				this.ShowTypes();
				this.box.SetFocus();
				this.SelectionChanged(this.current, this.box);
			}
			else
			{
				this.ShowTrees(true);
				this.box2.SetFocus();
				this.SelectionChanged(this.current2, this.box2);
			}
		}
		
		private int tmpTypeID = -1;
		private int current = 0;
		private int current2 = 0;
		private int current3 = 0;
		private int current4 = 0;
		private int currentParentType = -1;
		private Dictionary<int, int> lastTypeSelection = new Dictionary<int, int>();

		/// <summary>
		/// Called when a GUI box gained focus.
		/// </summary>
		public void FocusGained(GUIBox origin)
		{
			// Each focus change asks the combatant's research to check for changed data before the
			// box is handled.
			if(this.screen != null && this.screen.Combatant != null)
			{
				this.screen.Combatant.Research.CheckDataChanged();
			}
			// Returning to the type box closes the lower levels as their display modes require.
			// This way Sequence and One levels reopen only after a new choice.
			if(this.box == origin && GUIBox.IsActive(this.box))
			{
				this.ShowDescription(origin);
				// With Sequence trees, the tree, item and details boxes all close with None
				// behaviour, which Closed treats as a plain close that opens nothing.
				if(MenuBoxDisplay.Sequence == this.displayTree)
				{
					if(GUIBox.IsActive(this.box2))
					{
						this.box2.InitOut(GUIBoxClosingBehaviour.None);
					}
					if(GUIBox.IsActive(this.box3))
					{
						this.box3.InitOut(GUIBoxClosingBehaviour.None);
					}
					if(GUIBox.IsActive(this.box4))
					{
						this.box4.InitOut(GUIBoxClosingBehaviour.None);
					}
				}
				if(GUIBox.IsActive(this.box3))
				{
					// With Same items, the open item box is the shared tree box, so it is moved
					// back to box2, redrawn as trees, and any open details box is closed.
					if(MenuBoxDisplay.Same == this.displayItems)
					{
						this.box2 = this.box3;
						this.box3 = null;
						this.ShowTrees(false);
						if(GUIBox.IsActive(this.box4))
						{
							this.box4.InitOut(GUIBoxClosingBehaviour.None);
							this.box4 = null;
						}
					}
					else if(MenuBoxDisplay.Sequence == this.displayItems)
					{
						this.box3.InitOut(GUIBoxClosingBehaviour.None);
						if(GUIBox.IsActive(this.box4))
						{
							this.box4.InitOut(GUIBoxClosingBehaviour.None);
							this.box4 = null;
						}
					}
					else if(MenuBoxDisplay.One == this.displayItems)
					{
						// The Root behaviour makes Closed redraw the trees unfocused and give
						// focus to the type box, so the user lands on the types.
						this.box3.InitOut(GUIBoxClosingBehaviour.Root);
						if(GUIBox.IsActive(this.box4))
						{
							this.box4.InitOut(GUIBoxClosingBehaviour.None);
							this.box4 = null;
						}
					}
				}
				// A Sequence details box closes whenever focus goes back to a higher level. This
				// does not apply to the None and HUD modes, which use no input details box.
				if(MenuDetailsBoxMode.None != this.detailsBoxMode && 
				   MenuDetailsBoxMode.HUD != this.detailsBoxMode && 
				   MenuBoxDisplay.Sequence == this.displayDetails && GUIBox.IsActive(this.box4))
				{
					this.box4.InitOut(GUIBoxClosingBehaviour.None);
				}
			}
			else if(this.box2 == origin && GUIBox.IsActive(this.box2))
			{
				this.ShowDescription(origin);
				// Gaining focus on the tree box clears the new-content marks of the shown trees
				// and of the selected tree.
				this.UnmarkViewTree();
				this.UnmarkSelectionTree();
				if(MenuBoxDisplay.Sequence == this.displayItems)
				{
					if(GUIBox.IsActive(this.box3))
					{
						this.box3.InitOut(GUIBoxClosingBehaviour.None);
					}
					if(GUIBox.IsActive(this.box4))
					{
						this.box4.InitOut(GUIBoxClosingBehaviour.None);
					}
				}
				if(MenuDetailsBoxMode.None != this.detailsBoxMode && 
				   MenuDetailsBoxMode.HUD != this.detailsBoxMode && 
				   MenuBoxDisplay.Sequence == this.displayDetails && GUIBox.IsActive(this.box4))
				{
					this.box4.InitOut(GUIBoxClosingBehaviour.None);
				}
			}
			else if(this.box3 == origin && GUIBox.IsActive(this.box3))
			{
				this.ShowDescription(origin);
				this.UnmarkViewItem();
				this.UnmarkSelectionItem();
				// The item box shows a preview of the selected item while it has focus, and
				// FocusLost removes it.
				this.ShowSelectedPreview();
				if(MenuDetailsBoxMode.None != this.detailsBoxMode && 
				   MenuDetailsBoxMode.HUD != this.detailsBoxMode && 
				   MenuBoxDisplay.Sequence == this.displayDetails && GUIBox.IsActive(this.box4))
				{
					this.box4.InitOut(GUIBoxClosingBehaviour.None);
				}
			}
			else if(this.box4 == origin && GUIBox.IsActive(this.box4))
			{
				this.ShowDescription(origin);
			}
		}
		
		/// <summary>
		/// Called when a GUI box lost focus.
		/// </summary>
		public void FocusLost(GUIBox origin)
		{
			// The item preview exists only while the item box has focus.
			if(this.box3 == origin)
			{
				ORK.GUI.Tooltip.Preview = null;
			}
		}

		/// <summary>
		/// Called when a GUI box was clicked outside of ints area.
		/// </summary>
		public void OutOfBoxClick(GUIBox origin)
		{
		}
		
		/// <summary>
		/// Rebuilds the type choices and shows them in the type box. If a tree box is open, Same
		/// display takes it over as the type box, while Sequence and One close it. A new type box
		/// is created only when none is open or the current one is closing.
		/// </summary>
		private void ShowTypes()
		{
			this.CreateTypeChoices();
			if(this.box2 != null && !this.box2.IsClosing && !this.box2.IsClosed)
			{
				if(this.displayTree == MenuBoxDisplay.Same)
				{
					this.box = this.box2;
					this.box2 = null;
				}
				else if (MenuBoxDisplay.Sequence == this.displayTree || 
				         MenuBoxDisplay.One == this.displayTree)
				{
					this.box2.InitOut(GUIBoxClosingBehaviour.None);
				}
			}
			if(this.box == null || this.box.IsClosing || this.box.IsClosed)
			{
				this.box = ORK.GUIBoxes.Create(this.guiBoxID);
				this.box.inPause = this.screen.pauseGame;
				this.box.InitIn();
			}
			
			// Keeps current inside the choice range. Example: current 5 with 3 choices becomes 2.
			ValueHelper.Limit(ref this.current, 0, this.typeChoice.Length - 1);
			// An existing box gets its content updated instead of replaced, so the box stays on
			// screen while its choices change.
			if(this.box.Content == null)
			{
				this.box.Content = new DialogueContent("", 
				    	this.useTypeTitle ? this.typeTitle[ORK.Game.Language] : "", 
				    	this.typeChoice, this, this.current);
				(this.box.Content as DialogueContent).Header = this.typeHeaderTexts.GetContent();
			}
			else
			{
				(this.box.Content as DialogueContent).Update("", 
				     	this.useTypeTitle ? this.typeTitle[ORK.Game.Language] : "", 
				     	this.typeChoice, this.current, null, false);
				(this.box.Content as DialogueContent).Header = this.typeHeaderTexts.GetContent();
			}
			// SelectionChanged runs only for a focused box. That call is what redraws the trees
			// for the Multi and Sequence tree displays.
			if(this.box.Focused)
			{
				this.SelectionChanged(this.current, this.box);
			}
		}
		
		/// <summary>
		/// Rebuilds the tree choices and shows them in the tree box. If needed it recreates the
		/// type box, and it takes over or closes an open item box. It also opens the items along
		/// with the trees in Multi item display. openFocused applies only when a new tree box is
		/// created.
		/// </summary>
		private void ShowTrees(bool openFocused)
		{
			this.CreateTreeChoices();
			// A Multi or Sequence type box that has closed is reopened, so the types stay beside
			// the trees.
			if(this.typeDisplay == MenuTypeDisplay.GUIBox && 
			   !GUIBox.IsActive(this.box) && 
			   (MenuBoxDisplay.Multi == this.displayTree || MenuBoxDisplay.Sequence == this.displayTree))
			{
				this.ShowTypes();
			}
			// With Same items, the open item box becomes the tree box. With Sequence or One, it
			// closes so that only the trees remain.
			if(GUIBox.IsActive(this.box3))
			{
				if(this.displayItems == MenuBoxDisplay.Same)
				{
					this.box2 = this.box3;
					this.box3 = null;
				}
				else if (MenuBoxDisplay.Sequence == this.displayItems || 
				         MenuBoxDisplay.One == this.displayItems)
				{
					this.box3.InitOut(GUIBoxClosingBehaviour.None);
				}
			}
			if(this.box2 == null || this.box2.IsClosing || this.box2.IsClosed)
			{
				this.box2 = ORK.GUIBoxes.Create(this.guiBoxID2);
				this.box2.inPause = this.screen.pauseGame;
				this.box2.openFocused = openFocused;
				this.box2.InitIn();
			}

			// With no tree choices, the selection is reset to 0. Otherwise it is clamped to the
			// last choice.
			if(this.treeChoice == null)
			{
				this.current2 = 0;
			}
			else
			{
				ValueHelper.Limit(ref this.current2, 0, this.treeChoice.Length - 1);
			}
			if(this.box2.Content == null)
			{
				this.box2.Content = new DialogueContent("", this.GetTitleTree(), 
				    	this.treeChoice, this, this.current2);
				(this.box2.Content as DialogueContent).Header = this.treeHeaderTexts.GetContent();
			}
			else
			{
				(this.box2.Content as DialogueContent).Update("", this.GetTitleTree(), 
				     	this.treeChoice, this.current2, null, false);
				(this.box2.Content as DialogueContent).Header = this.treeHeaderTexts.GetContent();
			}
			// In Tabs display the type choices become tabs of the tree box, with the current type
			// selected.
			if(this.typeDisplay == MenuTypeDisplay.Tabs)
			{
				this.box2.Content.SetTabs(this.typeChoice, this.current);
			}
			// With Multi items, the item box follows the trees unless a details box is open that
			// would be hidden by it. The items are still shown when there is no details box, when
			// details are also Multi, or when the details box is closed or closing.
			if(this.displayItems == MenuBoxDisplay.Multi && 
			   (MenuDetailsBoxMode.None == this.detailsBoxMode || 
			    MenuBoxDisplay.Multi == this.displayDetails ||
			    this.box4 == null || this.box4.IsClosing || this.box4.IsClosed))
			{
				this.ShowItems(false);
			}
			// When the tree box is focused, new marks of the visible trees are cleared, and the
			// selection event updates the descriptions and the lower boxes.
			if(box2.Focused)
			{
				this.UnmarkViewTree();
				this.SelectionChanged(this.current2, this.box2);
			}
		}
		
		/// <summary>
		/// Builds the tree box title by replacing %n with the current type name. Example: a title
		/// "%n Trees" with the type choice "Magic" gives "Magic Trees". It returns an empty string
		/// when titles are off.
		/// </summary>
		private string GetTitleTree()
		{
			if(this.useTitleTree)
			{
				// A type box or tabs use the selected choice's text, except for the back entry
				// (-1).
				if((this.typeDisplay == MenuTypeDisplay.GUIBox || 
				    this.typeDisplay == MenuTypeDisplay.Tabs) && 
				   (this.typeChoice != null && current >= 0 && current < this.typeChoice.Length) && 
				   this.typeAction[current] != -1)
				{
					return(this.titleTree[ORK.Game.Language].Replace("%n", this.typeChoice[current].Content.text));
				}
				else
				{
					// In None display the name comes from tmpTypeID: the 'All' button's name for
					// -2, or the type's name for a real type.
					if(this.typeDisplay == MenuTypeDisplay.None)
					{
						if(this.tmpTypeID == -2 && this.addAllTypeChoice)
						{
							return(this.titleTree[ORK.Game.Language].Replace("%n", 
									this.allTypeButton.button[ORK.Game.Language].GetName()));
						}
						else if(this.tmpTypeID >= 0)
						{
							return(this.titleTree[ORK.Game.Language].Replace("%n", 
									ORK.ResearchTypes.GetName(this.tmpTypeID)));
						}
					}
					// In every other case %n is removed, so the title contains no placeholder.
					return(this.titleTree[ORK.Game.Language].Replace("%n", ""));
				}
			}
			return("");
		}
		
		/// <summary>
		/// Rebuilds the item choices for the selected tree and shows them in the item box. If
		/// needed it reopens the tree box, and it takes over or closes an open details box. In
		/// Multi details display it also opens the details alongside. openFocused applies only when
		/// a new item box is created.
		/// </summary>
		private void ShowItems(bool openFocused)
		{
			this.CreateItemChoices();
			// A Multi or Sequence tree box that has closed is reopened, so the trees stay visible
			// beside the items.
			if(!GUIBox.IsActive(this.box2) && 
			   (MenuBoxDisplay.Multi == this.displayItems || 
			    MenuBoxDisplay.Sequence == this.displayItems))
			{
				this.ShowTrees(false);
			}
			if(MenuDetailsBoxMode.None != this.detailsBoxMode && 
			   MenuDetailsBoxMode.HUD != this.detailsBoxMode && GUIBox.IsActive(this.box4))
			{
				// With Same details, the open details box becomes the item box.
				if(this.displayDetails == MenuBoxDisplay.Same)
				{
					this.box3 = this.box4;
					this.box4 = null;
				}
				else if((MenuBoxDisplay.Sequence == this.displayDetails && openFocused) || 
					MenuBoxDisplay.One == this.displayDetails)
				{
					this.box4.InitOut(GUIBoxClosingBehaviour.None);
				}
			}
			// Close Type Box hides the types while items are shown.
			if(GUIBox.IsActive(this.box) && this.itemCloseTypeBox)
			{
				this.box.InitOut(GUIBoxClosingBehaviour.None);
			}
			if(this.box3 == null || this.box3.IsClosing || this.box3.IsClosed)
			{
				this.box3 = ORK.GUIBoxes.Create(this.guiBoxID3);
				this.box3.inPause = this.screen.pauseGame;
				this.box3.openFocused = openFocused;
				this.box3.InitIn();
			}

			// With no item choices, the selection is reset to 0. Otherwise it is clamped to the
			// last choice.
			if(this.itemChoice == null)
			{
				this.current3 = 0;
			}
			else
			{
				ValueHelper.Limit(ref this.current3, 0, this.itemChoice.Length - 1);
			}
			if(this.box3.Content == null)
			{
				this.box3.Content = new DialogueContent("", this.GetTitleItem(), 
				    	this.itemChoice, this, this.current3);
				(this.box3.Content as DialogueContent).Header = this.itemHeaderTexts.GetContent();
			}
			else
			{
				(this.box3.Content as DialogueContent).Update("", this.GetTitleItem(), 
				     	this.itemChoice, this.current3, null, false);
				(this.box3.Content as DialogueContent).Header = this.itemHeaderTexts.GetContent();
			}
			// With Multi details display, the details box opens together with the items if it
			// isn't open yet. Focus is then handed back to the item box so the details box does
			// not keep it.
			if(this.displayDetails == MenuBoxDisplay.Multi && 
			   MenuDetailsBoxMode.None != this.detailsBoxMode)
			{
				if(!GUIBox.IsActive(this.box4))
				{
					this.ShowDetails();
					this.box3.SetFocus();
				}
			}
			// When the item box is focused, new marks of the visible items are cleared and the
			// selection event updates description, preview and details.
			if(this.box3.Focused)
			{
				this.UnmarkViewItem();
				this.SelectionChanged(this.current3, this.box3);
			}
		}
		
		/// <summary>
		/// Replaces %n in the item box title with the selected tree's button text, or removes it
		/// when no tree is selected. It returns an empty string when titles are off.
		/// </summary>
		private string GetTitleItem()
		{
			if(this.useTitleItem)
			{
				if(this.treeChoice != null && current2 >= 0 &&
				   current2 < this.treeChoice.Length && this.treeChoice[current2] != null)
				{
					return(this.titleItem[ORK.Game.Language].Replace("%n", 
					       this.treeChoice[this.current2].Content.text));
				}
				else
				{
					return(this.titleItem[ORK.Game.Language].Replace("%n", ""));
				}
			}
			return("");
		}
		
		/// <summary>
		/// Builds the details text, buttons, portrait and optional HUD wrapper for the selected
		/// item and shows them in the details box. It does nothing in None mode. The HUD mode
		/// creates a box that can't be controlled, so it only displays information.
		/// </summary>
		private void ShowDetails()
		{
			if(MenuDetailsBoxMode.None != this.detailsBoxMode)
			{
				this.CreateDetailsChoices();
				// The type and tree boxes can be configured to close whenever details are shown.
				if(GUIBox.IsActive(this.box) && this.detailsCloseTypeBox)
				{
					this.box.InitOut(GUIBoxClosingBehaviour.None);
				}
				if(GUIBox.IsActive(this.box2) && this.detailsCloseTreeBox)
				{
					this.box2.InitOut(GUIBoxClosingBehaviour.None);
				}
				if(this.box4 == null || this.box4.IsClosing || this.box4.IsClosed)
				{
					this.box4 = ORK.GUIBoxes.Create(this.guiBoxID4);
					this.box4.controlable = MenuDetailsBoxMode.HUD != this.detailsBoxMode;
					this.box4.inPause = this.screen.pauseGame;
					this.box4.InitIn();
				}
				string text = "";
				ResearchItem item = null;
				IPortrait portrait = null;
				// Without a valid item, the text stays empty and the box shows only the choices
				// and title.
				if(this.items != null && 
				   current3 >= 0 && current3 < this.items.Count && this.items[current3] != null)
				{
					item = this.items[current3];
					IContentSimple type = item.GetTypeContent();
					if(type != null)
					{
						// The type placeholders are replaced first. The item has no type content
						// when GetTypeContent returns null, and then they are removed.
						text = this.detailsText[ORK.Game.Language].Replace("%tn", type.GetName())
							.Replace("%tsn", type.GetShortName()).Replace("%td", type.GetDescription())
							.Replace("%ti", type.GetIconTextCode());
					}
					else
					{
						text = this.detailsText[ORK.Game.Language].Replace("%tn", "")
							.Replace("%tsn", "").Replace("%td", "")
							.Replace("%ti", "");
					}
					// Longer codes are replaced before their prefixes: %pm2, %pm1 and %pm come
					// before %p2, %p1 and %p, and %cm before %c. The bare % comes last, because it
					// would otherwise break every other code. Example: progress 12.75 gives
					// "12.75", "12.8" and "13".
					text = text.Replace("%n", item.GetName()).Replace("%sn", item.GetShortName())
						.Replace("%d", item.GetDescription()).Replace("%i", item.GetIconTextCode())
						.Replace("%pm2", item.DurationValue.ToString("0.00"))
						.Replace("%pm1", item.DurationValue.ToString("0.0"))
						.Replace("%pm", item.DurationValue.ToString("0"))
						.Replace("%p2", item.ProgressValue.ToString("0.00"))
						.Replace("%p1", item.ProgressValue.ToString("0.0"))
						.Replace("%p", item.ProgressValue.ToString("0"))
						.Replace("%cm", item.Setting.IsResearchTimeLimited 
						         ? ORK.TextDisplaySettings.numberFormatting.FormatInt(item.Setting.ResearchTimes)
						         : "")
						.Replace("%c", ORK.TextDisplaySettings.numberFormatting.FormatInt(item.ResearchCount))
						.Replace("%q", item.Setting.GetItemQuantityText()).Replace("%", item.Setting.GetCostString(this.screen.Combatant));
					if(this.showDetailsPortrait)
					{
						portrait = item.Setting.GetPortrait(this.detailsPortraitTypeID);
					}
				}
				if(this.box4.Content == null)
				{
					this.box4.Content = new DialogueContent(text, this.GetTitleDetails(), 
					     this.detailsChoice, this, this.current4, portrait);
				}
				else
				{
					(this.box4.Content as DialogueContent).Update(text, this.GetTitleDetails(), 
					     this.detailsChoice, this.current4, portrait, false);
				}
				// The extended display wrapper needs an item, so it is attached only when one is
				// selected.
				if(this.detailsExtendedDisplay && item != null)
				{
					ResearchItemHUDWrapper wrapper = new ResearchItemHUDWrapper(item, this.screen.Combatant, 
					                                                            this.detailsHUDElement, 
					                                                            this.enableDetailsTooltip);
					wrapper.placement = this.detailsHUDPlacement;
					(this.box4.Content as DialogueContent).Data = wrapper;
				}
				// In Sequence details display, focus is blocked while the details box is shown.
				// Closed releases the block, and the question dialogues lift it while they are
				// open.
				if(MenuBoxDisplay.Sequence == this.displayDetails && this.detailsBlockFocus)
				{
					ORK.GUI.FocusBlocked = true;
				}
			}
		}
		
		/// <summary>
		/// Replaces %n in the details title with the selected item's button text, or removes it
		/// when no item is selected. It returns an empty string when titles are off.
		/// </summary>
		private string GetTitleDetails()
		{
			if(this.useTitleDetails)
			{
				if(this.itemChoice != null && 
				   this.current3 >= 0 && this.current3 < this.itemChoice.Length && 
				   this.itemChoice[current3] != null)
				{
					return(this.titleDetails[ORK.Game.Language].Replace("%n", 
					       this.itemChoice[this.current3].Content.text));
				}
				else
				{
					return(this.titleDetails[ORK.Game.Language].Replace("%n", ""));
				}
			}
			return("");
		}

		/// <summary>
		/// Called when a GUI box was closed.
		/// </summary>
		public void Closed(GUIBox origin)
		{
			// Closing the details box lifts the focus block that ShowDetails set for Sequence
			// display.
			if(this.box4 == origin && MenuBoxDisplay.Sequence == this.displayDetails && this.detailsBlockFocus)
			{
				ORK.GUI.FocusBlocked = false;
			}
			// Exit closes come from Close, and they only clear the field. No other level is opened
			// while the menu is shutting down.
			if(GUIBoxClosingBehaviour.Exit == origin.closingBehaviour)
			{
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
				else if(this.box4 == origin)
				{
					this.box4 = null;
				}
			}
			else
			{
				if(this.box == origin)
				{
					this.box = null;
					// A type box in One display that closed with Default behaviour hands over to
					// the tree box. It opens focused and takes the current tree selection.
					if(GUIBoxClosingBehaviour.Default == origin.closingBehaviour)
					{
						if(this.displayTree == MenuBoxDisplay.One)
						{
							this.ShowTrees(true);
							this.box2.SetFocus();
							this.SelectionChanged(this.current2, this.box2);
						}
					}
				}
				else if(this.box2 == origin)
				{
					this.box2 = null;
					// A tree box that closed with Default behaviour moves on to the items when
					// items use One display. A Cancel close in One tree display goes back to the
					// type box.
					if(GUIBoxClosingBehaviour.Default == origin.closingBehaviour && 
					   this.displayItems == MenuBoxDisplay.One)
					{
						this.ShowItems(true);
					}
					else if(GUIBoxClosingBehaviour.Cancel == origin.closingBehaviour && 
					        this.typeDisplay == MenuTypeDisplay.GUIBox && this.displayTree == MenuBoxDisplay.One)
					{
						this.ShowTypes();
					}
				}
				else if(this.box3 == origin)
				{
					this.box3 = null;
					// An item box that closed with Default behaviour opens the details when
					// details use One display and the mode uses an input box. Cancel goes back to
					// the focused trees, and Root redraws the trees and gives focus to the type
					// box.
					if(MenuDetailsBoxMode.None != this.detailsBoxMode && 
					   MenuDetailsBoxMode.HUD != this.detailsBoxMode && 
					   GUIBoxClosingBehaviour.Default == origin.closingBehaviour && 
					   this.displayDetails == MenuBoxDisplay.One)
					{
						this.ShowDetails();
					}
					else if(GUIBoxClosingBehaviour.Cancel == origin.closingBehaviour && 
					        this.displayItems == MenuBoxDisplay.One)
					{
						this.ShowTrees(true);
						this.box2.SetFocus();
						this.SelectionChanged(this.current2, this.box2);
					}
					else if(GUIBoxClosingBehaviour.Root == origin.closingBehaviour && 
					        this.displayItems == MenuBoxDisplay.One)
					{
						this.ShowTrees(false);
						if(this.box != null)
						{
							this.box.SetFocus();
						}
					}
				}
				else if(this.box4 == origin)
				{
					// Only a Cancel close in One details display leads back, opening the item box
					// focused on the current item.
					this.box4 = null;
					if(GUIBoxClosingBehaviour.Cancel == origin.closingBehaviour 
					   && this.displayDetails == MenuBoxDisplay.One)
					{
						this.ShowItems(true);
						this.box3.SetFocus();
						this.SelectionChanged(this.current3, this.box3);
					}
				}
			}
		}
		
		public override void CombatantChoiceClosed(bool canceled)
		{
			// After another combatant was chosen, the lists are rebuilt on the next refresh.
			this.MarkRefresh();
		}

		/// <summary>
		/// Moves all three event subscriptions from the old combatant to the screen's current one,
		/// which must already be set, and marks a refresh so every level is rebuilt for it.
		/// </summary>
		public override void ChangeCombatant(Combatant old)
		{
			old.Changed -= this.ResearchChanged;
			old.Research.Changed -= this.ResearchChanged;
			old.Research.StateChanged -= this.ProgressChanged;
			this.screen.Combatant.Changed += this.ResearchChanged;
			this.screen.Combatant.Research.Changed += this.ResearchChanged;
			this.screen.Combatant.Research.StateChanged += this.ProgressChanged;
			this.MarkRefresh();
		}
		
		/// <summary>
		/// Puts a preview of the selected item into the tooltip system, or clears the preview when
		/// no valid item is selected.
		/// </summary>
		public void ShowSelectedPreview()
		{
			if(this.items != null && current3 >= 0 && current3 < this.items.Count)
			{
				if(this.items[current3] != null)
				{
					ORK.GUI.Tooltip.Preview = new PreviewSelection(this.screen.Combatant, null, this.items[current3], 
						this.enableItemTooltip, this.box3);
				}
				else
				{
					ORK.GUI.Tooltip.Preview = null;
				}
			}
			else
			{
				ORK.GUI.Tooltip.Preview = null;
			}
		}
		
		/// <summary>
		/// Called when a choice was made.
		/// </summary>
		public void ChoiceSelected(int index, GUIBox origin)
		{
			// Accepting in the type box first sends a SelectionChanged if the index moved. This
			// way trees and the remembered selection follow before the action runs.
			if(this.box == origin && typeChoice != null && index >= 0 && index < this.typeChoice.Length)
			{
				if(current != index)
				{
					this.SelectionChanged(index, origin);
				}
				this.current = index;
				// The back entry cancels the type box, which either goes up one parent level or
				// closes the screen.
				if(this.typeAction[current] == -1)
				{
					this.Cancel(this.box);
				}
				else
				{
					// With merged sub-types, or for the 'All' entry, no descent into sub-types
					// happens, so type is left null.
					ResearchType type = (this.mergeSubTypes || this.typeAction[current] == -2) ? null : 
						ORK.ResearchTypes.Get(this.typeAction[current]);
					// A type that has sub-types and isn't already the current parent becomes the
					// new parent. Its last selection is restored and the type box shows its
					// children. Choosing the current parent itself, listed because it has research
					// of its own, goes on to its trees.
					if(type != null && type.ID != currentParentType && type.HasSubTypes())
					{
						this.currentParentType = type.ID;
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
						// Moving on to the trees depends on the tree display. Same turns the type
						// box into the tree box, One closes the type box and lets Closed open the
						// trees, Multi only moves focus, and Sequence opens the tree box focused.
						if(this.displayTree == MenuBoxDisplay.Same)
						{
							this.box2 = this.box;
							this.box = null;
							this.ShowTrees(true);
							this.box2.SetFocus();
							this.SelectionChanged(this.current2, this.box2);
						}
						else if(MenuBoxDisplay.One == this.displayTree)
						{
							// Closed continues from here and shows the trees when this close
							// reports Default behaviour.
							this.box.InitOut();
						}
						else if(MenuBoxDisplay.Multi == this.displayTree)
						{
							this.box2.SetFocus();
							this.SelectionChanged(this.current2, this.box2);
						}
						else if(MenuBoxDisplay.Sequence == this.displayTree)
						{
							this.ShowTrees(true);
							this.box2.SetFocus();
							this.SelectionChanged(this.current2, this.box2);
						}
					}
				}
			}
			else if(this.box2 == origin && treeChoice != null && index >= 0 && index < this.treeChoice.Length)
			{
				this.current2 = index;
				// A null tree is the back button, so going back is handled like a cancel.
				if(this.trees[current2] == null)
				{
					this.Cancel(this.box2);
				}
				else
				{
					// Moving on to the items follows the item display. Same reuses the tree box,
					// One closes it and leaves the rest to Closed, Multi only moves focus, and
					// Sequence opens the item box focused.
					if(MenuBoxDisplay.Same == this.displayItems)
					{
						this.box3 = this.box2;
						this.box2 = null;
						this.ShowItems(true);
					}
					else if(MenuBoxDisplay.One == this.displayItems)
					{
						this.box2.InitOut();
						// Close Type Box also applies when One items replace the trees.
						if(this.itemCloseTypeBox && GUIBox.IsActive(this.box))
						{
							this.box.InitOut(GUIBoxClosingBehaviour.None);
						}
					}
					else if(MenuBoxDisplay.Multi == this.displayItems)
					{
						this.box3.SetFocus();
					}
					else if(MenuBoxDisplay.Sequence == this.displayItems)
					{
						this.ShowItems(true);
					}
				}
			}
			else if(this.box3 == origin && itemChoice != null && index >= 0 && index < this.itemChoice.Length)
			{
				this.current3 = index;
				// A null item is the back button, so going back is handled like a cancel.
				if(this.items[current3] == null)
				{
					this.Cancel(this.box3);
				}
				else if(MenuDetailsBoxMode.Use == this.detailsBoxMode || 
					MenuDetailsBoxMode.Info == this.detailsBoxMode)
				{
					if(this.displayDetails == MenuBoxDisplay.Same)
					{
						this.box4 = this.box3;
						this.box3 = null;
						this.ShowDetails();
					}
					else if(MenuBoxDisplay.One == this.displayDetails)
					{
						this.box3.InitOut();
						// In One details display, the type and tree boxes close along with the
						// item box when they are configured to.
						if(this.detailsCloseTypeBox && GUIBox.IsActive(this.box))
						{
							this.box.InitOut(GUIBoxClosingBehaviour.None);
						}
						if(this.detailsCloseTreeBox && GUIBox.IsActive(this.box2))
						{
							this.box2.InitOut(GUIBoxClosingBehaviour.None);
						}
					}
					else if(MenuBoxDisplay.Multi == this.displayDetails)
					{
						this.box4.SetFocus();
					}
					else if(MenuBoxDisplay.Sequence == this.displayDetails)
					{
						this.ShowDetails();
					}
				}
				else if(this.items[this.current3].CanResearch())
				{
					this.StartResearch();
				}
				else if(this.items[this.current3].CanCancel())
				{
					this.CancelResearch();
				}
			}
			else if(this.box4 == origin)
			{
				this.current4 = index;
				// The index maps through detailsAction, which lines up with detailsChoice: -1 goes
				// back, 0 starts research and 1 cancels it.
				if(this.detailsAction != null && current4 >= 0 && current4 < this.detailsAction.Count)
				{
					if(MenuDetailsBoxMode.Use == this.detailsBoxMode)
					{
						if(this.detailsAction[current4] == -1)
						{
							this.Cancel(this.box4);
						}
						else if(this.detailsAction[current4] == 0)
						{
							this.StartResearch();
						}
						else if(this.detailsAction[current4] == 1)
						{
							this.CancelResearch();
						}
					}
					else if(MenuDetailsBoxMode.Info == this.detailsBoxMode)
					{
						if(this.detailsAction[current4] == -1)
						{
							this.Cancel(this.box4);
						}
					}
				}
			}
		}

		/// <summary>
		/// Called when the selection changed in a box.
		/// </summary>
		public void SelectionChanged(int index, GUIBox origin)
		{
			// A new type selection is stored per current parent in lastTypeSelection, so going up
			// or down a parent level restores it. Then the trees follow: they always redraw for
			// Multi, and for Sequence only while the tree box is open.
			if(this.box == origin)
			{
				this.current = index;
				this.ShowDescription(origin);
				if(this.lastTypeSelection.ContainsKey(this.currentParentType))
				{
					this.lastTypeSelection[this.currentParentType] = this.current;
				}
				else
				{
					this.lastTypeSelection.Add(this.currentParentType, this.current);
				}
				if(MenuBoxDisplay.Multi == this.displayTree)
				{
					this.ShowTrees(false);
				}
				else if(MenuBoxDisplay.Sequence == this.displayTree)
				{
					if(GUIBox.IsActive(this.box2))
					{
						this.ShowTrees(false);
					}
				}
			}
			else if(this.box2 == origin)
			{
				// A new tree selection clears the selected tree's mark if the box is focused. The
				// items then follow: they always redraw for Multi, and for Sequence only while the
				// item box is open.
				this.current2 = index;
				this.ShowDescription(origin);
				if(this.box2.Focused)
				{
					this.UnmarkSelectionTree();
				}
				if(MenuBoxDisplay.Multi == this.displayItems)
				{
					this.ShowItems(false);
				}
				else if(MenuBoxDisplay.Sequence == this.displayItems)
				{
					if(GUIBox.IsActive(this.box3))
					{
						this.ShowItems(false);
					}
				}
			}
			else if(this.box3 == origin)
			{
				// A new item selection updates description, preview and marks. The details then
				// follow whenever a details box mode is used: they always redraw for Multi, and
				// for Sequence only while the details box is open.
				this.current3 = index;
				this.ShowDescription(origin);
				this.ShowSelectedPreview();
				if(this.box3.Focused)
				{
					this.UnmarkSelectionItem();
				}
				if(MenuDetailsBoxMode.None != this.detailsBoxMode)
				{
					if(MenuBoxDisplay.Multi == this.displayDetails)
					{
						this.ShowDetails();
					}
					else if(MenuBoxDisplay.Sequence == this.displayDetails)
					{
						if(GUIBox.IsActive(this.box4))
						{
							this.ShowDetails();
						}
					}
				}
			}
			else if(this.box4 == origin)
			{
				// Only the index is stored. The details buttons need no other update.
				this.current4 = index;
			}
		}
		
		/// <summary>
		/// In Tabs display a tab is a type, so the tab index becomes current and the trees are
		/// rebuilt for it.
		/// </summary>
		public void TabChanged(int index, GUIBox box)
		{
			if(this.box2 == box)
			{
				this.current = index;
				this.ShowTrees(false);
			}
		}
		
		/// <summary>
		/// Called at cancel.
		/// </summary>
		public void Canceled(GUIBox origin)
		{
			// The cancel sound is played here, so the internal Cancel used by the back buttons
			// runs without it.
			origin.Audio.PlayCancel();
			this.Cancel(origin);
		}
		
		private void Cancel(GUIBox origin)
		{
			// Research data is checked for changes before any level is left.
			this.screen.Combatant.Research.CheckDataChanged();
			if(this.box == origin)
			{
				// At the starting level (the start parent type or the root), cancel closes the
				// screen. Below it, the parent moves up one level and the selection stored for
				// that level is restored.
				if(this.currentParentType == 
				   	(this.setStartParentType ? this.startParentTypeID : -1))
				{
					screen.Close();
				}
				else
				{
					this.currentParentType = ORK.ResearchTypes.Get(this.currentParentType).ParentType;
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
			else if(this.box2 == origin)
			{
				// Without a type box, cancelling the trees closes the screen, because there is no
				// level above.
				if(this.typeDisplay == MenuTypeDisplay.GUIBox)
				{
					// Going back to the types follows the tree display. Same turns the tree box
					// back into the type box, One closes with Cancel so Closed reopens the types,
					// Multi only moves focus, and Sequence closes the trees and focuses the types.
					if(this.displayTree == MenuBoxDisplay.Same)
					{
						this.box = this.box2;
						this.box2 = null;
						this.ShowTypes();
						if(GUIBox.IsActive(this.box3))
						{
							this.box3.InitOut(GUIBoxClosingBehaviour.None);
						}
					}
					else if(MenuBoxDisplay.One == this.displayTree)
					{
						this.box2.InitOut(GUIBoxClosingBehaviour.Cancel);
						if(GUIBox.IsActive(this.box3))
						{
							this.box3.InitOut(GUIBoxClosingBehaviour.None);
						}
					}
					else if(MenuBoxDisplay.Multi == this.displayTree)
					{
						this.box.SetFocus();
					}
					else if(MenuBoxDisplay.Sequence == this.displayTree)
					{
						this.box2.InitOut(GUIBoxClosingBehaviour.None);
						this.box.SetFocus();
					}
				}
				else
				{
					this.screen.Close();
				}
			}
			else if(this.box3 == origin)
			{
				// Going back from the items follows the item display. Same turns the item box back
				// into the tree box, One closes with Cancel so Closed reopens the trees, Multi
				// only moves focus, and Sequence closes the items and focuses the trees.
				if(this.displayItems == MenuBoxDisplay.Same)
				{
					this.box2 = this.box3;
					this.box3 = null;
					this.ShowTrees(true);
				}
				else if(MenuBoxDisplay.One == this.displayItems)
				{
					this.box3.InitOut(GUIBoxClosingBehaviour.Cancel);
					if(GUIBox.IsActive(this.box4))
					{
						this.box4.InitOut(GUIBoxClosingBehaviour.None);
					}
				}
				else if(MenuBoxDisplay.Multi == this.displayItems)
				{
					this.box2.SetFocus();
				}
				else if(MenuBoxDisplay.Sequence == this.displayItems)
				{
					this.box3.InitOut(GUIBoxClosingBehaviour.None);
					this.box2.SetFocus();
				}
			}
			else if(this.box4 == origin)
			{
				// Going back from the details follows the details display. Same turns the details
				// box back into the item box, One closes with Cancel so Closed reopens the items,
				// Multi only moves focus, and Sequence closes the details and focuses the items.
				if(this.displayDetails == MenuBoxDisplay.Same)
				{
					this.box3 = this.box4;
					this.box4 = null;
					this.ShowItems(true);
				}
				else if(MenuBoxDisplay.One == this.displayDetails)
				{
					this.box4.InitOut(GUIBoxClosingBehaviour.Cancel);
				}
				else if(MenuBoxDisplay.Multi == this.displayDetails)
				{
					this.box3.SetFocus();
				}
				else if(MenuBoxDisplay.Sequence == this.displayDetails)
				{
					this.box4.InitOut(GUIBoxClosingBehaviour.None);
					this.box3.SetFocus();
				}
			}
		}
		
		/// <summary>
		/// Starts research on the selected item. If configured, it first shows the start question,
		/// and StartQuestionClosed acts on the answer. Without the question, the same callback runs
		/// at once as if accepted.
		/// </summary>
		private void StartResearch()
		{
			if(this.showStartQuestion && this.items != null && 
			   current3 >= 0 && this.current3 < this.items.Count && this.items[current3] != null)
			{
				// The Sequence focus block is lifted so the question dialogue can take focus.
				// StartQuestionClosed sets it again.
				if(this.box4 != null && 
				   (MenuBoxDisplay.Sequence == this.displayDetails && this.detailsBlockFocus))
				{
					ORK.GUI.FocusBlocked = false;
				}
				this.startQuestion.Show(this.items[this.current3], 
				                        new QuestionClosed(this.StartQuestionClosed), this.screen.Combatant);
				this.ShowSelectedPreview();
			}
			else
			{
				this.StartQuestionClosed(true);
			}
		}
		
		/// <summary>
		/// Cancels research on the selected item. If configured, it first shows the cancel
		/// question, and CancelQuestionClosed acts on the answer. Without the question, the same
		/// callback runs at once as if accepted.
		/// </summary>
		private void CancelResearch()
		{
			if(this.showCancelQuestion && this.items != null && 
			   current3 >= 0 && this.current3 < this.items.Count && this.items[current3] != null) 
			{
				// The Sequence focus block is lifted so the question dialogue can take focus.
				// CancelQuestionClosed sets it again.
				if(this.box4 != null && 
				   (MenuBoxDisplay.Sequence == this.displayDetails && this.detailsBlockFocus))
				{
					ORK.GUI.FocusBlocked = false;
				}
				this.cancelQuestion.Show(this.items[current3], 
				                         new QuestionClosed(this.CancelQuestionClosed), this.screen.Combatant);
				this.ShowSelectedPreview();
			}
			else
			{
				this.CancelQuestionClosed(true);
			}
		}
		
		/// <summary>
		/// Returns focus to the details box, or to the item box in HUD mode or when there is no
		/// details box, and restores the Sequence focus block. Then, if accepted, it starts
		/// research on the selected item through ORK.Access.Combatant.
		/// </summary>
		private void StartQuestionClosed(bool accepted)
		{
			if(MenuDetailsBoxMode.HUD != this.detailsBoxMode && this.box4 != null)
			{
				this.box4.SetFocus();
				if(MenuBoxDisplay.Sequence == this.displayDetails && this.detailsBlockFocus)
				{
					ORK.GUI.FocusBlocked = true;
				}
			}
			else if(this.box3 != null)
			{
				this.box3.SetFocus();
			}
			if(accepted)
			{
				if(this.items != null && this.current3 >= 0 && 
				   this.current3 < this.items.Count && this.items[current3] != null)
				{
					ORK.Access.Combatant.StartResearch(this.items[current3]);
					// The menu closes after starting only when Close After Start is set, and only
					// after research was actually started.
					if(this.closeAfterStart)
					{
						this.CloseAfterUse();
					}
				}
			}
		}

		/// <summary>
		/// Returns focus the same way as StartQuestionClosed. Then, if accepted, it cancels
		/// research on the selected item through ORK.Access.Combatant.
		/// </summary>
		private void CancelQuestionClosed(bool accepted)
		{
			if(MenuDetailsBoxMode.HUD != this.detailsBoxMode && this.box4 != null)
			{
				this.box4.SetFocus();
				if(MenuBoxDisplay.Sequence == this.displayDetails && this.detailsBlockFocus)
				{
					ORK.GUI.FocusBlocked = true;
				}
			}
			else if(this.box3 != null)
			{
				this.box3.SetFocus();
			}
			if(accepted)
			{
				if(this.items != null && this.current3 >= 0 && 
				   this.current3 < this.items.Count && this.items[current3] != null)
				{
					ORK.Access.Combatant.CancelResearch(this.items[current3]);
					// The menu closes after stopping only when Close After Stop is set, and only
					// after research was actually cancelled.
					if(this.closeAfterStop)
					{
						this.CloseAfterUse();
					}
				}
			}
		}

		/// <summary>
		/// When the tree mark setting clears marks on view, every shown tree that is marked new is
		/// unmarked.
		/// </summary>
		private void UnmarkViewTree()
		{
			if(MarkNewContent.ResearchTree.IsUnmarkView)
			{
				for(int i = 0; i < this.trees.Count; i++)
				{
					if(this.trees[i] != null && this.trees[i].IsNewContent)
					{
						MarkNewContent.ResearchTree.UnmarkView(this.trees[i], -1);
					}
				}
			}
		}
		
		/// <summary>
		/// Unmarks the selected tree. If that changed anything, research data is flagged as changed
		/// so type and tree new markers can update.
		/// </summary>
		private void UnmarkSelectionTree()
		{
			if(this.trees != null && this.current2 >= 0 && this.current2 < this.trees.Count && 
			   this.trees[current2] != null)
			{
				if(MarkNewContent.ResearchTree.UnmarkSelection(this.trees[this.current2], -1))
				{
					this.screen.Combatant.Research.MarkDataChanged(true, false);
				}
			}
		}
		
		/// <summary>
		/// Items use the same ResearchTree mark setting and unmark call as trees. Every shown item
		/// that is marked new is unmarked when marks clear on view.
		/// </summary>
		private void UnmarkViewItem()
		{
			if(MarkNewContent.ResearchTree.IsUnmarkView)
			{
				for(int i = 0; i < this.items.Count; i++)
				{
					if(this.items[i] != null && this.items[i].IsNewContent)
					{
						MarkNewContent.ResearchTree.UnmarkView(this.items[i], -1);
					}
				}
			}
		}
		
		/// <summary>
		/// Unmarks the selected item. If that changed anything, research data is flagged as changed
		/// so the new markers higher up can update.
		/// </summary>
		private void UnmarkSelectionItem()
		{
			if(this.items != null && this.current3 >= 0 && this.current3 < this.items.Count && 
				this.items[current3] != null)
			{
				if(MarkNewContent.ResearchTree.UnmarkSelection(this.items[this.current3], -1))
				{
					this.screen.Combatant.Research.MarkDataChanged(true, false);
				}
			}
		}
	}
}
