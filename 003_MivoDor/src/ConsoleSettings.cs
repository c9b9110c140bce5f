/*
 * Holds the project's console configuration as public fields: a master switch, line limits and the
 * text placed around each line, then sections for actions, status changes, level ups, learning,
 * inventory and quests. Most sections pair a display flag with one or more ConsoleRange objects
 * and with text objects built from default template strings. Every default comes from a field
 * initializer, and initializers run before the constructor body, so all fields already hold a
 * value when LoadProject is called with the project asset.
 */
namespace MivoDor
{
	/// <summary>
	/// Console settings: whether the console is used, its line limits and the texts of actions,
	/// status changes, level ups, learning, inventory changes and quests.
	/// </summary>
	public class ConsoleSettings : BaseSettings
	{
		/// <summary>
		/// Master switch for the console. Its default of true means a newly created settings object
		/// has the console on until the project data says otherwise.
		/// </summary>
		[ORKEditorHelp("Use Console", "The console is used.", "")]
		[ORKEditorInfo("Base Settings", "The base settings of the console.", "")]
		public bool useConsole = true;

		[ORKEditorHelp("Unity Console", "Console lines are also printed to the Unity console in the editor.", "")]
		public bool unityConsole = false;

		[ORKEditorHelp("Use Combatant Consoles", "Each combatant has its own console.", "")]
		public bool useCombatantConsoles = false;

		[ORKEditorHelp("Max Lines", "The maximum number of lines of the console.", "")]
		public int maxLines = 100;

		/// <summary>
		/// This limit is kept apart from maxLines. With the defaults a combatant console gets 20
		/// lines against 100 for the main console.
		/// </summary>
		[ORKEditorHelp("Max Lines Combatant", "The maximum number of lines of a combatant console.", "")]
		public int maxLinesCombatant = 20;

		[ORKEditorHelp("Auto Remove Lines", "The oldest line is removed after a time.", "")]
		public bool autoRemoveLines = false;

		/// <summary>
		/// Read as seconds per its help text. It is paired with autoRemoveLines, which defaults to
		/// false.
		/// </summary>
		[ORKEditorHelp("Auto Remove Every", "The time in seconds between removing lines.", "")]
		public float autoRemoveEvery = 5f;

		/// <summary>
		/// One entry per language: the array is built from ORK.Languages.Count and an empty string
		/// when the field initializer runs. That happens before LoadProject in the constructor, so
		/// ORK.Languages must already be readable when this object is created.
		/// </summary>
		[ORKEditorHelp("Before Line Text", "The text added before each line.", "")]
		[ORKEditorArray(ORKDataType.Language)]
		public string[] beforeLineText = ArrayHelper.CreateArray<string>(ORK.Languages.Count, "");

		/// <summary>
		/// Built by the same call and at the same moment as beforeLineText, so the two arrays start
		/// with the same length.
		/// </summary>
		[ORKEditorHelp("After Line Text", "The text added after each line.", "")]
		[ORKEditorInfo(endFoldout = true)]
		[ORKEditorArray(ORKDataType.Language)]
		public string[] afterLineText = ArrayHelper.CreateArray<string>(ORK.Languages.Count, "");

		[ORKEditorHelp("Display Actions", "Actions are displayed.", "")]
		[ORKEditorInfo(separator = true, labelText = "Actions")]
		public bool displayActions = true;

		/// <summary>
		/// A new ConsoleRange has useRange set to false, and its InRange then returns true for
		/// every combatant. So by default no action text is held back by distance. Once useRange is
		/// set, texts still pass when the user is null, when there is no active group leader, or
		/// when the user is the leader; only the others are checked against range.
		/// </summary>
		[ORKEditorInfo("Action Range", "Limits action texts to combatants near the player.", "", endFoldout = true)]
		public ConsoleRange actionRange = new ConsoleRange();

		/// <summary>
		/// Chooses between actionTargetNames and the default name list, per the help text.
		/// </summary>
		[ORKEditorHelp("Own Action Target Names", "Action texts use own target names instead of the default name list.", "")]
		public bool ownActionTargetNames = false;

		/// <summary>
		/// Created whatever the flag above is set to, so the field has an instance even while
		/// ownActionTargetNames is off.
		/// </summary>
		[ORKEditorInfo("Action Target Names", "The target names of action texts.", "", endFoldout = true)]
		public CombatantNameList actionTargetNames = new CombatantNameList();

