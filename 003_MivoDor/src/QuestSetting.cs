/*
 * Holds the editable data of one quest and answers the questions that menus and shops ask about
 * it. Both constructors fill in the same defaults. SetData then loads stored data on top of them,
 * and rebuilds the portrait list when the data carries a bool under usePortrait. Quest type
 * lookups go from questTypeID into ORK.QuestTypes on every call, and nothing is cached. GetContent
 * uses GetIcon, and GetIcon uses CheckRequirements against the active group's leader, so when
 * useUnavailableIcon is set a failed check changes the icon the menus show.
 */
using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// Serializable class, which defines the setting of a quest.
	/// </summary>
	public class QuestSetting : BaseLanguageData, IContent, IContentSimple, IPortraitContent
	{
		/// <summary>
		/// Creates a new instance of the quest setting class.
		/// </summary>
		public QuestSetting() : base()
		{
			// Defaults shared with the named constructor below, which repeats every line. A change
			// here needs the same change there, or the two ways of building a quest start from
			// different states.
			this.questTypeID = 0;
			// The default buy price is 50. GetBuyPrice evaluates this value later, truncates it
			// and clamps it.
			this.buyPriceValue = new FloatValue(50f);
			// The log text arrays start empty rather than null, so a loop over them simply does
			// nothing for a new quest.
			this.addLogText = new int[0];
			this.finishLogText = new int[0];
			this.failLogText = new int[0];
			// Both parts of the availability check are created here, so CheckRequirements meets no
			// null on a freshly built setting.
			this.requirement = new SimpleCombatantRequirement();
			this.questRequirement = new QuestCondition();
			// All status icon flags start off, so GetIcon falls back to the base icon and runs no
			// requirement check.
			this.useUnavailableIcon = false;
			this.useInactiveIcon = false;
			this.useActiveIcon = false;
			this.useFinishedIcon = false;
			this.useFailedIcon = false;
			// One empty string per configured language, so an index into text matches a language
			// index. For example, three languages give an array of three empty strings.
			this.text = ArrayHelper.CreateArray<string>(ORK.Languages.Count, "");
			this.reward = new QuestReward();
			// No portraits by default. GetPortrait then searches an empty array.
			this.portrait = new TypeImagePortrait[0];
			// All override flags start off. The layout, notification and console text objects
			// further down are not created by either constructor and stay null unless set after
			// construction.
			this.ownLayout = false;
			this.ownNotifications = false;
			this.ownConsoleAdd = false;
			this.ownConsoleRemove = false;
			this.ownConsoleInactivate = false;
			this.ownConsoleActivate = false;
			this.ownConsoleFinish = false;
			this.ownConsoleFail = false;
		}
		/// <summary>
		/// Creates a new instance of the quest setting class.
		/// </summary>
		/// <param name="name">Quest setting name.</param>
		public QuestSetting(string name) : base(name)
		{			
			// Same defaults as the parameterless constructor. Only the base call differs, because
			// it passes the name on.
			this.questTypeID = 0;
			this.buyPriceValue = new FloatValue(50f);
			this.addLogText = new int[0];
			this.finishLogText = new int[0];
			this.failLogText = new int[0];
			this.requirement = new SimpleCombatantRequirement();
			this.questRequirement = new QuestCondition();
			this.useUnavailableIcon = false;
			this.useInactiveIcon = false;
			this.useActiveIcon = false;
			this.useFinishedIcon = false;
			this.useFailedIcon = false;
			// Sized by the language count at construction time, the same as in the other
			// constructor.
			this.text = ArrayHelper.CreateArray<string>(ORK.Languages.Count, "");
			this.reward = new QuestReward();
			this.portrait = new TypeImagePortrait[0];
			this.ownLayout = false;
			this.ownNotifications = false;
			this.ownConsoleAdd = false;
			this.ownConsoleRemove = false;
			this.ownConsoleInactivate = false;
			this.ownConsoleActivate = false;
			this.ownConsoleFinish = false;
			this.ownConsoleFail = false;
		}

		public override void SetData (DataObject data)
		{
			// The base class reads its stored data first, so the portrait step below works on an
			// object whose base data is already loaded.
			base.SetData (data);
			// The portrait conversion runs only when the stored data holds a bool under
			// usePortrait. Without that key, portrait keeps whatever it held after base.SetData.
			if(data.Contains<bool>("usePortrait"))
			{
				// UpgradeData reads both the usePortrait and portrait keys from the same data
				// object, and its result replaces the whole portrait array.
				this.portrait = TypeImagePortrait.UpgradeData(data, "usePortrait", "portrait");
			}
		}
		/// <summary>
		/// Checks if the quest setting's requirement are valid.
		/// </summary>
		/// <returns><c>true</c>, if requirements are valid, <c>false</c> otherwise.</returns>
		public bool CheckRequirements(Combatant combatant)
		{
			// Both checks must pass. Because && short-circuits, the quest condition isn't
			// evaluated when the combatant requirement fails. The quest condition takes no
			// combatant.
			return this.requirement.Check(combatant) && this.questRequirement.Check();
		}
		/// <summary>
		/// Gets the buy price.
		/// </summary>
		/// <returns>The buy price.</returns>
		/// <param name="user">User.</param>
		/// <param name="localVariables">Local variables.</param>
		/// <param name="selectedData">Selected data.</param>
		public int GetBuyPrice(Combatant user, VariableHandler localVariables, SelectedDataHandler selectedData)
		{
			// The value is evaluated with the same combatant as both user and target, then cast to
			// int, which truncates toward zero. For example, 12.9 becomes 12 and -3.7 becomes -3.
			int price = (int)this.buyPriceValue.GetValue(user, user, localVariables, selectedData);
			// Negative results are raised to 0, so -3 returns 0. The constructor default of 50
			// returns 50 unchanged.
			if(price < 0)
			{
				price = 0;
			}
			return price;
		}

		public override string GetIconTextCode()
		{
			// Joins the quest icon text code, the realID and a closing '#'. For realID 7 the
			// result is that code followed by 7#.
			return TextCode.QuestIcon + this.realID + "#";
		}

		#region IContent implementation

		/// <summary>
		/// Gets the content type ID.
		/// </summary>
		/// <value>The content type ID.</value>
		public int TypeID
		{
			get
			{
				// The content type of a quest is its quest type index, so grouping by TypeID
				// groups quests by type.
				return this.questTypeID;
			}
		}

		/// <summary>
		/// Gets the item type ID of the quest's type.
		/// </summary>
		/// <value>The item type ID.</value>
		public int ItemTypeID
		{
			get
			{
				// Fetches the quest type again on every read and reports that type's itemTypeID,
				// so a change to the type shows up at once.
				return ORK.QuestTypes.Get(this.questTypeID).itemTypeID;
			}
		}

		/// <summary>
		/// Gets the content's type.
		/// </summary>
		/// <returns>The type.</returns>
		public IContentSimple GetTypeContent()
		{
			// Returns the quest type entry itself as this content's type, using the same
			// questTypeID lookup as ItemTypeID.
			return ORK.QuestTypes.Get(this.questTypeID);
		}

		/// <summary>
		/// Gets the content's information.
		/// </summary>
		/// <returns>The info.</returns>
		/// <param name="c">Combatant that is selecting/using this content.</param>
		public string GetInfo(Combatant c)
		{
			// Quests give no extra info text, whatever combatant is passed.
			return "";
		}

		/// <summary>
		/// Gets the image portrait.
		/// </summary>
		/// <returns>The portrait.</returns>
		/// <param name="typeID">Type ID.</param>
		public IPortrait GetPortrait(int typeID)
		{
			// TypeImagePortrait.GetPortrait picks the entry of the portrait array that fits the
			// given typeID.
			return TypeImagePortrait.GetPortrait(typeID, this.portrait);
		}

		/// <summary>
		/// Gets the GUI content.
		/// </summary>
		/// <returns>The GUI content.</returns>
		public override GUIContent GetContent()
		{
			// Pairs the name with GetIcon, so the label picks up the unavailable icon whenever
			// GetIcon would return it.
			return new GUIContent(this.GetName(), this.GetIcon());
		}

		/// <summary>
		/// Gets the icon.
		/// </summary>
		/// <returns>The icon.</returns>
		public override Texture GetIcon()
		{
			// The leader of the active player group is the combatant being checked. The check runs
			// only when useUnavailableIcon is set, so with the flag off no requirement is
			// evaluated while drawing.
			if (this.useUnavailableIcon && !this.CheckRequirements(ORK.Game.ActiveGroup.Leader))
			{
				// The icon array is indexed by the current language, one IconInfo per language.
				return this.unavailableIcon[ORK.Game.Language].icon;
			}
			// Quests that are available, or that have no unavailable override, use the base class
			// icon.
			return base.GetIcon();
		}

		#endregion

		#region ORK INSPECTOR
		/// <summary>
		/// Index into ORK.QuestTypes. TypeID, ItemTypeID and GetTypeContent all read it.
		/// </summary>
		[ORKEditorHelpAttribute("Quest Type",
			"Select the type of this quest.",
			"")]
		public int questTypeID;
		/// <summary>
		/// Evaluated by GetBuyPrice, which truncates the result to an int and raises negatives to
		/// 0.
		/// </summary>
		[ORKEditorInfoAttribute(
			"Buy Price",
			"The price the quest is sold for in shops.\n" + 
			"The price is always defined in the base currency (i.e. the first currency, index 0).\n" +
			"Can't be below 0.",
			"",
			endFoldout = true)]
		public FloatValue buyPriceValue;
		/// <summary>
		/// Log text values for the add event. The array starts empty, and an empty array means no
		/// log text is learned.
		/// </summary>
		[ORKEditorHelpAttribute("Learn Log Text (Add)",
			"Select the log text that will be learned when this quest is added to the player's quest list.",
			"")]
		[ORKEditorArrayAttribute(
			false, // isVisible
			"Add Log Text (Add)",
			"Adds a log text that will be learned when the quest is added.",
			"", // button text, tooltip
			"Remove",
			"Removes this log text.",
			"", // buttontext, tooltip
			isHorizontal = true)]
		public int[] addLogText;
		[ORKEditorHelpAttribute("Learn Log Text (Finish)",
			"Select the log text that will be learned when this quest is finished.",
			"")]
		[ORKEditorArrayAttribute(
			false, // isVisible
			"Add Log Text (Finish)",
			"Adds a log text that will be learned when the quest is finished.",
			"", // button text, tooltip
			"Remove",
			"Removes this log text.",
			"", // buttontext, tooltip
			isHorizontal = true)]
		public int[] finishLogText;
		[ORKEditorHelpAttribute("Learn Log Text (Fail)",
			"Select the log text that will be learned when this quest failed.",
			"")]
		[ORKEditorArrayAttribute(
			false, // isVisible
			"Add Log Text (Fail)",
			"Adds a log text that will be learned when the quest failed.",
			"", // button text, tooltip
			"Remove",
			"Removes this log text.",
			"", // buttontext, tooltip
			isHorizontal = true)]
		public int[] failLogText;
		/// <summary>
		/// The combatant part of CheckRequirements, and the one checked first.
		/// </summary>
		[ORKEditorInfoAttribute(
			"Availability Requirements",
			"Optionally use status requirements and variable conditions to determine if this quest is available.\n" +
			"Uses the player combatant (i.e. the leader of the player group) for the checks.",
			"")]
		public SimpleCombatantRequirement requirement;
		/// <summary>
		/// The quest condition part of CheckRequirements. It is checked only after the combatant
		/// part has passed.
		/// </summary>
		[ORKEditorInfoAttribute(separator=true,
			endFoldout=true)]
		public QuestCondition questRequirement;
		/// <summary>
		/// GetIcon reads this flag to decide whether to check availability and use unavailableIcon.
		/// </summary>
		[ORKEditorHelpAttribute("Use Unavailable Icon",
			"Use a different icon when the quest is unavailbale due to the quest's conditions.",
			"")]
		[ORKEditorInfoAttribute(
			new string[]{
			"Quest Status Icons",
			"You can optionally override the quest's icon for different states.\n" +
			"These icons (except the unavailable icon) will only be used if the quest has been added to the player's quests, otherwise the quest doesn't have a status.\n" +
			"The unavailable icon is only used when the quest isn't yet added to the player's quest list and the quest's requirements failed.",
			"",
			"Unavailable Icon",
			"Optionally override the quest's icon if the quest is not available due to the quest's requirements.",
			""
		})]
		public bool useUnavailableIcon;
		[ORKEditorHelpAttribute("Use Inactive Icon",
			"Use a different icon when the quest status is inactive.",
			"")]
		[ORKEditorInfoAttribute(
			"Inactive Icon",
			"Optionally override the quest's icon if the quest status is inactive.",
			"")]
		public bool useInactiveIcon;
		[ORKEditorHelpAttribute("Use Active Icon",
			"Use a different icon when the quest status is active.",
			"")]
		[ORKEditorInfoAttribute(
			"Active Icon",
			"Optionally override the quest's icon if the quest status is active.",
			"")]
		public bool useActiveIcon;
		[ORKEditorHelpAttribute("Use Finished Icon",
			"Use a different icon when the quest status is finished.",
			"")]
		[ORKEditorInfoAttribute(
			"Finished Icon",
			"Optionally override the quest's icon if the quest status is finished.",
			"")]
		public bool useFinishedIcon;
		[ORKEditorHelpAttribute("Use Failed Icon",
			"Use a different icon when the quest status is failed.",
			"")]
		[ORKEditorInfoAttribute(
			"Failed Icon",
			"Optionally override the quest's icon if the quest status is failed.",
			"")]
		public bool useFailedIcon;
		/// <summary>
		/// The quest description. The constructors give it one entry per language.
		/// </summary>
		[ORKEditorInfoAttribute(
			"Quest Text",
			"The text explaining the quest.\n" +
			"This text can be displayed in menu screens and dialogues.",
			"",
			endFoldout = true,
			isTextArea = true)]
		[ORKEditorArrayAttribute(
			ORKDataType.String,
			foldout = true,
			languageFoldout = true)]
		public string[] text;
		/// <summary>
		/// The quest's own reward object, created by both constructors.
		/// </summary>
		[ORKEditorInfoAttribute(
			"Rewards",
			"Define the rewards the player receives when finishing this quest.",
			"",
			endFoldout = true)]
		public QuestReward reward;
		/// <summary>
		/// Read by GetPortrait. SetData may replace the whole array from stored data.
		/// </summary>
		[ORKEditorInfoAttribute(
			"Portraits",
			"The quest can display a portrait in menus when it's selected.",
			"",
			endFoldout = true)]
		[ORKEditorArrayAttribute(
			false,
			"Add Portrait",
			"Adds a portrait.",
			"",
			"Remove",
			"Removes this portrait.",
			"",
			isMove = true,
			isCopy = true,
			foldout = true,
			foldoutText=new string[]{
				"Portrait",
				"Define the portrait that will be used.",
				""
			})]
		public TypeImagePortrait[] portrait;
		/// <summary>
		/// Pairs with the layout field further down, whose editor layout attribute names this flag.
		/// </summary>
		[ORKEditorHelpAttribute("Own Layout",
			"This quest overrides the default quest layout (found in the game settings).\n" +
			"The quest layout is used in menus and dialogues to display quest information (e.g. rewards, tasks).",
			"")]
		[ORKEditorInfoAttribute(
			"Quest Layout",
			"A quest can override the default quest layout (found in the game settings).",
			"")]
		public bool ownLayout;
		/// <summary>
		/// Pairs with the notifications field at the end, whose editor layout attribute names this
		/// flag.
		/// </summary>
		[ORKEditorHelpAttribute("Own Notifications",
			"This quest overrides the default quest and task notification settings.",
			"")]
		[ORKEditorInfoAttribute(
			"Notification Settings",
			"A quest can override the default quest and task notification settings (found in the game settings).",
			"")]
		public bool ownNotifications;
		/// <summary>
		/// Each ownConsole flag is named by the editor layout attribute of the matching
		/// ConsoleTextLearning field below: Add with addQuest, Remove with removeQuest, and so on.
		/// </summary>
		[ORKEditorHelpAttribute("Own Add Text",
			"This log overrides the default console add quest text.",
			"")]
		[ORKEditorInfoAttribute(
			"Console Texts",
			"A log can override the default console texts.",
			"")]
		public bool ownConsoleAdd;
		[ORKEditorHelpAttribute("Own Remove Text",
			"This log overrides the default console remove quest text.",
			"")]
		[ORKEditorInfoAttribute(separator=true)]
		public bool ownConsoleRemove;
		[ORKEditorHelpAttribute("Own Inactivate Text",
			"This log overrides the default console inactivate quest text.",
			"")]
		[ORKEditorInfoAttribute(separator=true)]
		public bool ownConsoleInactivate;
		[ORKEditorHelpAttribute("Own Activate Text",
			"This log overrides the default console activate quest text.",
			"")]
		[ORKEditorInfoAttribute(separator=true)]
		public bool ownConsoleActivate;
		[ORKEditorHelpAttribute("Own Finish Text",
			"This log overrides the default console finish quest text.",
			"")]
		[ORKEditorInfoAttribute(separator=true)]
		public bool ownConsoleFinish;
		[ORKEditorHelpAttribute("Own Fail Text",
			"This log overrides the default console fail quest text.",
			"")]
		[ORKEditorInfoAttribute(separator=true)]
		public bool ownConsoleFail;
		/// <summary>
		/// Neither constructor creates this or the other console text objects, so each holds null
		/// until it is assigned after construction.
		/// </summary>
		[ORKEditorInfoAttribute("Add Quest Text",
			"The text displayed for adding a new quest.",
			"", endFoldout = true)]
		[ORKEditorLayoutAttribute("ownConsoleAdd", true, endCheckGroup = true, autoInit = true)]
		public ConsoleTextLearning addQuest;

		[ORKEditorInfoAttribute("Remove Quest Text",
			"The text displayed for removing a quest.",
			"", endFoldout = true)]
		[ORKEditorLayoutAttribute("ownConsoleRemove", true, endCheckGroup = true, autoInit = true)]
		public ConsoleTextLearning removeQuest;

		[ORKEditorInfoAttribute("Inactivate Quest Text",
			"The text displayed for inactivating a quest.",
			"", endFoldout = true)]
		[ORKEditorLayoutAttribute("ownConsoleInactivate", true, endCheckGroup = true, autoInit = true)]
		public ConsoleTextLearning inactivateQuest;

		[ORKEditorInfoAttribute("Activate Quest Text",
			"The text displayed for activating a quest.",
			"", endFoldout = true)]
		[ORKEditorLayoutAttribute("ownConsoleActivate", true, endCheckGroup = true, autoInit = true)]
		public ConsoleTextLearning activateQuest;

		[ORKEditorInfoAttribute("Finish Quest Text",
			"The text displayed for finishing a quest.",
			"", endFoldout = true)]
		[ORKEditorLayoutAttribute("ownConsoleFinish", true, endCheckGroup = true, autoInit = true)]
		public ConsoleTextLearning finishQuest;

		[ORKEditorInfoAttribute("Fail Quest Text",
			"The text displayed for failing a quest.",
			"", endFoldout = true, endFolds = 2)]
		[ORKEditorLayoutAttribute("ownConsoleFail", true, endCheckGroup = true, autoInit = true)]
		public ConsoleTextLearning failQuest;
		#endregion
		#region ORK INSPECTOR (Unavailable Icon)
		/// <summary>
		/// GetIcon indexes this array by ORK.Game.Language, so it needs an entry for each language
		/// index in use. The constructors don't create it.
		/// </summary>
		[ORKEditorHelpAttribute("Unavailable Icon",
			"Select the icon that will be used if the quest is unavailable.",
			"")]
		[ORKEditorInfoAttribute(endFoldout=true)]
		[ORKEditorLayoutAttribute("useUnavailableIcon", true, endCheckGroup=true, autoInit = true, autoLangSize = true)]
		public IconInfo[] unavailableIcon;
		#endregion
		#region ORK INSPECTOR (Inactive Icon)
		/// <summary>
		/// Like the other status icon arrays, this one is not created by the constructors, and its
		/// layout attribute names the matching use flag.
		/// </summary>
		[ORKEditorHelpAttribute("Inactivate Icon",
			"Select the icon that will be used if the quest status is inactive.",
			"")]
		[ORKEditorInfoAttribute(endFoldout=true)]
		[ORKEditorLayoutAttribute("useInactiveIcon", true, endCheckGroup=true, autoInit = true, autoLangSize = true)]
		public IconInfo[] inactiveIcon;
		#endregion
		#region ORK INSPECTOR (Active Icon)
		[ORKEditorHelpAttribute("Activate Icon",
			"Select the icon that will be used if the quest status is active.",
			"")]
		[ORKEditorInfoAttribute(endFoldout=true)]
		[ORKEditorLayoutAttribute("useActiveIcon", true, endCheckGroup=true, autoInit = true, autoLangSize = true)]
		public IconInfo[] activeIcon;
		#endregion
		#region ORK INSPECTOR (Finished Icon)
		[ORKEditorHelpAttribute("Finished Icon",
			"Select the icon that will be used if the quest status is finished.",
			"")]
		[ORKEditorInfoAttribute(endFoldout=true)]
		[ORKEditorLayoutAttribute("useFinishedIcon", true, endCheckGroup=true, autoInit = true, autoLangSize = true)]
		public IconInfo[] finishedIcon;
		#endregion
		#region ORK INSPECTOR (Failed Icon)
		[ORKEditorHelpAttribute("Failed Icon",
			"Select the icon that will be used if the quest status is failed.",
			"")]
		[ORKEditorInfoAttribute(endFoldout=true, endFolds=2)]
		[ORKEditorLayoutAttribute("useFailedIcon", true, endCheckGroup=true, autoInit = true, autoLangSize = true)]
		public IconInfo[] failedIcon;
		#endregion
		#region ORK INSPECTOR (Layout)
		/// <summary>
		/// Not created by the constructors. It pairs with ownLayout through its layout attribute.
		/// </summary>
		[ORKEditorInfoAttribute(separator=true,
			endFoldout=true)]
		[ORKEditorLayoutAttribute("ownLayout", true, endCheckGroup=true, autoInit = true)]
		public QuestLayout layout;
		#endregion
		#region ORK INSPECTOR (Notifications)
		/// <summary>
		/// Not created by the constructors. It pairs with ownNotifications through its layout
		/// attribute.
		/// </summary>
		[ORKEditorInfoAttribute(
			endFoldout=true)]
		[ORKEditorLayoutAttribute("ownNotifications", true, endCheckGroup=true, autoInit = true)]
		public QuestNotificationSettings notifications;
		#endregion
	}
}
