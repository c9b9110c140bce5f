namespace MivoDor.Menu.Parts
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;
	using UnityEngine.UI;
	using MivoDor;
	using MivoDor.UI;

	/// <summary>
	/// Menu part for combatant ability trees.
	/// </summary>
	[ORKEditorHelp("Ability Tree", "Displays ability trees of a combatant.\n" +
		"The abilities that can be learned can be separated by ability tree.", "")]
	public class AbilityTreeMenuPart : BaseMenuPart, IChoice, IChoiceSimple,
		ITabChoice
	{
		/// <summary>
		/// Close this menu screen after learning an ability.
		/// </summary>
		[ORKEditorHelp("Close After Use", "Close this menu screen after " +
			"learning an ability.", "")]
		public bool closeAfter = false;
		/// <summary>
		/// Don't return to previously opened menu screens when closing 
		/// the screen after learning an ability.
		/// </summary>
		[ORKEditorHelp("Don't Return", "Don't return to previously opened menu screens " +
			"when closing the screen after learning an ability.", "")]
		[ORKEditorLayout("closeAfter", true)]
		public bool closeAfterNoReturn = false;
		/// <summary>
		/// Close all currently opened menu screens.
		/// </summary>
		[ORKEditorHelp("Close All", "Close all currently opened menu screens.", "")]
		[ORKEditorLayout("closeAfterNoReturn", true, endCheckGroup = true, endGroups = 2)]
		public bool closeAfterAll = false;
		/// <summary>
		/// If enabled, all ability trees of the combatant will be displayed.
		/// </summary>
		[ORKEditorHelp("All Ability Trees", "All ability trees of the combatant will be " +
			"displayed.\nIf disabled, you have to select the ability trees that will be " +
			"displayed (if available to the combatant).", "")]
		[ORKEditorInfo("Available Ability Trees", "Define what ability trees will be " +
			"displayed in this menu screen.", "")]
		public bool allTypes = true;
		/// <summary>
		/// If enabled, a tooltip preview HUD window appears when the mouse position is over a menu item.
		/// </summary>
		[ORKEditorHelp("Enable Tooltip", "A tooltip HUD can be displayed when the mouse " +
			"position is over an ability tree menu item.", "")]
		public bool enableTypeTooltip = false;
		/// <summary>
		/// Defines how the ability trees will be sorted when displayed in the menu.
		/// </summary>
		public TypeSorter typeSorter = new TypeSorter();
		/// <summary>
		/// Use a parent tree to start in.
		/// Only the sub ability trees of the parent tree will be displayed at the start.
		/// </summary>
		[ORKEditorHelp("Set Start Parent Tree", "Set an ability tree to be used as start partent tree." +
			"\nOnly sub trees of the selected parent tree will be displayed.", "")]
		[ORKEditorInfo(separator = true)]
		public bool setStartParentType = false;
		/// <summary>
		/// The start parent tree.
		/// The parent tree that is used to define the starting ability trees.
		/// </summary>
		[ORKEditorHelp("Start Parent Tree", "Select the ability tree that will be used as " +
			"start parent tree.\nOnly sub trees of the selected parent tree will be displayed.", "")]
		[ORKEditorLayout("setStartParentType", true, endCheckGroup = true)]
		public int startParentTypeID = 0;
		/// <summary>
		/// Adds an 'All' tree choice in the ability tree list.
		/// If selected, all available ability trees will be displayed if this tree is selected.
		/// </summary>
		[ORKEditorHelp("Add 'All' Tree", "Add an 'All' tree choice for all displayed ability " +
			"trees, showing all available ability trees.", "")]
		[ORKEditorInfo(separator = true)]
		[ORKEditorLayout("allTypes", true, setDefault = true, defaultValue = false)]
		public bool addAllTypeChoice = false;
		/// <summary>
		/// If enabled and the 'All' tree button is added, the 'All' tree button will be the first button.
		/// </summary>
		[ORKEditorHelp("'All' Tree First", "The 'All' tree choice will be the first choice " +
			"in the list.", "")]
		[ORKEditorLayout("addAllTypeChoice", true)]
		public bool allTypeChoiceFirst = true;
		/// <summary>
		/// The name, description and icon of the 'All' tree button.
		/// </summary>
		[ORKEditorInfo("'All' Tree Button", "Define the name, description and icon of the " +
			"'All' tree button.", "", endFoldout = true)]
		[ORKEditorLayout(endCheckGroup = true, autoInit = true)]
		public ContentButton allTypeButton;
		/// <summary>
		/// The ability trees that will be displayed.
		/// </summary>
		[ORKEditorHelp("Ability Tree", "Select the ability tree that will be displayed.", "")]
		[ORKEditorArray(false, "Add Ability Tree", "Adds an ability tree that will be displayed.", "",
			"Remove", "Removes this ability tree.", "", noRemoveCount = 1, isHorizontal = true)]
		[ORKEditorLayout(elseCheckGroup = true, endCheckGroup = true, autoInit = true, autoSize = 1)]
		public int[] availableTypeID;
		/// <summary>
		/// Defines if the ability trees are changed by input keys.
		/// </summary>
		[ORKEditorHelp("Use Change Keys", "The ability tree can be changed by input keys.", "")]
		[ORKEditorInfo("Tree Change Keys", "The ability tree can be changed by input keys.", "")]
		[ORKEditorLayout("typeDisplay", MenuTypeDisplay.Merged, elseCheckGroup = true, setDefault = true, defaultValue = false)]
		public bool useTypeKeys = false;
		/// <summary>
		/// The key used to change to the next ability tree.
		/// </summary>
		[ORKEditorHelp("Next Type", "Select the key used to select the next ability tree.", "")]
		[ORKEditorInfo(ORKDataType.InputKey)]
		[ORKEditorLayout("useTypeKeys", true)]
		public int nextTypeKey = 0;
		/// <summary>
		/// The key used to change to the previous ability tree.
		/// </summary>
		[ORKEditorHelp("Previous Type", "Select the key used to select the previous ability tree.", "")]
		[ORKEditorInfo(ORKDataType.InputKey)]
		public int prevTypeKey = 0;
		/// <summary>
		/// The audio clip of the GUI box of the menu part played
		/// when using the change keys.
		/// </summary>
		[ORKEditorHelp("Play Audio", "Select which audio clip of the GUI box will be played" +
			" when changing the type.", "")]
		[ORKEditorInfo(endFoldout = true, endFolds = 2)]
		[ORKEditorLayout(endCheckGroup = true, endGroups = 2)]
		public GUIBoxAudioType typeKeysAudioType = GUIBoxAudioType.Cursor;
		/// <summary>
		/// Defines how the ability trees are displayed in the menu.
		/// </summary>
		[ORKEditorHelp("Tree Display", "Select how the ability trees will be displayed:\n" +
			"- None: The trees wont be displayed, they can be changed using the tree change keys.\n" +
			"- GUI Box: The trees are displayed in their own GUI box.\n" +
			"- Merged: The trees are merged together, i.e. no type separation.\n" +
			"- Tabs: The trees are displayed as tabs in the ability box.", "")]
		[ORKEditorInfo("Tree Box Settings", "Define the content and layout of the " +
			"ability tree box.", "")]
		public MenuTypeDisplay typeDisplay = MenuTypeDisplay.GUIBox;
		/// <summary>
		/// Defines if ability trees without learned abilities will be displayed.
		/// If disabled, only ability trees with abilities the combatant has learnded will be displayed.
		/// </summary>
		[ORKEditorHelp("Show Unknown Trees", "Ability trees the combatant hasn't learned will be " +
			"displayed (with inactive buttons).\n" +
			"If disabled, only the ability trees learned by the combatant will be displayed.", "")]
		public bool showEmptyTypes = false;
		/// <summary>
		/// Defines if empty ability trees buttons are displayed as active or not active.
		/// </summary>
		[ORKEditorHelp("Active Buttons", "Empty type buttons will be displayed using active buttons " +
			"(i.e. can be used).", "")]
		[ORKEditorInfo(indent = true)]
		[ORKEditorLayout("showEmptyTypes", true, endCheckGroup = true)]
		public bool activeEmptyTypes = false;
		/// <summary>
		/// Defines how the GUI box are displayed.
		/// </summary>
		[ORKEditorHelp("Display Tree>Abilities", "Select the box display mode:\n" +
			"- Same: Trees and abilities use the same GUI box.\n" +
			"- One: Only one box will be displayed at a time. " +
			"Trees and abilities use different GUI boxes.\n" +
			"- Multi: Multiple boxes are displayed at the same time. " +
			"Trees and abilities use different GUI boxes.\n" +
			"- Sequence: Same as 'Multi', but the abilities will only " +
			"be displayed when an ability tree was selected.", "")]
		[ORKEditorInfo(isEnumToolbar = true, toolbarWidth = 75)]
		[ORKEditorLayout("typeDisplay", MenuTypeDisplay.GUIBox, setDefault = true,
			defaultValue = MenuBoxDisplay.Multi)]
		public MenuBoxDisplay display = MenuBoxDisplay.Multi;
		/// <summary>
		/// Defines the ID of the GUI box displaying the ability trees.
		/// </summary>
		[ORKEditorHelp("Ability Tree Box", "Select the GUI box used to display the ability trees.", "")]
		[ORKEditorInfo(ORKDataType.GUIBox)]
		[ORKEditorLayout("display", MenuBoxDisplay.Same, elseCheckGroup = true, endCheckGroup = true)]
		public int guiBoxID = 0;
		/// <summary>
		/// The back button shown on the left side of the ability tree GUI box.
		/// </summary>
		[ORKEditorInfo(separator = true)]
		public AddBackButton typeBackButton = new AddBackButton();
		/// <summary>
		/// If enabled, the title GUI box of the ability tree GUI box is displayed.
		/// </summary>
		[ORKEditorHelp("Show Title", "Display a title in the name box of the used ability tree GUI box.", "")]
		[ORKEditorInfo(separator = true, labelText = "Title Settings")]
		[ORKEditorLayout(setDefault = true, defaultValue = false)]
		public bool useTypeTitle = false;
		/// <summary>
		/// The title of the ability tree box.
		/// </summary>
		[ORKEditorHelp("Title", "The title of the box.", "")]
		[ORKEditorInfo(expandWidth = true)]
		[ORKEditorArray(ORKDataType.Language)]
		[ORKEditorLayout("useTypeTitle", true, endCheckGroup = true, endGroups = 2,
			autoInit = true, autoLangSize = true)]
		public string[] typeTitle;
		/// <summary>
		/// Mark ability trees with new content (i.e. abilities that can be learned or level up).
		/// </summary>
		[ORKEditorHelp("Mark New Trees", "Use a different content layout for ability trees that " +
			"have new content.", "")]
		[ORKEditorInfo(separator = true)]
		public bool useNewTypeContentLayout = false;
		/// <summary>
		/// The ability tree button content layout.
		/// </summary>
		[ORKEditorInfo("Ability Tree Content Layout", "Define the layout for ability tree buttons.", "", endFoldout = true)]
		public ContentLayout typeContentLayout = new ContentLayout(ContentLayoutType.Both,
			ContentLayoutInfoType.None);
		/// <summary>
		/// If mark new trees is used, this layout is used for ability tress with new content.
		/// </summary>
		[ORKEditorInfo("New Tree Content Layout", "Define the layout for ability tree buttons " +
			"with new content.", "", endFoldout = true)]
		[ORKEditorLayout("useNewTypeContentLayout", true, endCheckGroup = true, endGroups = 2)]
		public ContentLayout newTypeContentLayout = new ContentLayout(ContentLayoutType.Both,
			ContentLayoutInfoType.None);
		/// <summary>
		/// The header texts displayed above the ability tree choices.
		/// </summary>
		[ORKEditorInfo("Type Header Texts", "The header texts displayed above the choices.", "",
			endFoldout = true, endFolds = 2)]
		[ORKEditorLayout("typeDisplay", MenuTypeDisplay.GUIBox, endCheckGroup = true)]
		public UI.HeaderTexts typeHeaderTexts = new UI.HeaderTexts();
		/// <summary>
		/// Defines the ID of the GUI box displaying the abilities.
		/// </summary>
		[ORKEditorHelp("Ability Box", "Select the GUI box used to display the abilities.\n" +
			"If 'Same' box display is selected, this box will also display the ability types.", "")]
		public int guiBoxID2 = 0;
		/// <summary>
		/// This property defines if the first box being focused when opening the menu screen
		/// should be the ability box (if not displayed, ignored).
		/// </summary>
		[ORKEditorHelp("Start Focused", "The ability box will be focused when opening the " +
			"menu screen (if displayed).\nIf disabled, the type box will be focused (if displayed).", "")]
		public bool startFocused = false;
		/// <summary>
		/// Defines if the portrait of the learned ability should be displayed.
		/// Only displayed when focused or selected, however.
		/// </summary>
		[ORKEditorHelp("Show Portraits", "Display the portrait of a selected ability " +
			"(if available).", "")]
		public bool showAbilityPortraits = false;
		/// <summary>
		/// The portrait type of the ability (if available).
		/// </summary>
		[ORKEditorHelp("Portrait Type", "Select the portrait type that will be " +
			"displayed for abilities.", "")]
		[ORKEditorInfo(ORKDataType.PortraitType)]
		[ORKEditorLayout("showAbilityPortraits", true, endCheckGroup = true)]
		public int abilityPortraitTypeID = 0;
		/// <summary>
		/// Defines how the ability choices will be sorted when displayed in the menu.
		/// </summary>
		[ORKEditorInfo(separator = true)]
		public ContentSorter contentSorter = new ContentSorter();
		/// <summary>
		/// If enabled, the menu part will only display one item per ability.
		/// This works different for each filter type:
		///  - Learned ability will show the highest available level this combatant has learned.
		///  - Earned ability abilities (i.e. ability has 'Can Level Up' selected) will only 
		///    be displayed, if no learnable ability (or hide learnable is selected) is available.
		///  - Learnable abilities will show the highest available level this combatant can learn.
		///  - Not learnable abilities will show the lowest available level 
		///    this combatant hasn't learned yet.
		/// Which type of ability is displayed depends on the filter selection for this menu screen.
		/// </summary>
		[ORKEditorHelp("One Per Ability", "Only one menu item will be displayed per ability.\n" +
			"For learned abilities, the highest available level will be displayed.\n" +
			"Level up abilities will be displayed if no learnable is available (or shown).\n" +
			"For learnable abilities, the highest possible level will be displayed.\n" +
			"For not learnable, the lowest level will be displayed.", "")]
		[ORKEditorInfo(separator = true)]
		public bool onePerAbility = false;
		/// <summary>
		/// If enabled, the already learned abilities that can't be leveled up will be displayed.
		/// </summary>
		[ORKEditorHelp("Show Learned", "Show already learned abilities that can't be leveled up.", "")]
		public bool addLearned = true;
		/// <summary>
		/// If enabled, the already learned abilities that can be leveled up will be displayed.
		/// </summary>
		[ORKEditorHelp("Show Level Up", "Show already learned abilities that can be leveled up.", "")]
		public bool addLevelUp = true;
		/// <summary>
		/// If enabled, the abilities that can be learned will be displayed.
		/// This setting is default and should usually be enabled.
		/// </summary>
		[ORKEditorHelp("Show Learnable", "Show abilities that currently can be learned.", "")]
		public bool addLearnable = true;
		/// <summary>
		/// If enabled, the abilities that can't be learned will be displayed.
		/// </summary>
		[ORKEditorHelp("Show Not Learnable", "Show abilities that currently can't be learned.", "")]
		public bool addNotLearnable = true;
		/// <summary>
		/// The back button shown on the left side of the ability GUI box.
		/// </summary>
		[ORKEditorInfo(separator = true)]
		public AddBackButton backButton = new AddBackButton();
		/// <summary>
		/// Defines if the description of non-learnable items should be displayed.
		/// </summary>
		[ORKEditorHelp("Hide Not Learnable Desc.", "Don't display the description of not learnable " +
			"abilities in 'Description' menu parts.", "")]
		[ORKEditorInfo(separator = true)]
		public bool notLearnableHideDescription = false;
		/// <summary>
		/// If enabled, the title GUI box is displayed.
		/// The title can use ability specific data.
		/// %n = ability name (learnable or learned)
		/// </summary>
		[ORKEditorHelp("Show Title", "Display a title in the name box of the used ability GUI box.", "")]
		[ORKEditorInfo(separator = true, labelText = "Title Settings")]
		public bool useTitle = false;
		/// <summary>
		/// The title of the ability box.
		/// </summary>
		[ORKEditorHelp("Title", "The title of the ability box.", "")]
		[ORKEditorInfo(expandWidth = true, label = new string[] {
			"%n = ability tree name (only if 'Merged' isn't selected)" })]
		[ORKEditorArray(ORKDataType.Language)]
		[ORKEditorLayout("useTitle", true, endCheckGroup = true, autoInit = true, autoLangSize = true)]
		public string[] title;
		/// <summary>
		/// If enabled, the tooltip is displayed if the mouse position is over a menu item.
		/// </summary>
		[ORKEditorHelp("Enable Tooltip", "A tooltip HUD can be displayed when the mouse " +
			"position is over a menu item.", "")]
		[ORKEditorInfo(separator = true)]
		public bool enableTooltip = false;
		/// <summary>
		/// The button content layout.
		/// </summary>
		[ORKEditorInfo("Ability Content Layout", "Define the layout of the ability buttons.", "", endFoldout = true)]
		public ContentLayout contentLayout = new ContentLayout(ContentLayoutType.Both,
			ContentLayoutInfoType.LevelUpCost);
		/// <summary>
		/// If enabled, different layouts are used for learnable, not learnable and learned abilities.
		/// </summary>
		[ORKEditorHelp("Advanced Layout", "Define different content layouts for abilities that are learnable, " +
			"not learnable, learned and with level up available.", "")]
		[ORKEditorInfo(separator = true)]
		public bool useAdvancedLayout = false;
		/// <summary>
		/// If advanced content layout is used, this layout is applied to 
		/// abilities that can be learned.
		/// </summary>
		[ORKEditorInfo("Learnable Content Layout", "Define the layout of the learnable " +
			"ability buttons.", "", endFoldout = true)]
		[ORKEditorLayout("useAdvancedLayout", true, autoInit = true,
			constTypes = new Type[] { typeof(ContentLayoutType), typeof(ContentLayoutInfoType) },
			constValues = new object[] { ContentLayoutType.Both, ContentLayoutInfoType.LevelUpCost })]
		public ContentLayout learnableContentLayout;
		/// <summary>
		/// If advanced content layout is used, this layout is applied to 
		/// abilities that can't be learned.
		/// </summary>
		[ORKEditorInfo("Not Learnable Content Layout", "Define the layout of the not learnable " +
			"ability buttons.", "", endFoldout = true)]
		[ORKEditorLayout(autoInit = true,
			constTypes = new Type[] { typeof(ContentLayoutType), typeof(ContentLayoutInfoType) },
			constValues = new object[] { ContentLayoutType.Both, ContentLayoutInfoType.LevelUpCost })]
		public ContentLayout notLearnableContentLayout;
		/// <summary>
		/// If advanced content layout is used, this layout is applied to 
		/// abilities that have already been learned.
		/// </summary>
		[ORKEditorInfo("Learned Content Layout", "Define the layout of the not learned " +
			"ability buttons.", "", endFoldout = true)]
		[ORKEditorLayout(autoInit = true,
			constTypes = new Type[] { typeof(ContentLayoutType), typeof(ContentLayoutInfoType) },
			constValues = new object[] { ContentLayoutType.Both, ContentLayoutInfoType.LevelUpCost })]
		public ContentLayout learnedContentLayout;
		/// <summary>
		/// If advanced content layout is used, this layout is applied to 
		/// abilities that have already been learned and can be leveled up.
		/// </summary>
		[ORKEditorInfo("Level Up Content Layout", "Define the layout of the level up " +
			"ability buttons.", "", endFoldout = true)]
		[ORKEditorLayout(endCheckGroup = true, autoInit = true,
			constTypes = new Type[] { typeof(ContentLayoutType), typeof(ContentLayoutInfoType) },
			constValues = new object[] { ContentLayoutType.Both, ContentLayoutInfoType.LevelUpCost })]
		public ContentLayout levelUpContentLayout;
		/// <summary>
		/// The header texts displayed above the ability choices.
		/// </summary>
		[ORKEditorInfo("Header Texts", "The header texts displayed above the choices.", "",
			endFoldout = true, endFolds = 2)]
		public UI.HeaderTexts headerTexts = new UI.HeaderTexts();
		/// <summary>
		/// If enabled, the ability level points will be displayed in the menu item of the ability (if it can be leveled up).
		/// </summary>
		[ORKEditorHelp("Display Level Points", "Display an ability's level points " +
			"(if it can be leveled up).", "")]
		[ORKEditorInfo("Level Points Display", "Abilities that can be leveled up can display their " +
			"current level points as text and bar in their menu item.\n" +
			"Level points will only be displayed for abilities that can level up and haven't reached " +
			"their maximum level yet.", "")]
		public bool displayLevelPoints = false;
		/// <summary>
		/// The placement of the level point hud elements in relation to the content.
		/// </summary>
		[ORKEditorHelp("HUD Placement", "Select how the HUD elements are placed in relation to " +
			"the choice's content:\n" +
			"- Ignore Content: The HUD elements ignore the content and are placed as defined by their bounds.\n" +
			"- Above Content: The HUD elements are placed above the content.\n" +
			"- Below Content: The HUD elements are placed below the content.", "")]
		[ORKEditorLayout("displayLevelPoints", true)]
		public HUDWrapperPlacement hudPlacement = HUDWrapperPlacement.IgnoreContent;
		/// <summary>
		/// Defines the elements used to display the current level points and the maximum level points
		/// of abilities in their menu item.
		/// </summary>
		[ORKEditorInfo(endFoldout = true)]
		[ORKEditorArray(false, "Add Level Points Element", "Adds a level points element.", "",
			"Remove", "Removes this level points element.", "",
			foldout = true, isMove = true, isCopy = true, foldoutText = new string[] { "Level Points Element",
				"Set the position, size, content and background image of this element.\n" +
				"The coordinates X=0, Y=0 are located at the upper left corner of the " +
				"button displaying the ability.", "" })]
		[ORKEditorLayout(endCheckGroup = true, autoInit = true)]
		public HUDLevelPoints[] levelPointsElement = null;
		/// <summary>
		/// If enabled, when selecting an ability, a question is asked before learning it.
		/// </summary>
		[ORKEditorHelp("Show Learn Question", "Show a question dialogue before learning " +
			"a new ability.", "")]
		[ORKEditorInfo("Learn Question Dialogue", "You can display a question dialogue to " +
			"confirm learning an ability when selecting it.", "")]
		public bool showLearnQuestion = false;
		/// <summary>
		/// The question dialogue displayed before learning an ability.
		/// </summary>
		[ORKEditorInfo(endFoldout = true, separator = true)]
		[ORKEditorLayout("showLearnQuestion", true, endCheckGroup = true, autoInit = true)]
		public ContentQuestionChoice learnQuestion;
		/// <summary>
		/// If enabled, when selecting an ability, a question is asked before leveling it up.
		/// </summary>
		[ORKEditorHelp("Show Level Up Question", "Show a question dialogue before leveling " +
			"up an ability.", "")]
		[ORKEditorInfo("Level Up Question Dialogue", "You can display a question dialogue to " +
			"confirm leveling up an ability when selecting it.", "")]
		public bool showLevelUpQuestion = false;
		/// <summary>
		/// The question dialogue displayed before leveling up an ability.
		/// </summary>
		[ORKEditorInfo(endFoldout = true, separator = true)]
		[ORKEditorLayout("showLevelUpQuestion", true, endCheckGroup = true, autoInit = true)]
		public ContentQuestionChoice levelUpQuestion;

		/// <summary>
		/// The type list box. In 'Same' display a single box moves between box and box2.
		/// </summary>
		private GUIBox box;

		private GUIBox box2;

		private ChoiceContent[] typeChoice;

		/// <summary>
		/// Parallel to typeChoice: a tree ID, -2 for the 'All' choice, or -1 for the back button.
		/// </summary>
		private int[] typeAction;

		private List<int> abilityTrees;

		private ChoiceContent[] abilityChoice;

		/// <summary>
		/// The tree stepped by the change keys outside 'GUI Box' and 'Tabs' display. -1 means none
		/// and -2 means 'All'.
		/// </summary>
		private int tmpTypeID = -1;

		/// <summary>
		/// Index into typeChoice, or the active tab in Tabs display.
		/// </summary>
		private int current = 0;

		/// <summary>
		/// Index into both abilityChoice and abilities.
		/// </summary>
		private int current2 = 0;

		/// <summary>
		/// The parent whose sub trees are listed; -1 is the top level.
		/// </summary>
		private int currentParentType = -1;

		private Dictionary<int, int> lastTypeSelection = new Dictionary<int, int>();

		/// <summary>
		/// Parallel to abilityChoice; a null entry is the back button.
		/// </summary>
		private List<IShortcut> abilities = new List<IShortcut>();


		/// <summary>
		/// Initializes a new instance of the <see cref="AbilityTreeMenuPart"/> class.
		/// </summary>
		public AbilityTreeMenuPart()
		{

		}


		/// <summary>
		/// Set the data.
		/// </summary>
		/// <param name="data"></param>
		public override void SetData(DataObject data)
		{
			base.SetData(data);
			// Maps the boolean keys showTypeBox, mergeTypes and typeTabs to typeDisplay, checked
			// in that order. showTypeBox wins, then mergeTypes, then typeTabs, and otherwise the
			// display is None. This only runs when showTypeBox is present.
			if (data.Contains<bool>("showTypeBox"))
			{
				bool showTypeBox = false;
				data.Get("showTypeBox", ref showTypeBox);
				if (showTypeBox)
				{
					this.typeDisplay = MenuTypeDisplay.GUIBox;
				}
				else
				{
					bool mergeTypes = false;
					data.Get("mergeTypes", ref mergeTypes);
					if (mergeTypes)
					{
						this.typeDisplay = MenuTypeDisplay.Merged;
					}
					else
					{
						bool typeTabs = false;
						data.Get("typeTabs", ref typeTabs);
						if (typeTabs)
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
			// The presence of addBackType alone triggers converting both back buttons, the tree
			// box's and the ability box's.
			if (data.Contains<bool>("addBackType"))
			{
				this.typeBackButton.DataUpgrade(data, "addBackType", "backFirstType");
				this.backButton.DataUpgrade(data, "addBack", "backFirst");
			}
			// The 'All' button data is only read when the 'All' choice is enabled; otherwise the
			// existing button is kept.
			if (this.addAllTypeChoice && data.ContainsArray<DataObject>("allTypeButton"))
			{
				this.allTypeButton = new ContentButton();
				this.allTypeButton.DataUpgrade(data.GetFileArray("allTypeButton"));
			}
		}

		/// <summary>
		/// Gets the type data type.
		/// </summary>
		/// <value>The type data type.</value>
		public override ORKDataType TypeDataType
		{
			get
			{
				return ORKDataType.AbilityTrees;
			}
		}

		/// <summary>
		/// Returns if the ok button is show.
		/// </summary>
		/// <param name="origin">Origin GUIBox.</param>
		/// <returns><c>true</c>, if OK button is shown, <c>false</c> otherwise.</returns>
		public bool ShowOKButton(GUIBox origin)
		{
			return false;
		}

		/// <summary>
		/// Returns if the cancel button is show.
		/// </summary>
		/// <param name="origin">Origin GUIBox.</param>
		/// <returns><c>true</c>, if cancel button is shown, <c>false</c> otherwise.</returns>
		public bool ShowCancelButton(GUIBox origin)
		{
			return false;
		}

		/// <summary>
		/// Returns if the ok button is active.
		/// </summary>
		/// <param name="origin">Origin GUIBox.</param>
		/// <returns><c>true</c>, if OK button is active, <c>false</c> otherwise.</returns>
		public bool IsOKButtonActive(GUIBox origin)
		{
			return true;
		}

		/// <summary>
		/// Returns if the cancel button is active.
		/// </summary>
		/// <returns><c>true</c>, if cancel button is active, <c>false</c> otherwise.</returns>
		/// <param name="origin">Origin GUIBox.</param>
		public bool IsCancelButtonActive(GUIBox origin)
		{
			return true;
		}

		/// <summary>
		/// Gets a value indicating whether this <see cref="MivoDor.Menu.Parts.AbilityTreeMenuPart"/> is controlable.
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
		/// Closes the menu screen (optionally and/or also its component parent) after using it.
		/// Closing all menus of equal or higher priority optionally.
		/// </summary>
		public void CloseAfterUse()
		{
			if (this.closeAfter)
			{
				// closeAfterAll is only read when closeAfterNoReturn is set; without closeAfter
				// nothing closes.
				if (this.closeAfterNoReturn)
				{
					if (this.closeAfterAll)
					{
						ORK.Menu.CloseAllMenus(true);
					}
					else
					{
						this.screen.Clear();
						this.screen.Close();
					}
				}
				else
				{
					this.screen.Close();
				}
			}
		}

		/// <summary>
		/// Check if the GUI Box of the menu part is displayed.
		/// </summary>
		/// <value><c>true</c> if is opened; otherwise, <c>false</c>.</value>
		public override bool IsOpened
		{
			get
			{
				// Open while either box is open. A box that exists but is still opening or closing
				// can leave IsOpened and IsClosed both false.
				return (this.box != null && this.box.IsOpened) ||
					(this.box2 != null && this.box2.IsOpened);
			}
		}

		/// <summary>
		/// Check if the GUI Box of the menu part is close/hidden.
		/// </summary>
		/// <value><c>true</c> if is closed; otherwise, <c>false</c>.</value>
		public override bool IsClosed
		{
			get
			{
				return this.box == null && this.box2 == null;
			}
		}


		/// <summary>
		/// Ticks the GUIBoxSequence.
		/// </summary>
		/// <returns><c>true</c>, if tick was processed, <c>false</c> otherwise.</returns>
		/// <param name="origin">Origin.</param>
		public bool Tick(GUIBox origin)
		{
			if (this.useTypeKeys)
			{
				// The next key is tested first, so it wins when both keys are down in the same
				// tick.
				if (ORK.InputKeys.Get(this.nextTypeKey).GetButton())
				{
					this.ChangeTypeKey(1, origin);
					return true;
				}
				else if (ORK.InputKeys.Get(this.prevTypeKey).GetButton())
				{
					this.ChangeTypeKey(-1, origin);
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Ticks the GUIBoxSequence if focused and controlable.
		/// </summary>
		/// <returns><c>true</c>, if tick was processed, <c>false</c> otherwise.</returns>
		/// <param name="origin">Origin.</param>
		public bool UnfocusedTick(GUIBox origin)
		{
			return false;
		}

		/// <summary>
		/// Ticks the GUIBoxSequence if focused and not controlable.
		/// </summary>
		/// <returns><c>true</c>, if tick was processed, <c>false</c> otherwise.</returns>
		/// <param name="origin">Origin.</param>
		public bool NotControlableTick(GUIBox origin)
		{
			return false;
		}

		/// <summary>
		/// Changes the type by type input key.
		/// </summary>
		/// <param name="change">Change.</param>
		/// <param name="origin">Origin.</param>
		private void ChangeTypeKey(int change, GUIBox origin)
		{
			origin.Audio.Play(this.typeKeysAudioType);
			if (MenuTypeDisplay.GUIBox == this.typeDisplay)
			{
				// Wraps around over all type choices, back button included. With 4 choices, index
				// 0 and change -1 gives 3, and index 3 and change 1 gives 0.
				int newIndex = this.current + change;
				if (newIndex < 0)
				{
					newIndex = this.typeChoice.Length - 1;
				}
				else if (newIndex >= this.typeChoice.Length)
				{
					newIndex = 0;
				}
				if (this.box != null)
				{
					this.box.Content.Selection = newIndex;
				}
				if (this.box2 == origin)
				{
					this.ShowAbilities(false);
				}
			}
			else //Merged, Tabs
			{
				if (this.box2 == origin) //should be
				{
					this.CreateTypeList();
					if (MenuTypeDisplay.Tabs == this.typeDisplay)
					{
						// Tabs step current over abilityTrees. With an empty list current becomes
						// -1, and CreateAbilityChoices then adds no abilities because its range
						// check fails.
						this.current += change;
						if (this.current < 0)
						{
							this.current = this.abilityTrees.Count - 1;
						}
						else if (this.current >= this.abilityTrees.Count)
						{
							this.current = 0;
						}
					}
					else
					{
						// Merged and None step tmpTypeID instead, which CreateAbilityChoices and
						// GetTitle read in None display. An ID not found in the list counts as
						// index 0, so stepping forward lands on index 1.
						int tmpIndex = 0;
						for (int i = 0; i < this.abilityTrees.Count; i++)
						{
							if (this.abilityTrees[i] == this.tmpTypeID)
							{
								tmpIndex = i;
								break;
							}
						}
						tmpIndex += change;
						if (tmpIndex < 0)
						{
							tmpIndex = this.abilityTrees.Count - 1;
						}
						else if (tmpIndex >= this.abilityTrees.Count)
						{
							tmpIndex = 0;
						}
						this.tmpTypeID = tmpIndex >= 0 && tmpIndex < this.abilityTrees.Count ? this.abilityTrees[tmpIndex] : -1;
					}
					this.ShowAbilities(false);
				}
			}
		}

		/// <summary>
		/// Create the ability tree choice.
		/// </summary>
		private void CreateTypeList()
		{
			if (this.allTypes)
			{
				if (this.showEmptyTypes)
				{
					this.abilityTrees = new List<int>();
					for (int i = 0; i < ORK.AbilityTrees.Count; i++)
					{
						this.abilityTrees.Add(i);
					}
				}
				else
				{
					// The current parent only limits the result in 'GUI Box' display; every other
					// display passes -2 instead.
					this.abilityTrees = this.screen.Combatant.Abilities.GetTrees(
						MenuTypeDisplay.GUIBox == this.typeDisplay ? this.currentParentType : 
						-2);
				}
			}
			else
			{
				if (this.showEmptyTypes)
				{
					this.abilityTrees = new List<int>(this.availableTypeID);
				}
				else
				{
					this.abilityTrees = new List<int>();
					for (int i = 0; i < this.availableTypeID.Length; i++)
					{
						if (this.screen.Combatant.Abilities.HasTree(
							MenuTypeDisplay.GUIBox == this.typeDisplay,
							this.availableTypeID[i]))
						{
							this.abilityTrees.Add(this.availableTypeID[i]);
						}
					}
				}
			}
			//remove unwanted parent trees, possibly from inherited trees.
			if (MenuTypeDisplay.GUIBox == this.typeDisplay)
			{
				for (int i = 0; i < this.abilityTrees.Count; i++)
				{
					AbilityTree tree = ORK.AbilityTrees.Get(this.abilityTrees[i]);
					if (!((this.currentParentType == tree.ID && 
						this.screen.Combatant.Abilities.HasTree(false, this.currentParentType)) || 
						this.currentParentType == tree.ParentTree))
					{
						// i-- keeps the loop on the entry that moved into the removed slot. A tree
						// stays only if it is a direct sub tree of currentParentType, or if it is
						// that parent itself and the combatant has it.
						this.abilityTrees.RemoveAt(i--);
					}
				}
			}
			//sort
			this.typeSorter.Sort(ref this.abilityTrees, ORKDataType.AbilityTrees);
			// The 'All' entry (-2) is only offered at the start level, never inside sub trees.
			if (this.allTypes && this.addAllTypeChoice &&
				this.currentParentType == (this.setStartParentType ? this.startParentTypeID : -1))
			{
				if (this.allTypeChoiceFirst)
				{
					this.abilityTrees.Insert(0, -2);
				}
				else
				{
					this.abilityTrees.Add(-2);
				}
			}
			//check tmpTypeID
			bool showTmpID = false;
			if (this.tmpTypeID != -1)
			{
				for (int i = 0; i < this.abilityTrees.Count; i++)
				{
					if (this.abilityTrees[i] == this.tmpTypeID)
					{
						showTmpID = true;
						break;
					}
				}
			}
			// tmpTypeID is kept only while it is still listed. Otherwise it falls back to the
			// first entry, or to -1 when the list is empty.
			if (!showTmpID)
			{
				this.tmpTypeID = this.abilityTrees.Count > 0 ? this.abilityTrees[0] : -1;
			}
		}

		/// <summary>
		/// Create the ability tree choices.
		/// </summary>
		private void CreateTypeChoices()
		{
			this.typeChoice = null;
			this.typeAction = null;
			if (this.screen.Combatant != null)
			{
				this.CreateTypeList();
				List<ChoiceContent> nChoice = new List<ChoiceContent>();
				List<int> nAction = new List<int>();
				for (int i = 0; i < this.abilityTrees.Count; i++)
				{
					ChoiceContent content = null;
					if (this.abilityTrees[i] == -2)
					{
						//All tree
						content = this.typeContentLayout.GetChoiceContent(this.allTypeButton);
						// With unknown trees shown inactive, the 'All' button is active only when
						// the combatant has any tree.
						if (this.showEmptyTypes && !this.activeEmptyTypes)
						{
							content.Active = this.screen.Combatant.Abilities.HasTrees;
						}
					}
					else
					{
						AbilityTree tree = ORK.AbilityTrees.Get(this.abilityTrees[i]);
						if (this.useNewTypeContentLayout &&
							this.screen.Combatant.Abilities.HasTree(true, this.abilityTrees[i], true))
						{
							content = this.newTypeContentLayout.GetChoiceContent(tree);
						}
						else
						{
							content = this.typeContentLayout.GetChoiceContent(tree);
						}
						if (this.showEmptyTypes && !this.activeEmptyTypes)
						{
							content.Active = this.screen.Combatant.Abilities.HasTree(
								MenuTypeDisplay.GUIBox == this.typeDisplay, this.abilityTrees[i]);
						}
						if (this.enableTypeTooltip)
						{
							content.isTooltip = true;
							content.Data = new TooltipHUDWrapper(tree, this.screen.Combatant);
						}
					}
					nChoice.Add(content);
					nAction.Add(this.abilityTrees[i]);
				}
				if (MenuTypeDisplay.GUIBox == this.typeDisplay)
				{
					// Only the type box gets a back button; the Tabs display uses typeChoice as
					// tabs without one.
					this.typeBackButton.AddButton(typeContentLayout, nChoice, nAction);
				}
				this.typeChoice = nChoice.ToArray();
				this.typeAction = nAction.ToArray();
			}
		}

		/// <summary>
		/// Creates the ability choices.
		/// </summary>
		private void CreateAbilityChoices()
		{
			this.abilities.Clear();
			this.abilityChoice = null;
			if (this.screen.Combatant != null)
			{
				// Tabs rebuild the type choices first, so typeAction matches the trees the
				// combatant has now.
				if (MenuTypeDisplay.Tabs == this.typeDisplay)
				{
					this.CreateTypeChoices();
				}
				// A typeAction entry of 0 or more is a tree ID, -2 is the 'All' choice, and -1 is
				// the back button, which adds no abilities.
				if ((MenuTypeDisplay.GUIBox == this.typeDisplay ||
					MenuTypeDisplay.Tabs == this.typeDisplay) &&
					this.current >= 0 && this.current < this.typeAction.Length)
				{
					if (this.typeAction[this.current] >= 0)
					{
						// Trees the combatant doesn't have add nothing, even when they are listed
						// through 'Show Unknown Trees'.
						if (this.screen.Combatant.Abilities.HasTree(false, this.typeAction[this.current]))
						{
							ORK.AbilityTrees.Get(this.typeAction[this.current]).GetAbilities(
								this.screen.Combatant, this.onePerAbility, this.addLearned,
								this.addLevelUp, this.addLearnable, this.addNotLearnable,
								ref this.abilities);
						}
					}
					else if (this.typeAction[this.current] == -2)
					{
						//All trees
						if (this.allTypes)
						{
							for (int i = 0; i < ORK.AbilityTrees.Count; i++)
							{
								if (this.screen.Combatant.Abilities.HasTree(false, i))
								{
									ORK.AbilityTrees.Get(i).GetAbilities(
										this.screen.Combatant, this.onePerAbility, 
										this.addLearned,
										this.addLevelUp, this.addLearnable, this.addNotLearnable, 
										ref this.abilities);
								}
							}
						}
						else
						{
							for (int i = 0; i < this.availableTypeID.Length; i++)
							{
								if (this.screen.Combatant.Abilities.HasTree(false, this.availableTypeID[i]))
								{
									ORK.AbilityTrees.Get(this.availableTypeID[i]).GetAbilities(
										this.screen.Combatant, this.onePerAbility, 
										this.addLearned,
										this.addLevelUp, this.addLearnable, this.addNotLearnable, 
										ref this.abilities);
								}
							}
						}
					}
				}
				else if (MenuTypeDisplay.Merged == this.typeDisplay ||
					(MenuTypeDisplay.None == this.typeDisplay && this.tmpTypeID == -2))
				{
					//add all trees
					if (this.allTypes)
					{
						for (int i = 0; i < ORK.AbilityTrees.Count; i++)
						{
							if (this.screen.Combatant.Abilities.HasTree(false, i))
							{
								ORK.AbilityTrees.Get(i).GetAbilities(
									this.screen.Combatant, this.onePerAbility, this.addLearned,
									this.addLevelUp, this.addLearnable, this.addNotLearnable, 
									ref this.abilities);
							}
						}
					}
					else
					{
						for (int i = 0; i < this.availableTypeID.Length; i++)
						{
							if (this.screen.Combatant.Abilities.HasTree(false, this.availableTypeID[i]))
							{
								ORK.AbilityTrees.Get(this.availableTypeID[i]).GetAbilities(
									this.screen.Combatant, this.onePerAbility, 
									this.addLearned,
									this.addLevelUp, this.addLearnable, this.addNotLearnable, 
									ref this.abilities);
							}
						}
					}
				}
				else if (this.tmpTypeID != -1 && this.screen.Combatant.Abilities.HasTree(false, this.tmpTypeID))
				{
					ORK.AbilityTrees.Get(this.tmpTypeID).GetAbilities(
						this.screen.Combatant, this.onePerAbility, this.addLearned,
						this.addLevelUp, this.addLearnable, this.addNotLearnable, 
						ref this.abilities);
				}
				List<ChoiceContent> nChoice = new List<ChoiceContent>();
				if (this.abilities.Count > 0)
				{
					this.contentSorter.Sort(ref this.abilities);
					//search for level points elements
					bool levelUpElement = false;
					// A single Information level points element makes level points data attach to
					// every learned ability, not only those that can still level up.
					if (this.levelPointsElement != null)
					{
						for (int i = 0; i < this.levelPointsElement.Length; i++)
						{
							if (HUDShortcutValueType.Information == this.levelPointsElement[i].type)
							{
								levelUpElement = true;
								break;
							}
						}
					}

					for (int i = 0; i < this.abilities.Count; i++)
					{
						if (this.abilities[i] != null)
						{
							//remove any hidden abilities
							if ((this.abilities[i] is AbilityLeafShortcut &&
								((AbilityLeafShortcut)this.abilities[i]).Shortcut.Setting.hidden) ||
								(this.abilities[i] is AbilityShortcut && 
									((AbilityShortcut)this.abilities[i]).Setting.hidden))
							{
								// RemoveAt(i--) keeps the loop on the entry that moved into the
								// freed slot. Removing the hidden entry from abilities, not just
								// skipping its choice, keeps abilities[n] matched to
								// abilityChoice[n]. ChoiceSelected, ShowDescription,
								// ShowSelectedPreview and QuestionClosed all index abilities with
								// current2.
								this.abilities.RemoveAt(i--);
								continue;
							}
							ChoiceContent content = null;
							if (this.useAdvancedLayout)
							{
								if (this.abilities[i] is AbilityLeafShortcut)
								{
									if (((AbilityLeafShortcut)this.abilities[i]).Setting.CanLearn(this.screen.Combatant))
									{
										//can learn
										content = this.learnableContentLayout.GetChoiceContent(abilities[i], this.screen.Combatant);
									}
									else
									{
										//not learnable yet
										content = this.notLearnableContentLayout.GetChoiceContent(abilities[i], this.screen.Combatant);
										// The description is only hidden on this advanced layout
										// path; the plain layout keeps it.
										if (this.notLearnableHideDescription)
										{
											content.description = "";
										}
									}
								}
								else if (this.abilities[i] is AbilityShortcut)
								{
									AbilityShortcut shortcut = (AbilityShortcut)this.abilities[i];
									//learned
									if (shortcut.CanLevelUpSpend(this.screen.Combatant))
									{
										//level up
										content = this.levelUpContentLayout.GetChoiceContent(abilities[i], this.screen.Combatant);
									}
									else
									{
										//learned
										content = this.learnedContentLayout.GetChoiceContent(abilities[i], this.screen.Combatant);
									}
								}
							}
							else
							{
								content = this.contentLayout.GetChoiceContent(
									this.abilities[i], this.screen.Combatant);
							}
							//Active?
							content.Active = (this.abilities[i] is AbilityLeafShortcut &&
								((AbilityLeafShortcut)this.abilities[i]).Setting.CanLearn(
									this.screen.Combatant)) || (this.abilities[i] is AbilityShortcut &&
										((AbilityShortcut)this.abilities[i]).CanLevelUpSpend(this.screen.Combatant));
							//portrait
							if (this.showAbilityPortraits)
							{
								// This cast requires every listed entry to implement
								// IPortraitContent while portraits are enabled; otherwise it
								// throws InvalidCastException.
								content.portrait = this.abilities[i].GetPortrait(this.abilityPortraitTypeID);
							}
							//tooltip?
							content.isTooltip = this.enableTooltip;
							if (content.isTooltip ||
								(this.displayLevelPoints &&
									this.abilities[i] is AbilityShortcut &&
									(levelUpElement ||
										((AbilityShortcut)this.abilities[i]).CanLevelUp())))
							{
								// Drag data backs both the tooltip and the level points HUD.
								// Placement and elements are only set when GetDrag returns data.
								content.Data = this.abilities[i].GetDrag(this.screen.Combatant);
								if (content.Data != null &&
									this.displayLevelPoints &&
									this.abilities[i] is AbilityShortcut &&
									(levelUpElement ||
										((AbilityShortcut)this.abilities[i]).CanLevelUp()))
								{
									content.Data.placement = this.hudPlacement;
									content.Data.Elements = this.levelPointsElement;
								}
							}
							nChoice.Add(content);
						}
					}
				}
				//add back button
				this.backButton.AddButton(this.contentLayout, nChoice, this.abilities);
				this.abilityChoice = nChoice.ToArray();
			}
		}

		/// <summary>
		/// Sets the description.
		/// </summary>
		private void ShowDescription(GUIBox origin)
		{
			if (this.box == origin)
			{
				if (this.typeChoice != null && this.current >= 0 && this.current < this.typeChoice.Length)
				{
					this.screen.ShowDescription(this.typeChoice[this.current].description,
						this.typeChoice[this.current].Content.text,
						this.typeAction[this.current] >= 0 ? ORK.AbilityTrees.Get(this.typeAction[this.current]) : null);
				}
				else
				{
					this.screen.ShowDescription("", "", null);
				}
			}
			else if (this.box2 == origin)
			{
				if (this.abilityChoice != null && this.current2 >= 0 &&
					this.current2 < this.abilityChoice.Length)
				{
					this.screen.ShowDescription(this.abilityChoice[this.current2].description,
						this.abilityChoice[this.current2].Content.text, this.abilities[this.current2]);
				}
				else
				{
					this.screen.ShowDescription("", "", null);
				}
			}
		}

		/// <summary>
		/// Show the first menu description.
		/// </summary>
		/// <returns><c>true</c>, if menu description is shown, <c>false</c> otherwise.</returns>
		public override bool ShowFirstDescription()
		{
			if (this.box != null && this.box.Focused &&
				this.typeChoice != null && this.current >= 0 && this.current < this.typeChoice.Length)
			{
				this.ShowDescription(this.box);
				return true;
			}
			else if (this.box2 != null && this.box2.Focused &&
				this.abilityChoice != null && this.current2 >= 0 && this.current2 < this.abilityChoice.Length)
			{
				this.ShowDescription(this.box2);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Focuses the first GUI Box of the MenuPart.
		/// </summary>
		/// <returns><c>true</c>, if any GUI Box of the part was focused, <c>false</c> otherwise.</returns>
		public override bool FocusFirst()
		{
			// Focus priority: the ability box when startFocused is set, then the type box, then
			// the ability box.
			if (this.startFocused && this.box2 != null)
			{
				this.box2.SetFocus();
				return true;
			}
			else if (this.box != null)
			{
				this.box.SetFocus();
				return true;
			}
			else if (this.box2 != null)
			{
				this.box2.SetFocus();
				return true;
			}
			return false;
		}

		/// <summary>
		/// Check if the GUI Box of the menu part is focused.
		/// </summary>
		/// <returns><c>true</c>, if focused was ised, <c>false</c> otherwise.</returns>
		public override bool IsFocused()
		{
			return (this.box != null && this.box.Focused) || (this.box2 != null && this.box2.Focused);
		}

		/// <summary>
		/// Refresh this menu part.
		/// </summary>
		public override void Refresh()
		{
			this.markRefresh = false;
			if (GUIBox.IsActive(this.box))
			{
				//box opened, refresh
				this.ShowTypes();
			}
			else
			{
				// With the type box not shown, the type list is still rebuilt, so tmpTypeID drops
				// trees that are no longer listed.
				this.CreateTypeList();
			}
			if (GUIBox.IsActive(this.box2))
			{
				//box opened, refresh
				this.ShowAbilities(false);
			}
		}
		/// <summary>
		/// Show this menu part on the specified menu screen.
		/// </summary>
		/// <param name="s">The menu screen this menu part is shown on.</param>
		public override void Show(MenuScreen s)
		{
			this.screen = s;
			this.CreateTypeList();
			this.currentParentType = this.setStartParentType ? this.startParentTypeID : -1;
			if (MenuTypeDisplay.GUIBox == this.typeDisplay && this.display == MenuBoxDisplay.Same)
			{
				// This assigns the field itself, so after the first Show the configured type box
				// ID is replaced by the ability box ID.
				this.guiBoxID = this.guiBoxID2;
			}
			// Each Show subscribes once. Close unsubscribes and ChangeCombatant moves the handler,
			// so only the displayed combatant triggers refreshes. A second Show without Close
			// would add the handler twice.
			this.screen.Combatant.Changed += this.CombatantChanged;
			this.Show();
		}

		/// <summary>
		/// Changes the combatant displayed on the menu screen to another one.
		/// </summary>
		/// <param name="old">The old combatant previously used.</param>
		public override void ChangeCombatant(Combatant old)
		{
			old.Changed -= this.CombatantChanged;
			this.screen.Combatant.Changed += this.CombatantChanged;
			this.MarkRefresh();
		}

		/// <summary>
		/// Closes the GUI Box of this menu part.
		/// </summary>
		/// <param name="closeImmediately">If set to <c>true</c> close immediately.</param>
		public override void Close(bool closeImmediately)
		{
			//remove event if necessary
			if (this.screen != null && this.screen.Combatant != null)
			{
				this.screen.Combatant.Changed -= this.CombatantChanged;
			}
			if (GUIBox.IsActive(this.box))
			{
				// Closing immediately releases the box now. Otherwise it is released later in
				// Closed, which sees the Exit closing behaviour.
				if (closeImmediately)
				{
					this.box.SetOutDone();
					this.box = null;
				}
				else
				{
					this.box.InitOut(GUIBoxClosingBehaviour.Exit);
				}
			}
			if (GUIBox.IsActive(this.box2))
			{
				if (closeImmediately)
				{
					this.box2.SetOutDone();
					this.box2 = null;
				}
				else
				{
					this.box2.InitOut(GUIBoxClosingBehaviour.Exit);
				}
			}
		}

		/// <summary>
		/// Event method calls when the combatant changes.
		/// Will cause a refresh call.
		/// </summary>
		/// <param name="c">The modified combatant.</param>
		public void CombatantChanged(Combatant c)
		{
			this.MarkRefresh();
		}

		/// <summary>
		/// Resets the current selection of this menu screen.
		/// </summary>
		public override void ResetSelection()
		{
			this.current = 0;
			this.current2 = 0;
		}

		/// <summary>
		/// Shows this menu part.
		/// </summary>
		public void Show()
		{
			// Without RememberSelection both lists start at the first entry on every show.
			if (!this.screen.RememberSelection)
			{
				this.current = 0;
				this.current2 = 0;
			}
			if (MenuTypeDisplay.GUIBox == this.typeDisplay)
			{
				this.ShowTypes();
				//focus
				if (this.startFocused && this.box2 != null)
				{
					this.box2.SetFocus();
				}
				else if (this.box != null)
				{
					this.box.SetFocus();
				}
				// SelectionChanged also records the index for the current parent and, in 'Multi'
				// display, shows the abilities.
				this.SelectionChanged(this.current, this.box);
			}
			else
			{
				this.ShowAbilities(false);
			}
		}
		/// <summary>
		/// Calls when focus is gained.
		/// </summary>
		/// <param name="origin">Origin GUIBox.</param>
		public void FocusGained(GUIBox origin)
		{
			// TreeDataChanged is consumed here and in Cancel: it is reset, then a refresh is
			// marked.
			if (this.screen != null && this.screen.Combatant != null && 
				this.screen.Combatant.Abilities.TreeDataChanged)
			{
				this.screen.Combatant.Abilities.TreeDataChanged = false;
				this.MarkRefresh();
			}
			// Focusing the type box clears new-content marks. Focusing the ability box shows the
			// preview of the selected ability.
			if (this.box == origin && GUIBox.IsActive(this.box) && 
				this.typeChoice != null && this.current >= 0 && 
				this.current < this.typeChoice.Length)
			{
				this.ShowDescription(origin);
				this.UnmarkView();
				this.UnmarkSelection();
			}
			else if (this.box2 == origin && GUIBox.IsActive(this.box2) && 
				this.abilityChoice != null && this.current2 >= 0 && 
				this.current2 < this.abilityChoice.Length)
			{
				this.ShowDescription(origin);
				this.ShowSelectedPreview();
			}
		}
		/// <summary>
		/// Calls when focus is lost.
		/// </summary>
		/// <param name="origin">Origin GUIBox.</param>
		public void FocusLost(GUIBox origin)
		{
			// Leaving the ability box clears its preview. In 'Sequence' display the ability box
			// closes as soon as it loses focus.
			if (this.box2 == origin)
			{
				//clear preview
				ORK.GUI.Tooltip.Preview = null;
				//box display: sequece
				if (GUIBox.IsActive(this.box2) && MenuTypeDisplay.GUIBox == this.typeDisplay &&
					MenuBoxDisplay.Sequence == this.display)
				{
					this.box2.InitOut();
				}
			}
		}
		/// <summary>
		/// Calls if the mouse click was outside of the GUIBox.
		/// </summary>
		/// <param name="origin">Origin GUIBox.</param>
		public void OutOfBoxClick(GUIBox origin)
		{

		}
		/// <summary>
		/// Shows the type list.
		/// </summary>
		private void ShowTypes()
		{
			this.CreateTypeChoices();
			// A new box is created when there is none, or when the old one is closing or closed.
			// The null case short-circuits before box.IsClosed is read.
			if (!(this.box != null && !this.box.IsClosing) || this.box.IsClosed)
			{
				this.box = ORK.GUIBoxes.Create(this.guiBoxID);
				this.box.inPause = this.screen.pauseGame;
				this.box.InitIn();
			}
			// current is clamped to the rebuilt choices. For example, if it was 5 and 3 choices
			// remain, it becomes 2.
			ValueHelper.Limit(ref this.current, 0, this.typeChoice.Length - 1);
			if (this.box.Content == null)
			{
				this.box.Content = new DialogueContent("", this.useTypeTitle ?
					this.typeTitle[ORK.Game.Language] : "", this.typeChoice, this, this.current);
				((DialogueContent)this.box.Content).Header = this.typeHeaderTexts.GetContent();
			}
			else
			{
				((DialogueContent)this.box.Content).Update("", this.useTypeTitle ?
					this.typeTitle[ORK.Game.Language] : "", this.typeChoice, this.current, null, false);
				((DialogueContent)this.box.Content).Header = this.typeHeaderTexts.GetContent();
			}
			if (this.box.Focused)
			{
				this.UnmarkView();
				this.SelectionChanged(this.current, this.box);
			}
		}


		/// <summary>
		/// Shows the ability list.
		/// </summary>
		/// <param name="openFocused">If set to <c>true</c> open focused.</param>
		private void ShowAbilities(bool openFocused)
		{
			this.CreateAbilityChoices();
			// Same rule as for the type box: a box2 that is open and not closing is reused and
			// only gets new content.
			if (!(this.box2 != null && !this.box2.IsClosing) || this.box2.IsClosed)
			{
				this.box2 = ORK.GUIBoxes.Create(this.guiBoxID2);
				this.box2.inPause = this.screen.pauseGame;
				this.box2.openFocused = openFocused;
				this.box2.InitIn();
			}
			// abilityChoice is null only when there is no combatant.
			if (this.abilityChoice == null)
			{
				this.current2 = 0;
			}
			else
			{
				ValueHelper.Limit(ref this.current2, 0, this.abilityChoice.Length - 1);
			}
			if (box2.Content == null)
			{
				this.box2.Content = new DialogueContent("", this.GetTitle(), this.abilityChoice, this, this.current2);
				((DialogueContent)this.box2.Content).Header = this.headerTexts.GetContent();
			}
			else
			{
				((DialogueContent)this.box2.Content).Update("", this.GetTitle(), this.abilityChoice, this.current2, null, false);
				((DialogueContent)this.box2.Content).Header = this.headerTexts.GetContent();
			}
			if (MenuTypeDisplay.Tabs == this.typeDisplay)
			{
				// In Tabs display the trees are tabs of the ability box, with current as the
				// active tab.
				this.box2.Content.SetTabs(this.typeChoice, this.current);
			}
			if (this.box2.Focused)
			{
				this.SelectionChanged(this.current2, this.box2);
			}
		}
		/// <summary>
		/// Gets the title of the ability box.
		/// </summary>
		/// <returns>The title.</returns>
		private string GetTitle()
		{
			if (this.useTitle)
			{
				// %n takes the selected choice's text. The back button (-1) falls through to the
				// other branch.
				if ((MenuTypeDisplay.GUIBox == this.typeDisplay ||
					MenuTypeDisplay.Tabs == this.typeDisplay) &&
					this.typeChoice != null &&
					this.current >= 0 && this.current < this.typeChoice.Length &&
					this.typeAction[this.current] != -1)
				{
					return this.title[ORK.Game.Language].Replace("%n",
						this.typeChoice[this.current].Content.text);
				}
				else
				{
					if (this.typeDisplay == MenuTypeDisplay.None)
					{
						// In None display the 'All' name is used only when the 'All' choice is
						// enabled; otherwise %n becomes empty.
						if (this.tmpTypeID == -2 && this.addAllTypeChoice)
						{
							//all
							return this.title[ORK.Game.Language].Replace("%n", 
								this.allTypeButton.button[ORK.Game.Language].GetName());
						}
						else if (this.tmpTypeID >= 0)
						{
							return this.title[ORK.Game.Language].Replace("%n", ORK.AbilityTrees.GetName(this.tmpTypeID));
						}
					}
					return this.title[ORK.Game.Language].Replace("%n", "");
				}
			}
			return "";
		}
		/// <summary>
		/// Calls when the boxes are closing.
		/// </summary>
		/// <param name="origin">Closed GUIBox.</param>
		public void Closed(GUIBox origin)
		{
			// Boxes closed with Exit, as Close does, are only released here. Other closings are
			// the 'One' display swapping boxes: ChoiceSelected closes the type box to open the
			// abilities, and Cancel closes the ability box to bring the types back.
			if (GUIBoxClosingBehaviour.Exit == origin.closingBehaviour)
			{
				if (this.box == origin)
				{
					this.box = null;
				}
				else if (this.box2 == origin)
				{
					this.box2 = null;
				}
			}
			else
			{
				if (this.box == origin)
				{
					this.box = null;
					if (MenuBoxDisplay.One == this.display)
					{
						this.ShowAbilities(true);
					}
				}
				else if (this.box2 == origin)
				{
					this.box2 = null;
					if (MenuTypeDisplay.GUIBox == this.typeDisplay &&
						MenuBoxDisplay.One == this.display)
					{
						this.ShowTypes();
					}
				}
			}
		}

		public void ShowSelectedPreview()
		{
			if(this.abilities != null && this.current2 >= 0 && this.current2 < this.abilities.Count)
			{
				if(this.abilities[this.current2] != null)
				{
					// Each non-null entry must implement IPreviewable for this cast. A null entry,
					// the back button, clears the preview.
					ORK.GUI.Tooltip.Preview = new PreviewSelection(this.screen.Combatant, null, 
						this.abilities[this.current2], this.enableTooltip, this.box2);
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
		/// Called when a choice was selected.
		/// </summary>
		/// <param name="index">The selected index.</param>
		/// <param name="origin">Origin GUIBox.</param>
		public void ChoiceSelected(int index, GUIBox origin)
		{
			if (this.box == origin && this.typeChoice != null &&
				index >= 0 && index < this.typeChoice.Length)
			{
				// SelectionChanged records the index for the current parent and updates the
				// description before the choice is acted on.
				if (this.current != index)
				{
					this.SelectionChanged(index, origin);
				}
				this.current = index;
				// -1 marks the back button.
				if (this.typeAction[this.current] == -1)
				{
					//BackButton
					this.Cancel(this.box);
				}
				else
				{
					AbilityTree tree = this.typeAction[this.current] == -2 ? null :
						ORK.AbilityTrees.Get(this.typeAction[this.current]);
					// CreateTypeList keeps the parent tree in its own sub tree list. The ID check
					// lets selecting that entry open its abilities instead of descending into it
					// again.
					if (tree != null && tree.ID != this.currentParentType && tree.HasSubTrees())
					{
						//parent tree
						this.currentParentType = tree.ID;
						// lastTypeSelection is keyed by parent tree, with -1 for the top level.
						// Going back into a level restores the choice last highlighted there, and
						// a level not seen before starts at 0.
						if (this.lastTypeSelection.ContainsKey(this.currentParentType))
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
						//CHANGE STATES
						if (this.display == MenuBoxDisplay.Same)
						{
							// In 'Same' display one GUIBox serves both lists. It is handed from
							// box to box2 here, and Cancel hands it back. ShowAbilities then finds
							// box2 open and only swaps its content instead of creating a new box.
							this.box2 = this.box;
							this.box = null;
							this.ShowAbilities(true);
						}
						else if (MenuBoxDisplay.One == this.display)
						{
							// 'One': closing the type box lets Closed open the ability box
							// focused.
							this.box.InitOut();
						}
						else if (MenuBoxDisplay.Multi == this.display)
						{
							// 'Multi': the ability box is already shown, so only the focus moves.
							this.box2.SetFocus();
						}
						else if (MenuBoxDisplay.Sequence == this.display)
						{
							// 'Sequence': the ability box only opens once a tree is selected.
							this.ShowAbilities(true);
						}
					}
				}
			}
			else if (this.box2 == origin && this.abilityChoice != null &&
				index >= 0 && index < this.abilityChoice.Length)
			{
				this.current2 = index;
				if (this.abilities[this.current2] == null)
				{
					this.Cancel(this.box2);
				}
				else
				{
					if (this.abilities[this.current2] is AbilityLeafShortcut &&
						((AbilityLeafShortcut)this.abilities[this.current2]).Setting.CanLearn(this.screen.Combatant))
					{
						if (this.showLearnQuestion)
						{
							// With a question, learning waits for QuestionClosed, which checks
							// learnability again.
							this.learnQuestion.Show(this.abilities[this.current2],
								this.QuestionClosed, this.screen.Combatant);
						}
						else
						{
							((AbilityLeafShortcut)this.abilities[this.current2]).Setting.Learn(
								this.screen.Combatant);
							this.MarkRefresh();
							this.CloseAfterUse();
						}
					}
					else
					{
						ILevelUpSpend spend = this.abilities[this.current2] as ILevelUpSpend;
						if (spend != null && spend.CanLevelUpSpend(this.screen.Combatant))
						{
							if (this.showLevelUpQuestion)
							{
								this.levelUpQuestion.Show(this.abilities[this.current2],
									this.QuestionClosed, this.screen.Combatant);
							}
							else
							{
								ORK.Access.Action.SpendExperience(this.screen.Combatant,
									spend);
								this.MarkRefresh();
								this.CloseAfterUse();
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Calls when the selected choice is changed.
		/// </summary>
		/// <param name="index">The new selection.</param>
		/// <param name="origin">Origin GUIBox.</param>
		public void SelectionChanged(int index, GUIBox origin)
		{
			if (this.box == origin)
			{
				this.current = index;
				this.ShowDescription(origin);
				if (this.box.Focused)
				{
					this.UnmarkSelection();
				}
				if (this.lastTypeSelection.ContainsKey(this.currentParentType))
				{
					this.lastTypeSelection[this.currentParentType] = this.current;
				}
				else
				{
					this.lastTypeSelection.Add(this.currentParentType, this.current);
				}
				// 'Multi' follows the highlighted tree live; 'Sequence' only updates an ability
				// box that is already open.
				if (MenuBoxDisplay.Multi == this.display)
				{
					this.ShowAbilities(false);
				}
				else if (MenuBoxDisplay.Sequence == this.display)
				{
					if (GUIBox.IsActive(this.box2))
					{
						this.ShowAbilities(false);
					}
				}
			}
			else if (this.box2 == origin)
			{
				this.current2 = index;
				this.ShowDescription(origin);
				this.ShowSelectedPreview();
			}
		}

		/// <summary>
		/// Calls when tabs are used and the selected tab is changed.
		/// </summary>
		/// <param name="index">The new tab selection.</param>
		/// <param name="box">Box.</param>
		public void TabChanged(int index, GUIBox box)
		{
			if (this.box2 == box)
			{
				this.current = index;
				this.ShowAbilities(false);
			}
		}

		/// <summary>
		/// Calls when the GUIBox was canceled.
		/// </summary>
		/// <param name="origin">Origin GUIBox.</param>
		public void Canceled(GUIBox origin)
		{
			origin.Audio.PlayCancel();
			this.Cancel(origin);
		}
		/// <summary>
		/// Cancels either choice.
		/// </summary>
		/// <param name="origin"></param>
		private void Cancel(GUIBox origin)
		{
			if (this.screen.Combatant.Abilities.TreeDataChanged)
			{
				this.screen.Combatant.Abilities.TreeDataChanged = false;
				this.MarkRefresh();
			}
			if (this.box == origin)
			{
				// Cancel on the type box at the start level closes the screen. Deeper in, it goes
				// up one parent and restores that level's last selection.
				if (this.currentParentType == (this.setStartParentType ? this.startParentTypeID : -1))
				{
					//close when back from start tree
					this.screen.Close();
				}
				else
				{
					//no longer use current type or go up one tree
					this.currentParentType = ORK.AbilityTrees.Get(this.currentParentType).ParentTree;
					if (this.lastTypeSelection.ContainsKey(this.currentParentType))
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
			else if (this.box2 == origin)
			{
				// 'One' and 'Sequence' close the ability box. 'One' brings the type box back
				// through Closed, while 'Sequence' refocuses the type box, which stays open.
				if (MenuTypeDisplay.GUIBox == this.typeDisplay)
				{
					if (this.display == MenuBoxDisplay.Same)
					{
						this.box = this.box2;
						this.box2 = null;
						this.ShowTypes();
					}
					else if (MenuBoxDisplay.One == this.display)
					{
						this.box2.InitOut();
					}
					else if (MenuBoxDisplay.Multi == this.display)
					{
						this.box.SetFocus();
					}
					else if (MenuBoxDisplay.Sequence == this.display)
					{
						this.box2.InitOut();
						this.box.SetFocus();
					}
				}
				else
				{
					// Without a type box the ability box is the top level, so cancel closes the
					// screen.
					this.screen.Close();
				}
			}
		}

		public void QuestionClosed(bool accepted)
		{
			// The conditions are checked again when the answer arrives, and the ability is found
			// through current2. current2 must therefore not change while the question is open.
			if (this.box2 != null)
			{
				this.box2.SetFocus();
			}
			if (accepted)
			{
				if (this.abilities[this.current2] is AbilityLeafShortcut &&
						((AbilityLeafShortcut)this.abilities[this.current2]).Setting.CanLearn(this.screen.Combatant))
				{
					//learn
					((AbilityLeafShortcut)this.abilities[this.current2]).Setting.Learn(
						this.screen.Combatant);
					this.MarkRefresh();
					this.CloseAfterUse();
				}
				else
				{
					ILevelUpSpend spend = this.abilities[this.current2] as ILevelUpSpend;
					if (spend != null && spend.CanLevelUpSpend(this.screen.Combatant))
					{
						ORK.Access.Action.SpendExperience(this.screen.Combatant,
							spend);
						this.MarkRefresh();
						this.CloseAfterUse();
					}
				}
			}
		}

		/// <summary>
		/// Unmarks the view.
		/// </summary>
		private void UnmarkView()
		{
			// Unmarks every listed tree when new-content marks are removed on view.
			if (MarkNewContent.AbilityTree.IsUnmarkView)
			{
				for (int i = 0; i < this.abilityTrees.Count; i++)
				{
					this.screen.Combatant.Abilities.UnmarkNewTree(
						this.abilityTrees[i]);
				}
			}
		}

		/// <summary>
		/// Unmarks the selection.
		/// </summary>
		private void UnmarkSelection()
		{
			if (this.abilityTrees != null &&
				this.current >= 0 && this.current < this.abilityTrees.Count &&
				MarkNewContent.AbilityTree.IsUnmarkSelection &&
				this.screen.Combatant.Abilities.UnmarkNewTree(
					this.abilityTrees[this.current]))
			{
				// A refresh is marked only when a mark was actually removed.
				this.MarkRefresh();
			}
		}
	}
}