		[ORKEditorInfo("Action Status Value Changes", "The status value changes of action texts.", "", endFoldout = true)]
		public StatusValueChangeDisplay actionStatusValueChanges = new StatusValueChangeDisplay();

		/// <summary>
		/// Ability, item and cast texts come in pairs of the same type that differ only in their
		/// default wording. Per their help texts, actionAbility is the text for using an ability
		/// and actionAddAbility the text for choosing one.
		/// </summary>
		[ORKEditorInfo("Action Ability", "The text of using an ability.", "", endFoldout = true)]
		public ConsoleTextActionPreview actionAbility = new ConsoleTextActionPreview("%un uses %n.");

		[ORKEditorInfo("Action Add Ability", "The text of choosing an ability.", "", endFoldout = true)]
		public ConsoleTextActionPreview actionAddAbility = new ConsoleTextActionPreview("%un will use %n.");

		[ORKEditorInfo("Action Item", "The text of using an item.", "", endFoldout = true)]
		public ConsoleTextActionPreview actionItem = new ConsoleTextActionPreview("%un uses %n.");

		[ORKEditorInfo("Action Add Item", "The text of choosing an item.", "", endFoldout = true)]
		public ConsoleTextActionPreview actionAddItem = new ConsoleTextActionPreview("%un will use %n.");

		[ORKEditorInfo("Action Cast", "The text of casting an ability.", "", endFoldout = true)]
		public ConsoleTextActionPreview actionCast = new ConsoleTextActionPreview("%un casts %n.");

		[ORKEditorInfo("Action Cast Cancel", "The text of canceling a cast.", "", endFoldout = true)]
		public ConsoleTextActionPreview actionCastCancel = new ConsoleTextActionPreview("%un stops casting %n.");

		/// <summary>
		/// Joining a battle uses ConsoleTextActionSimple, not the ConsoleTextActionPreview type of
		/// the ability, item and cast texts above.
		/// </summary>
		[ORKEditorInfo("Action Join Battle", "The text of joining a battle.", "", endFoldout = true)]
		public ConsoleTextActionSimple actionJoinBattle = new ConsoleTextActionSimple("%un joins the battle.");

		[ORKEditorInfo("Action Add Join Battle", "The text of choosing to join a battle.", "", endFoldout = true)]
		public ConsoleTextActionSimple actionAddJoinBattle = new ConsoleTextActionSimple("%un will join the battle.");

		[ORKEditorHelp("Display Status", "Status changes are displayed.", "")]
		[ORKEditorInfo(separator = true, labelText = "Status")]
		public bool displayStatus = true;

		/// <summary>
		/// Same pattern as actionRange. With useRange off by default, status texts of every
		/// combatant pass.
		/// </summary>
		[ORKEditorInfo("Status Range", "Limits status texts to combatants near the player.", "", endFoldout = true)]
		public ConsoleRange statusRange = new ConsoleRange();

		/// <summary>
		/// The set, increase and decrease texts share one type and differ only in the default
		/// string given to the constructor.
		/// </summary>
		[ORKEditorInfo("Status Set Status Value", "The text of setting a status value.", "", endFoldout = true)]
		public ConsoleTextStatusValue statusSetSV = new ConsoleTextStatusValue("%un: %n set to %.");

		[ORKEditorInfo("Status Increase Status Value", "The text of increasing a status value.", "", endFoldout = true)]
		public ConsoleTextStatusValue statusIncreaseSV = new ConsoleTextStatusValue("%un: %n increased by %.");

		[ORKEditorInfo("Status Decrease Status Value", "The text of decreasing a status value.", "", endFoldout = true)]
		public ConsoleTextStatusValue statusDecreaseSV = new ConsoleTextStatusValue("%un: %n decreased by %.");

		[ORKEditorInfo("Status Apply Effect", "The text of applying a status effect.", "", endFoldout = true)]
		public ConsoleTextStatusEffect statusApplyEffect = new ConsoleTextStatusEffect("%un is affected by %n.");

		/// <summary>
		/// The miss text's default names the tokens in the reverse order of statusApplyEffect, with
		/// %n first and %un second.
		/// </summary>
		[ORKEditorInfo("Status Miss Effect", "The text of a missed status effect.", "", endFoldout = true)]
		public ConsoleTextStatusEffect statusMissEffect = new ConsoleTextStatusEffect("%n misses %un.");

