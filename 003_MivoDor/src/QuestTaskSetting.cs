/*
 * Holds the editable data of one task within a quest: its status icons, its optional quest text
 * update, its reward, and a set of requirements, game events and log texts for each of activation,
 * finishing and failing. questID names the owning quest and also serves as the task's content
 * type, so type lookups resolve to that quest in ORK.Quests. Both constructors set the same
 * defaults and create the four game event sources. SetData then upgrades those sources from the
 * loaded data after the base class has read it, which is why they must exist before SetData runs.
 */
using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// Serializable class, which defines the setting of a quest task.
	/// </summary>
	public class QuestTaskSetting : BaseLanguageData, IContent, IContentSimple
	{
		/// <summary>
		/// Creates a new instance of the quest task setting class.
		/// </summary>
		public QuestTaskSetting() : base()
		{
			// Defaults shared with the named constructor below. Any change here needs the same
			// change there.
			this.questID = 0;
			// Empty arrays rather than null, so a new task has no navigation markers and no log
			// texts, and loops over them do nothing.
			this.navigationMarker = new NavigationMarker[0];
			// All status icon flags start off, and the icon arrays further down are not created
			// here.
			this.useInactiveIcon = false;
			this.useActiveIcon = false;
			this.useFinishedIcon = false;
			this.useFailedIcon = false;
			// The task starts without a quest text update and without replacement. The text array
			// itself is not created by either constructor.
			this.updateText = false;
			this.replaceTexts = false;
			// Each task gets its own reward object, separate from the quest's reward.
			this.reward = new QuestReward();
			// All auto and quest-link flags (autoActivate, autoFinish, finishQuest, autoFail,
			// failQuest) start off.
			this.autoActivate = false;
			// All four event sources are created here because SetData calls Upgrade on them.
			// Without one of these lines, SetData would throw a NullReferenceException for that
			// field.
			this.activateGameEvent = new AssetSource<ORKGameEvent>();
			this.inactivateGameEvent = new AssetSource<ORKGameEvent>();
			this.activateLogText = new int[0];
			// Activation, finishing and failing each get their own requirements object, so editing
			// one set leaves the others unchanged.
			this.activateRequirements = new QuestTaskRequirements();
			this.autoFinish = false;
			this.finishQuest = false;
			this.finishGameEvent = new AssetSource<ORKGameEvent>();
			this.finishLogText = new int[0];
			this.finishRequirements = new QuestTaskRequirements();
			this.autoFail = false;
			this.failQuest = false;
			this.failGameEvent = new AssetSource<ORKGameEvent>();
			this.failLogText = new int[0];
			this.failRequirements = new QuestTaskRequirements();
			// Console overrides start off, and the matching ConsoleTextLearning objects stay null
			// until they are assigned after construction.
			this.ownConsoleInactivate = false;
			this.ownConsoleActivate = false;
			this.ownConsoleFinish = false;
			this.ownConsoleFail = false;
		}
		/// <summary>
		/// Creates a new instance of the quest task setting class.
		/// </summary>
		/// <param name="name">Quest task setting name.</param>
		public QuestTaskSetting(string name) : base(name)
		{			
			// Same defaults as the parameterless constructor. The only difference is that the name
			// is passed to the base class.
			this.questID = 0;
			this.navigationMarker = new NavigationMarker[0];
			this.useInactiveIcon = false;
			this.useActiveIcon = false;
			this.useFinishedIcon = false;
			this.useFailedIcon = false;
			this.updateText = false;
			this.replaceTexts = false;
			this.reward = new QuestReward();
			this.autoActivate = false;
			// Created here for the same reason as in the parameterless constructor: SetData calls
			// Upgrade on each event source.
			this.activateGameEvent = new AssetSource<ORKGameEvent>();
			this.inactivateGameEvent = new AssetSource<ORKGameEvent>();
			this.activateLogText = new int[0];
			this.activateRequirements = new QuestTaskRequirements();
			this.autoFinish = false;
			this.finishQuest = false;
			this.finishGameEvent = new AssetSource<ORKGameEvent>();
			this.finishLogText = new int[0];
			this.finishRequirements = new QuestTaskRequirements();
			this.autoFail = false;
			this.failQuest = false;
			this.failGameEvent = new AssetSource<ORKGameEvent>();
			this.failLogText = new int[0];
			this.failRequirements = new QuestTaskRequirements();
			this.ownConsoleInactivate = false;
			this.ownConsoleActivate = false;
			this.ownConsoleFinish = false;
			this.ownConsoleFail = false;
		}

		public override void SetData (DataObject data)
		{
			// The base data is read first. Each event source then upgrades itself from the same
			// data object, under a key equal to its field name.
			base.SetData (data);
			this.activateGameEvent.Upgrade(data, "activateGameEvent");
			this.inactivateGameEvent.Upgrade(data, "inactivateGameEvent");
			this.finishGameEvent.Upgrade(data, "finishGameEvent");
			this.failGameEvent.Upgrade(data, "failGameEvent");
		}

		public override string GetIconTextCode()
		{
			// Same pattern as the quest version, but with the task icon text code. For realID 3
			// the result ends in 3#.
			return TextCode.QuestTaskIcon + this.realID + "#";
		}

		#region IContentSimple implementation

		/// <summary>
		/// Gets the content type ID.
		/// </summary>
		/// <value>The content type ID.</value>
		public int TypeID
		{
			get
			{
				// A task's type is the quest it belongs to, not a quest type, so grouping by
				// TypeID groups tasks by quest.
				return this.questID;
			}
		}

		/// <summary>
		/// Gets the content's type.
		/// </summary>
		/// <returns>The type.</returns>
		public IContentSimple GetTypeContent()
		{
			// Resolves questID through ORK.Quests, so the type content of a task is its owning
			// quest.
			return ORK.Quests.Get(this.questID);
		}

		/// <summary>
		/// Gets the content's information.
		/// </summary>
		/// <returns>The info.</returns>
		/// <param name="c">Combatant that is selecting/using this content.</param>
		public string GetInfo(Combatant c)
		{
			// Tasks give no extra info text, whatever combatant is passed.
			return "";
		}

		#endregion

		#region ORK INSPECTOR
		/// <summary>
		/// Index into ORK.Quests, read by TypeID and GetTypeContent. It defaults to 0, the first
		/// entry.
		/// </summary>
		[ORKEditorHelpAttribute("Quest",
			"Select the quest this task belongs to.",
			"")]
		public int questID;
		/// <summary>
		/// The task's navigation markers. The array starts empty and is never null after
		/// construction.
		/// </summary>
		[ORKEditorInfoAttribute(endFoldout=true,
			separator = true,
			labelText = "Navigation Markers")]
		[ORKEditorArrayAttribute(
			false,
			"Add Navigation Marker",
			"Adds a navigation marker to this task.\n" +
			"Navigation markers are used by 'Navigation' type HUDs to display important positions in the game.",
			"",
			"Remove",
			"Removes this navigation marker.",
			"",
			isCopy = true,
			isMove = true,
			foldout=true,
			foldoutText=new string[]{
				"Navigation Marker",
				"Define the type, position or object used by the navigation marker." +
				"Navigation markers are used by 'Navigation' type HUDs to display important positions in the game.",
				""
			})]
		public NavigationMarker[] navigationMarker;
		/// <summary>
		/// This class doesn't read any of the status icon flags itself. Each one is named by the
		/// layout attribute of the matching icon array further down.
		/// </summary>
		[ORKEditorHelpAttribute("Use Inactive Icon",
			"Use a different icon when the task status is inactive.",
			"")]
		[ORKEditorInfoAttribute(
			new string[]{
			"Task Status Icons",
			"You can optionally override the task's icon for different states.\n" +
			"These icons will only be used if the quest has been added to the player's quests, otherwise the task doesn't have a status.",
			"",
			"Inactive Icon",
			"Optionally override the task's icon if the task status is inactive.",
			""
		})]
		public bool useInactiveIcon;
		[ORKEditorHelpAttribute("Use Active Icon",
			"Use a different icon when the task status is active.",
			"")]
		[ORKEditorInfoAttribute(
			"Active Icon",
			"Optionally override the task's icon if the task status is active.",
			"")]
		public bool useActiveIcon;
		[ORKEditorHelpAttribute("Use Finished Icon",
			"Use a different icon when the task status is finished.",
			"")]
		[ORKEditorInfoAttribute(
			"Finished Icon",
			"Optionally override the task's icon if the task status is finished.",
			"")]
		public bool useFinishedIcon;
		[ORKEditorHelpAttribute("Use Failed Icon",
			"Use a different icon when the task status is failed.",
			"")]
		[ORKEditorInfoAttribute(
			"Failed Icon",
			"Optionally override the task's icon if the task status is failed.",
			"")]
		public bool useFailedIcon;
		/// <summary>
		/// The replaceTexts flag and the text array below belong to this flag's editor group. The
		/// text array's layout attribute closes that group.
		/// </summary>
		[ORKEditorHelpAttribute("Update Quest Text",
			"The quest's text will be updated by this task.\n" +
			"The text is only updated when this task is active, finished or failed.",
			"")]
		[ORKEditorInfoAttribute(
			"Quest Text",
			"The text explaining the quest can be updated or replaced by a task.\n" +
			"Updating the quest's text will use all active, finished or failed tasks - in order of their ID/index.",
			"")]
		public bool updateText;
		/// <summary>
		/// Its layout attribute names updateText, so it only has meaning together with that flag.
		/// </summary>
		[ORKEditorHelpAttribute("Replace Text",
			"This task's text replaces previous quest/task texts (i.e. the quest's text and texts from tasks with a lower index than this one).\n" +
			"If disabled, the task's text will be displayed after the quest's text and previous task texts.",
			"")]
		[ORKEditorLayoutAttribute("updateText", true)]
		public bool replaceTexts;
		/// <summary>
		/// Unlike a quest's text, neither constructor creates this array, so it holds null until it
		/// is set after construction.
		/// </summary>
		[ORKEditorInfoAttribute(endFoldout=true,
			isTextArea = true)]
		[ORKEditorArrayAttribute(
			ORKDataType.String,
			foldout=true,
			languageFoldout=true)]
		[ORKEditorLayoutAttribute(endCheckGroup=true, autoInit=true, autoLangSize=true)]
		public string[] text;
		/// <summary>
		/// Created by both constructors. It is separate from the owning quest's reward.
		/// </summary>
		[ORKEditorInfoAttribute(
			"Rewards",
			"Define the rewards the player receives when finishing this task.",
			"",
			endFoldout=true)]
		public QuestReward reward;
		/// <summary>
		/// Goes with activateRequirements. Both are false or empty after construction.
		/// </summary>
		[ORKEditorHelpAttribute("Auto Activate",
			"The quest task will automatically activate when this requirements are valid.\n" +
			"If disabled, the task can only be activated using the event system.\n" +
			"If you want a task to be automatically active when a quest starts, enable this setting and don't add any requirements.",
			"")]
		[ORKEditorInfoAttribute(
			"Activate Requirements",
			"Define the requirements that must be met for this task to be active/available.\n" +
			"E.g. the task can be made available once a different task has been finished.\n" +
			"If no requirements have been added, the task will be available once its quest has been learned.",
			"")]
		public bool autoActivate;
		/// <summary>
		/// Each game event field is an asset source created by the constructors and upgraded by
		/// SetData under a key equal to its field name.
		/// </summary>
		[ORKEditorHelpAttribute("Activate Game Event",
			"Select a game event that will be started when the quest task is activated.\n" +
			"Uses the player as starting object.",
			"")]
		[ORKEditorInfoAttribute(separator=true)]
		public AssetSource<ORKGameEvent> activateGameEvent;
		/// <summary>
		/// Inactivation has a game event and a console text, but no log text array or requirements
		/// object of its own.
		/// </summary>
		[ORKEditorHelpAttribute("Inactivate Game Event",
			"Select a game event that will be started when the quest task is inactivated.\n" +
			"Uses the player as starting object.",
			"")]
		public AssetSource<ORKGameEvent> inactivateGameEvent;
		/// <summary>
		/// Log text values for activation. The array starts empty.
		/// </summary>
		[ORKEditorHelpAttribute("Learn Log Text",
			"Select the log text that will be learned when this quest task is activated.",
			"")]
		[ORKEditorArrayAttribute(
			false, // isVisible
			"Add Log Text",
			"Adds a log text that will be learned when the quest task is activated.",
			"", // button text, tooltip
			"Remove",
			"Removes this log text.",
			"", // buttontext, tooltip
			isHorizontal = true)]
		public int[] activateLogText;
		/// <summary>
		/// The requirements for activation, a separate object from the finish and fail
		/// requirements.
		/// </summary>
		[ORKEditorInfoAttribute(endFoldout=true)]
		public QuestTaskRequirements activateRequirements;
		[ORKEditorHelpAttribute("Auto Finish",
			"The quest task will automatically finish when this requirements are valid.\n" +
			"If disabled, the task can only be finished using the event system.",
			"")]
		[ORKEditorInfoAttribute(
			"Finish Requirements",
			"Define the requirements that must be met for this task to be finished.\n" +
			"E.g. the task can be finished once a defined quantity of enemies has been killed.",
			"")]
		public bool autoFinish;
		/// <summary>
		/// Links this task's finish to the quest named by questID.
		/// </summary>
		[ORKEditorHelpAttribute("Finish Quest",
			"The quest will automatically finish if this task is finished.",
			"")]
		public bool finishQuest;
		[ORKEditorHelpAttribute("Finish Game Event",
			"Select a game event that will be started when the quest task is finished.\n" +
			"Uses the player as starting object.",
			"")]
		[ORKEditorInfoAttribute(separator=true)]
		public AssetSource<ORKGameEvent> finishGameEvent;
		[ORKEditorHelpAttribute("Learn Log Text",
			"Select the log text that will be learned when this quest task is finished.",
			"")]
		[ORKEditorArrayAttribute(
			false, // isVisible
			"Add Log Text",
			"Adds a log text that will be learned when the quest task is finished.",
			"", // button text, tooltip
			"Remove",
			"Removes this log text.",
			"", // buttontext, tooltip
			isHorizontal = true)]
		public int[] finishLogText;
		/// <summary>
		/// The requirements for finishing, created by both constructors.
		/// </summary>
		[ORKEditorInfoAttribute(endFoldout=true)]
		public QuestTaskRequirements finishRequirements;
		[ORKEditorHelpAttribute("Auto Fail",
			"The quest task will automatically fail when this requirements are valid.\n" +
			"If disabled, the task only fail using the event system.",
			"")]
		[ORKEditorInfoAttribute(
			"Fail Requirements",
			"Define the requirements that must be met for this task to fail.\n" +
			"E.g. the task can fail once another task is finished.",
			"")]
		public bool autoFail;
		/// <summary>
		/// Links this task's failure to the quest named by questID.
		/// </summary>
		[ORKEditorHelpAttribute("Fail Quest",
			"The quest will automatically fail if this task fails.\n" +
			"If disabled, the quest can still be finished.",
			"")]
		public bool failQuest;
		[ORKEditorHelpAttribute("Fail Game Event",
			"Select a game event that will be started when the quest task failed.\n" +
			"Uses the player as starting object.",
			"")]
		[ORKEditorInfoAttribute(separator=true)]
		public AssetSource<ORKGameEvent> failGameEvent;
		[ORKEditorHelpAttribute("Learn Log Text",
			"Select the log text that will be learned when this quest task failed.",
			"")]
		[ORKEditorArrayAttribute(
			false, // isVisible
			"Add Log Text",
			"Adds a log text that will be learned when the quest task failed.",
			"", // button text, tooltip
			"Remove",
			"Removes this log text.",
			"", // buttontext, tooltip
			isHorizontal = true)]
		public int[] failLogText;
		/// <summary>
		/// The requirements for failing, created by both constructors.
		/// </summary>
		[ORKEditorInfoAttribute(endFoldout=true)]
		public QuestTaskRequirements failRequirements;
		/// <summary>
		/// Each of these four flags is named by the layout attribute of one ConsoleTextLearning
		/// field near the end of the class.
		/// </summary>
		[ORKEditorHelpAttribute("Own Inactivate Text",
			"This log text overrides the default console inactivate task text.",
			"")]
		[ORKEditorInfoAttribute(
			"Console Texts",
			"A log text can override the default console texts.",
			"")]
		public bool ownConsoleInactivate;
		[ORKEditorHelpAttribute("Own Activate Text",
			"This log text overrides the default console activate task text.",
			"")]
		[ORKEditorInfoAttribute(separator=true)]
		public bool ownConsoleActivate;
		[ORKEditorHelpAttribute("Own Finish Text",
			"This log overrides the default console finish task text.",
			"")]
		[ORKEditorInfoAttribute(separator=true)]
		public bool ownConsoleFinish;
		[ORKEditorHelpAttribute("Own Fail Text",
			"This log overrides the default console fail task text.",
			"")]
		[ORKEditorInfoAttribute(separator=true)]
		public bool ownConsoleFail;
		#endregion
		#region ORK INSPECTOR (Inactive Icon)
		/// <summary>
		/// The icon arrays are not created by the constructors. Each one's layout attribute names
		/// its matching use flag.
		/// </summary>
		[ORKEditorHelpAttribute("Inactivate Icon",
			"Select the icon that will be used if the task status is inactive.",
			"")]
		[ORKEditorInfoAttribute(endFoldout=true)]
		[ORKEditorLayoutAttribute("useInactiveIcon", true, endCheckGroup=true, autoInit = true, autoLangSize = true)]
		public IconInfo[] inactiveIcon;
		#endregion
		#region ORK INSPECTOR (Active Icon)
		[ORKEditorHelpAttribute("Activate Icon",
			"Select the icon that will be used if the task status is active.",
			"")]
		[ORKEditorInfoAttribute(endFoldout=true)]
		[ORKEditorLayoutAttribute("useActiveIcon", true, endCheckGroup=true, autoInit = true, autoLangSize = true)]
		public IconInfo[] activeIcon;
		#endregion
		#region ORK INSPECTOR (Finished Icon)
		[ORKEditorHelpAttribute("Finished Icon",
			"Select the icon that will be used if the task status is finished.",
			"")]
		[ORKEditorInfoAttribute(endFoldout=true)]
		[ORKEditorLayoutAttribute("useFinishedIcon", true, endCheckGroup=true, autoInit = true, autoLangSize = true)]
		public IconInfo[] finishedIcon;
		#endregion
		#region ORK INSPECTOR (Failed Icon)
		[ORKEditorHelpAttribute("Failed Icon",
			"Select the icon that will be used if the task status is failed.",
			"")]
		[ORKEditorInfoAttribute(endFoldout=true, endFolds=2)]
		[ORKEditorLayoutAttribute("useFailedIcon", true, endCheckGroup=true, autoInit = true, autoLangSize = true)]
		public IconInfo[] failedIcon;
		#endregion
		#region ORK INSPECTOR (Inactivate Task Text)
		/// <summary>
		/// The console text objects are not created by the constructors, so each holds null until
		/// it is assigned after construction.
		/// </summary>
		[ORKEditorInfoAttribute("Inactivate Task Text",
			"The text displayed for inactivating a task.",
			"", endFoldout = true)]
		[ORKEditorLayoutAttribute("ownConsoleInactivate", true, endCheckGroup = true, autoInit = true)]
		public ConsoleTextLearning inactivateTask;
		#endregion
		#region ORK INSPECTOR (Activate Task text)
		[ORKEditorInfoAttribute("Activate Task Text",
			"The text displayed for activating a task.",
			"", endFoldout = true)]
		[ORKEditorLayoutAttribute("ownConsoleActivate", true, endCheckGroup = true, autoInit = true)]
		public ConsoleTextLearning activateTask;
		#endregion
		#region ORK INSPECTOR (Finish Task Text)
		[ORKEditorInfoAttribute("Finish Task Text",
			"The text displayed for finishing a task.",
			"", endFoldout = true)]
		[ORKEditorLayoutAttribute("ownConsoleFinish", true, endCheckGroup = true, autoInit = true)]
		public ConsoleTextLearning finishTask;
		#endregion
		#region ORK INSPECTOR (Fail Task Text)
		[ORKEditorInfoAttribute("Fail Task Text",
			"The text displayed for failing a task.",
			"", endFoldout = true, endFolds = 2)]
		[ORKEditorLayoutAttribute("ownConsoleFail", true, endCheckGroup = true, autoInit = true)]
		public ConsoleTextLearning failTask;
		#endregion
	}
}