		[ORKEditorInfo("Status Remove Effect", "The text of removing a status effect.", "", endFoldout = true)]
		public ConsoleTextStatusEffect statusRemoveEffect = new ConsoleTextStatusEffect("%n is removed from %un.");

		[ORKEditorHelp("Display Level Up", "Level ups are displayed.", "")]
		[ORKEditorInfo(separator = true, labelText = "Level Up")]
		public bool displayLevelUp = true;

		/// <summary>
		/// Level up texts get their own range, independent of the action and status ranges.
		/// </summary>
		[ORKEditorInfo("Level Up Range", "Limits level up texts to combatants near the player.", "", endFoldout = true)]
		public ConsoleRange levelUpRange = new ConsoleRange();

		/// <summary>
		/// All four level up texts share ConsoleTextLevelUp and start with the same default string.
		/// Only the kind of level up each one is used for tells them apart.
		/// </summary>
		[ORKEditorInfo("Level Up Class", "The text of a class level up.", "", endFoldout = true)]
		public ConsoleTextLevelUp levelUpClass = new ConsoleTextLevelUp("%un: %n reached level %.");

		[ORKEditorInfo("Level Up Ability", "The text of an ability level up.", "", endFoldout = true)]
		public ConsoleTextLevelUp levelUpAbility = new ConsoleTextLevelUp("%un: %n reached level %.");

		[ORKEditorInfo("Level Up Weapon", "The text of a weapon level up.", "", endFoldout = true)]
		public ConsoleTextLevelUp levelUpWeapon = new ConsoleTextLevelUp("%un: %n reached level %.");

		[ORKEditorInfo("Level Up Armor", "The text of an armor level up.", "", endFoldout = true)]
		public ConsoleTextLevelUp levelUpArmor = new ConsoleTextLevelUp("%un: %n reached level %.");

		[ORKEditorHelp("Display Learning", "Learning is displayed.", "")]
		[ORKEditorInfo(separator = true, labelText = "Learning")]
		public bool displayLearning = true;

		/// <summary>
		/// Unlike the other sections, learning and forgetting each have their own flag and, below,
		/// their own range. Either one can be shown or limited without the other.
		/// </summary>
		[ORKEditorHelp("Display Forgetting", "Forgetting is displayed.", "")]
		public bool displayForgetting = true;

		[ORKEditorInfo("Learning Range", "Limits learning texts to combatants near the player.", "", endFoldout = true)]
		public ConsoleRange learningRange = new ConsoleRange();

		[ORKEditorInfo("Forgetting Range", "Limits forgetting texts to combatants near the player.", "", endFoldout = true)]
		public ConsoleRange forgettingRange = new ConsoleRange();

		[ORKEditorInfo("Learn Crafting Recipe", "The text of learning a crafting recipe.", "", endFoldout = true)]
		public ConsoleTextCrafting learnCraftingRecipe = new ConsoleTextCrafting("%un learned %n.");

		[ORKEditorInfo("Forget Crafting Recipe", "The text of forgetting a crafting recipe.", "", endFoldout = true)]
		public ConsoleTextCrafting forgetCraftingRecipe = new ConsoleTextCrafting("%un forgot %n.");

		/// <summary>
		/// Log texts use ConsoleTextLearning, the same type the quest texts further down use. None
		/// of their defaults contain the %un token.
		/// </summary>
		[ORKEditorInfo("Learn Log", "The text of learning a log.", "", endFoldout = true)]
		public ConsoleTextLearning learnLog = new ConsoleTextLearning("Learned %n.");

		[ORKEditorInfo("Learn Log Update", "The text of learning a log text.", "", endFoldout = true)]
		public ConsoleTextLearning learnLogUpdate = new ConsoleTextLearning("%n updated.");

		[ORKEditorInfo("Forget Log", "The text of forgetting a log.", "", endFoldout = true)]
		public ConsoleTextLearning forgetLog = new ConsoleTextLearning("Forgot %n.");

		[ORKEditorInfo("Forget Log Update", "The text of forgetting a log text.", "", endFoldout = true)]
		public ConsoleTextLearning forgetLogUpdate = new ConsoleTextLearning("%n updated.");

		/// <summary>
		/// This flag opens the inventory section. The AI and durability fields that follow carry no
		/// separator or label of their own.
		/// </summary>
		[ORKEditorHelp("Display Inventory", "Inventory changes are displayed.", "")]
		[ORKEditorInfo(separator = true, labelText = "Inventory")]
		public bool displayInventory = true;

		[ORKEditorInfo("Inventory Add Item", "The text of adding an item.", "", endFoldout = true)]
		public ConsoleTextInventory inventoryAddItem = new ConsoleTextInventory("%un obtained % %n.");

		[ORKEditorInfo("Inventory Remove Item", "The text of removing an item.", "", endFoldout = true)]
		public ConsoleTextInventory inventoryRemoveItem = new ConsoleTextInventory("%un lost % %n.");

		[ORKEditorInfo("Inventory Add Weapon", "The text of adding a weapon.", "", endFoldout = true)]
		public ConsoleTextInventory inventoryAddWeapon = new ConsoleTextInventory("%un obtained % %n.");

		[ORKEditorInfo("Inventory Remove Weapon", "The text of removing a weapon.", "", endFoldout = true)]
		public ConsoleTextInventory inventoryRemoveWeapon = new ConsoleTextInventory("%un lost % %n.");

		[ORKEditorInfo("Inventory Add Armor", "The text of adding an armor.", "", endFoldout = true)]
		public ConsoleTextInventory inventoryAddArmor = new ConsoleTextInventory("%un obtained % %n.");

		[ORKEditorInfo("Inventory Remove Armor", "The text of removing an armor.", "", endFoldout = true)]
		public ConsoleTextInventory inventoryRemoveArmor = new ConsoleTextInventory("%un lost % %n.");

		/// <summary>
		/// The currency entries follow the add and remove pairing of items, weapons and armors,
		/// plus a third text for setting money.
		/// </summary>
		[ORKEditorInfo("Inventory Add Currency", "The text of adding money.", "", endFoldout = true)]
		public ConsoleTextInventory inventoryAddCurrency = new ConsoleTextInventory("%un obtained % %n.");

		[ORKEditorInfo("Inventory Remove Currency", "The text of removing money.", "", endFoldout = true)]
		public ConsoleTextInventory inventoryRemoveCurrency = new ConsoleTextInventory("%un lost % %n.");

		[ORKEditorInfo("Inventory Set Currency", "The text of setting money.", "", endFoldout = true)]
		public ConsoleTextInventory inventorySetCurrency = new ConsoleTextInventory("%un has % %n.");

		/// <summary>
		/// The AI behaviour and ruleset texts share ConsoleTextAI. Their defaults, unlike the
		/// inventory ones above, contain no %un token.
		/// </summary>
		[ORKEditorInfo("Ai Behaviour Add", "The text of adding an AI behaviour.", "", endFoldout = true)]
		public ConsoleTextAI aiBehaviourAdd = new ConsoleTextAI("Obtained % %n.");

		[ORKEditorInfo("Ai Behaviour Remove", "The text of removing an AI behaviour.", "", endFoldout = true)]
		public ConsoleTextAI aiBehaviourRemove = new ConsoleTextAI("Lost % %n.");

		[ORKEditorInfo("Ai Ruleset Add", "The text of adding an AI ruleset.", "", endFoldout = true)]
		public ConsoleTextAI aiRulesetAdd = new ConsoleTextAI("Obtained % %n.");

		[ORKEditorInfo("Ai Ruleset Remove", "The text of removing an AI ruleset.", "", endFoldout = true)]
		public ConsoleTextAI aiRulesetRemove = new ConsoleTextAI("Lost % %n.");

		/// <summary>
		/// Each durability text exists once for weapons and once for armors. The outworn defaults
		/// contain no bare % token, unlike the increase and decrease defaults.
		/// </summary>
		[ORKEditorInfo("Durability Increase Weapon", "The text of increasing weapon durability.", "", endFoldout = true)]
		public ConsoleTextDurability durabilityIncreaseWeapon = new ConsoleTextDurability("%un: %n durability increased to %.");

		[ORKEditorInfo("Durability Decrease Weapon", "The text of decreasing weapon durability.", "", endFoldout = true)]
		public ConsoleTextDurability durabilityDecreaseWeapon = new ConsoleTextDurability("%un: %n durability decreased to %.");

		[ORKEditorInfo("Durability Outworn Weapon", "The text of an outworn weapon.", "", endFoldout = true)]
		public ConsoleTextDurability durabilityOutwornWeapon = new ConsoleTextDurability("%un: %n is outworn.");

		[ORKEditorInfo("Durability Increase Armor", "The text of increasing armor durability.", "", endFoldout = true)]
		public ConsoleTextDurability durabilityIncreaseArmor = new ConsoleTextDurability("%un: %n durability increased to %.");

		[ORKEditorInfo("Durability Decrease Armor", "The text of decreasing armor durability.", "", endFoldout = true)]
		public ConsoleTextDurability durabilityDecreaseArmor = new ConsoleTextDurability("%un: %n durability decreased to %.");

		[ORKEditorInfo("Durability Outworn Armor", "The text of an outworn armor.", "", endFoldout = true)]
		public ConsoleTextDurability durabilityOutwornArmor = new ConsoleTextDurability("%un: %n is outworn.");

		/// <summary>
		/// The quest section has a display flag but no ConsoleRange field, as is also the case for
		/// inventory.
		/// </summary>
		[ORKEditorHelp("Display Quests", "Quest changes are displayed.", "")]
		[ORKEditorInfo(separator = true, labelText = "Quests")]
		public bool displayQuests = true;

		/// <summary>
		/// Defaults to false. With the default settings, the tasks of a new quest are not displayed
		/// per the help text.
		/// </summary>
		[ORKEditorHelp("Display Initial Tasks", "The tasks of a new quest are displayed.", "")]
		public bool displayInitialTasks = false;

		/// <summary>
		/// Quest and task texts reuse ConsoleTextLearning. Each state change has its own instance,
		/// built from its own default string.
		/// </summary>
		[ORKEditorInfo("Add Quest", "The text of adding a quest.", "", endFoldout = true)]
		public ConsoleTextLearning addQuest = new ConsoleTextLearning("Quest added: %n");

		[ORKEditorInfo("Remove Quest", "The text of removing a quest.", "", endFoldout = true)]
		public ConsoleTextLearning removeQuest = new ConsoleTextLearning("Quest removed: %n");

		[ORKEditorInfo("Activate Quest", "The text of activating a quest.", "", endFoldout = true)]
		public ConsoleTextLearning activateQuest = new ConsoleTextLearning("Quest activated: %n");

		[ORKEditorInfo("Inactivate Quest", "The text of inactivating a quest.", "", endFoldout = true)]
		public ConsoleTextLearning inactivateQuest = new ConsoleTextLearning("Quest inactivated: %n");

		[ORKEditorInfo("Finish Quest", "The text of finishing a quest.", "", endFoldout = true)]
		public ConsoleTextLearning finishQuest = new ConsoleTextLearning("Quest finished: %n");

		[ORKEditorInfo("Fail Quest", "The text of failing a quest.", "", endFoldout = true)]
		public ConsoleTextLearning failQuest = new ConsoleTextLearning("Quest failed: %n");

		[ORKEditorInfo("Activate Task", "The text of activating a task.", "", endFoldout = true)]
		public ConsoleTextLearning activateTask = new ConsoleTextLearning("Task activated: %n");

		[ORKEditorInfo("Inactivate Task", "The text of inactivating a task.", "", endFoldout = true)]
		public ConsoleTextLearning inactivateTask = new ConsoleTextLearning("Task inactivated: %n");

		[ORKEditorInfo("Finish Task", "The text of finishing a task.", "", endFoldout = true)]
		public ConsoleTextLearning finishTask = new ConsoleTextLearning("Task finished: %n");

		[ORKEditorInfo("Fail Task", "The text of failing a task.", "", endFoldout = true)]
		public ConsoleTextLearning failTask = new ConsoleTextLearning("Task failed: %n");

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.ConsoleSettings"/> class.
		/// </summary>
		/// <param name="project">Project.</param>
		public ConsoleSettings(ORKProjectAsset project)
		{
			// Runs after every field initializer, so the project data is read into an object whose
			// defaults are already in place. Unlike the combatant and combatant type settings
			// constructors, no SetRealIDs call follows here.
			this.LoadProject(project);
		}

		/// <summary>
		/// Gets the filename.
		/// </summary>
		public override string FILENAME
		{
			get
			{
				// Fixed name for this settings data, returned the same way the combatant and
				// combatant type settings return "combatants" and "combatantTypes".
				return "consoleSettings";
			}
		}
	}
}
