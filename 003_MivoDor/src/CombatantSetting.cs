using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// The settings of a combatant: type, start level and class, status development, abilities,
	/// equipment, inventory, AI, loot and display.
	/// </summary>
	public class CombatantSetting : BaseLanguageData, IContent, IContentSimple
	{
		/// <summary>
		/// The combatant type.
		/// </summary>
		[ORKEditorHelp("Combatant Type", "Select the type of this combatant.", "")]
		[ORKEditorInfo("Base Settings", "Define the base settings of this combatant.", "", dataType = ORKDataType.CombatantTypes)]
		public int typeID = 0;

		/// <summary>
		/// The combatant is AI controlled, also as a member of the player group.
		/// </summary>
		[ORKEditorHelp("AI Controlled", "The combatant is controlled by its AI, also as a member of the player group.", "")]
		public bool aiControlled = false;

		/// <summary>
		/// The item type used when the combatant is sold in shops.
		/// </summary>
		[ORKEditorHelp("Item Type", "The item type used when the combatant is sold in shops.", "")]
		[ORKEditorInfo(dataType = ORKDataType.ItemType)]
		public int itemType = 0;

		/// <summary>
		/// The price of the combatant in shops.
		/// </summary>
		[ORKEditorInfo("Price Settings", "The price of this combatant in shops.", "", endFoldout = true)]
		public PriceSettings price = new PriceSettings();

		/// <summary>
		/// The inventory space the combatant adds.
		/// </summary>
		[ORKEditorHelp("Inventory Space", "The inventory space this combatant adds.", "")]
		[ORKEditorLimit(0.0f, false)]
		public float inventorySpace = 100;

		/// <summary>
		/// The control maps used while the combatant is the player.
		/// </summary>
		[ORKEditorHelp("Control Map", "Select a control map used while this combatant is the player.", "")]
		[ORKEditorInfo(dataType = ORKDataType.ControlMaps, endFoldout = true)]
		public int[] controlMapID = new int[0];

		/// <summary>
		/// The start level.
		/// </summary>
		[ORKEditorHelp("Start Level", "The level the combatant starts with.", "")]
		[ORKEditorInfo("Level Settings", "Define the start level and development of this combatant.", "")]
		[ORKEditorLimit(1, false)]
		public int startLevel = 1;

		/// <summary>
		/// The status development of the base level.
		/// </summary>
		[ORKEditorHelp("Status Development", "Select the status development used for the base level.", "")]
		[ORKEditorInfo(dataType = ORKDataType.StatusDevelopments)]
		public int statusDevelopmentID = 0;

		/// <summary>
		/// The start class.
		/// </summary>
		[ORKEditorHelp("Start Class", "Select the class the combatant starts with.", "")]
		[ORKEditorInfo(dataType = ORKDataType.Classes)]
		public int startClassID = 0;

		/// <summary>
		/// The start class level.
		/// </summary>
		[ORKEditorHelp("Start Class Level", "The class level the combatant starts with.", "")]
		[ORKEditorLimit(1, false)]
		public int startClassLevel = 1;

		/// <summary>
		/// The class level can be raised.
		/// </summary>
		[ORKEditorHelp("Can Level Up Class", "The class level of this combatant can be raised.", "")]
		public bool canLevelUpClass = true;

		/// <summary>
		/// The combatant overrides the level formats of the text display settings.
		/// </summary>
		[ORKEditorHelp("Own Number Format", "This combatant overrides the default level formats defined in the text display settings.", "")]
		public bool ownNumberFormat = false;

		/// <summary>
		/// The text format of the level.
		/// </summary>
		[ORKEditorHelp("Level Format", "The number format of the level, e.g. '0' or '00'.", "")]
		[ORKEditorLayout("ownNumberFormat", true, endCheckGroup = true)]
		public string levelFormat = "0";

		/// <summary>
		/// The level up bonus.
		/// </summary>
		[ORKEditorInfo("Level Up", "Define what happens on level ups.", "", endFoldout = true)]
		public LevelUpBonus lvlUp = new LevelUpBonus();

		/// <summary>
		/// The base attacks of the combatant (used without a weapon's own attacks).
		/// </summary>
		[ORKEditorInfo("Base Attack Settings", "Define the base attacks and counter attack of this combatant.", "")]
		public ActiveAbilitySelection[] baseAttack = new ActiveAbilitySelection[0];

		/// <summary>
		/// The combatant can counter attack.
		/// </summary>
		[ORKEditorHelp("Use Counter Attack", "The combatant can counter attacks.", "")]
		public bool useCounterAttack = false;

		/// <summary>
		/// The counter attack of the combatant.
		/// </summary>
		[ORKEditorInfo(endFoldout = true)]
		[ORKEditorLayout("useCounterAttack", true, endCheckGroup = true, autoInit = true)]
		public ActiveAbilitySelection counterAttack;

		/// <summary>
		/// The abilities learned by the combatant.
		/// </summary>
		[ORKEditorInfo("Ability Development", "Define the abilities this combatant learns.", "", endFoldout = true)]
		public LearnAbilitySetting abilityDevelopment = new LearnAbilitySetting();

		/// <summary>
		/// The start values of attack attributes.
		/// </summary>
		[ORKEditorInfo("Attribute Settings", "Define the start values of attack and defence attributes.", "")]
		public AtkAttrStartValue[] atkAttrStart = new AtkAttrStartValue[0];

		/// <summary>
		/// The start values of defence attributes.
		/// </summary>
		public DefAttrStartValue[] defAttrStart = new DefAttrStartValue[0];

		/// <summary>
		/// The defence attribute IDs the combatant starts with (one per defence attribute).
		/// </summary>
		[ORKEditorInfo(endFoldout = true)]
		public int[] defAttrID = new int[0];

		/// <summary>
		/// The status bonuses of the combatant.
		/// </summary>
		[ORKEditorInfo("Bonus Settings", "Define the status bonuses of this combatant.", "", endFoldout = true)]
		public BonusSettings bonus = new BonusSettings();

		/// <summary>
		/// The status effects always applied to the combatant.
		/// </summary>
		[ORKEditorInfo("Auto Status Effects", "Define status effects that are applied automatically.", "", endFoldout = true)]
		public AutoEffects autoEffects = new AutoEffects();

		/// <summary>
		/// The equipment parts that are available.
		/// </summary>
		[ORKEditorInfo("Available Equipment", "Define the equipment parts, weapons and armors that are available.", "", endFoldout = true)]
		public AvailableEquipment availableEquipment = new AvailableEquipment();

		/// <summary>
		/// The equipment the combatant starts with.
		/// </summary>
		[ORKEditorInfo("Start Equipment", "Define the equipment this combatant starts with.", "", endFoldout = true)]
		public StartEquipment[] startEquipment = new StartEquipment[0];

		/// <summary>
		/// The items the combatant starts with.
		/// </summary>
		[ORKEditorInfo("Start Inventory", "Define the items this combatant starts with.", "", endFoldout = true)]
		public ItemGain[] startInventory = new ItemGain[0];

		/// <summary>
		/// The number of shortcut lists of the combatant.
		/// </summary>
		[ORKEditorHelp("Shortcut List Count", "The number of shortcut lists of this combatant.", "")]
		[ORKEditorInfo("Shortcut Settings", "Define the shortcut lists of this combatant.", "")]
		[ORKEditorLimit(0, false)]
		public int shortcutListCount = 1;

		/// <summary>
		/// Places new shortcuts automatically in shortcut slots.
		/// </summary>
		[ORKEditorInfo(endFoldout = true)]
		public AutoShortcutSlots[] autoShortcutSlots = new AutoShortcutSlots[0];

		/// <summary>
		/// The AI behaviour slots.
		/// </summary>
		[ORKEditorHelp("AI Behaviour Slots", "The number of AI behaviour slots of this combatant.", "")]
		[ORKEditorInfo("AI Settings", "Define the AI of this combatant.", "")]
		[ORKEditorLimit(0, false)]
		public int aiBehaviourSlots = 0;

		/// <summary>
		/// The AI ruleset slots.
		/// </summary>
		[ORKEditorHelp("AI Ruleset Slots", "The number of AI ruleset slots of this combatant.", "")]
		[ORKEditorLimit(0, false)]
		public int aiRulesetSlots = 0;

		/// <summary>
		/// The battle AIs used in battles.
		/// </summary>
		[ORKEditorHelp("Battle AI", "Select a battle AI used by this combatant.", "")]
		[ORKEditorInfo(dataType = ORKDataType.BattleAIs)]
		public int[] battleAIID = new int[0];

		/// <summary>
		/// The battle menu used in battles.
		/// </summary>
		[ORKEditorHelp("Battle Menu", "Select the battle menu used by this combatant.", "")]
		[ORKEditorInfo(dataType = ORKDataType.BattleMenus)]
		public int battleMenuID = 0;

		/// <summary>
		/// The move AI.
		/// </summary>
		[ORKEditorHelp("Move AI", "Select the move AI used by this combatant.", "")]
		[ORKEditorInfo(dataType = ORKDataType.MoveAIs, endFoldout = true)]
		public int moveAIID = 0;

		/// <summary>
		/// The research trees the combatant starts with.
		/// </summary>
		[ORKEditorHelp("Research Tree", "Select a research tree available to this combatant.", "")]
		[ORKEditorInfo("Research Settings", "Define the research trees of this combatant.", "", dataType = ORKDataType.ResearchTrees, endFoldout = true)]
		public int[] researchTreeID = new int[0];

		/// <summary>
		/// The loot tables of the combatant.
		/// </summary>
		[ORKEditorHelp("Loot", "Select a loot table of this combatant.", "")]
		[ORKEditorInfo("Loot Settings", "Define the loot and experience reward of this combatant.", "", dataType = ORKDataType.Loot)]
		public int[] lootID = new int[0];

		/// <summary>
		/// The experience rewards of the combatant.
		/// </summary>
		[ORKEditorInfo(endFoldout = true)]
		public CombatantExperienceReward[] experienceReward = new CombatantExperienceReward[0];

		/// <summary>
		/// What can be stolen from the combatant.
		/// </summary>
		[ORKEditorInfo("Steal Settings", "Define the item and money that can be stolen from this combatant.", "", endFoldout = true)]
		public StealContent steal = new StealContent();

		/// <summary>
		/// The animations of the combatant.
		/// </summary>
		[ORKEditorHelp("Animations", "Select the animations used by this combatant.", "")]
		[ORKEditorInfo("Animation Settings", "Define the animations and prefab of this combatant.", "", dataType = ORKDataType.Animations)]
		public int[] animationID = new int[0];

		/// <summary>
		/// The prefab of the combatant.
		/// </summary>
		[ORKEditorHelp("Prefab", "Select the prefab used as the combatant's game object.", "")]
		[ORKEditorInfo(endFoldout = true)]
		public AssetSource<GameObject> prefab = new AssetSource<GameObject>();

		/// <summary>
		/// The portrait sets of the combatant.
		/// </summary>
		[ORKEditorInfo("Portrait Settings", "Define the portraits of this combatant.", "", endFoldout = true)]
		public CombatantPortraitSet[] portraitSet = new CombatantPortraitSet[0];

		/// <summary>
		/// The combatant uses a size on battle grids.
		/// </summary>
		[ORKEditorHelp("Use Grid Cell Size", "The combatant occupies more than one cell on battle grids.", "")]
		[ORKEditorInfo("Battle Grid Settings", "Define the size of this combatant on battle grids.", "")]
		public bool useGridCellSize = false;

		/// <summary>
		/// The cells the combatant occupies on battle grids.
		/// </summary>
		[ORKEditorInfo(endFoldout = true)]
		[ORKEditorLayout("useGridCellSize", true, endCheckGroup = true, autoInit = true)]
		public GridRangeSetting gridCellSize;

		/// <summary>
		/// The battle animations of the combatant's battle commands (index is the battle
		/// animation type).
		/// </summary>
		[ORKEditorInfo("Battle Animations", "Define the battle events used for the combatant's battle commands.", "")]
		public BattleAnimationSetting[] battleAnimation = new BattleAnimationSetting[0];

		/// <summary>
		/// The battle events the combatant uses for abilities instead of the abilities' own.
		/// </summary>
		[ORKEditorArray(false, "Add Ability Animation", "Adds battle events used for an ability.", "",
			"Remove", "Removes the ability animation.", "")]
		public AbilityBattleAnimation[] abilityAnimation = new AbilityBattleAnimation[0];

		/// <summary>
		/// The battle events the combatant uses for items instead of the items' own.
		/// </summary>
		[ORKEditorArray(false, "Add Item Animation", "Adds battle events used for an item.", "",
			"Remove", "Removes the item animation.", "")]
		[ORKEditorInfo(endFoldout = true)]
		public ItemBattleAnimation[] itemAnimation = new ItemBattleAnimation[0];

		/// <summary>
		/// The combatant's events.
		/// </summary>
		[ORKEditorInfo("Event Settings", "Define the events of this combatant.", "", endFoldout = true)]
		public CombatantEventSettings eventSettings = new CombatantEventSettings();

		/// <summary>
		/// The combatant can't be revived.
		/// </summary>
		[ORKEditorHelp("No Revive", "The combatant can't be revived.", "")]
		[ORKEditorInfo("Death Settings", "Define the death settings of this combatant.", "", endFoldout = true)]
		public bool noRevive = false;

		/// <summary>
		/// The combatant has no bestiary entry.
		/// </summary>
		[ORKEditorHelp("No Bestiary Entry", "The combatant isn't added to the bestiary.", "")]
		[ORKEditorInfo("Bestiary Settings", "Define the bestiary settings of this combatant.", "")]
		public bool noBestiaryEntry = false;

		/// <summary>
		/// The combatant can't be scanned.
		/// </summary>
		[ORKEditorHelp("Not Scanable", "The bestiary entry of this combatant can't be completed by scanning.", "")]
		[ORKEditorInfo(endFoldout = true)]
		public bool notScanable = false;

		/// <summary>
		/// Block the level up flying texts.
		/// </summary>
		[ORKEditorHelp("Block Level Up", "No level up flying texts are shown for this combatant.", "")]
		[ORKEditorInfo("Flying Texts and Notifications", "Block flying texts and notifications of this combatant.", "")]
		public bool blockFlyingTextsLevelUp = false;

		/// <summary>
		/// Block the miss flying texts.
		/// </summary>
		[ORKEditorHelp("Block Miss", "No miss flying texts are shown for this combatant.", "")]
		public bool blockFlyingTextsMiss = false;

		/// <summary>
		/// Block the blocking flying texts.
		/// </summary>
		[ORKEditorHelp("Block Blocking", "No block flying texts are shown for this combatant.", "")]
		public bool blockFlyingTextsBlocking = false;

		/// <summary>
		/// Block the attribute immunity flying texts.
		/// </summary>
		[ORKEditorHelp("Block Attribute Immunity", "No attribute immunity flying texts are shown for this combatant.", "")]
		public bool blockFlyingTextsAttributeImmunity = false;

		/// <summary>
		/// Block the status value notifications.
		/// </summary>
		[ORKEditorHelp("Block Status Value", "No status value flying texts are shown for this combatant.", "")]
		public bool blockNotificationsStatusValue = false;

		/// <summary>
		/// Block the status effect notifications.
		/// </summary>
		[ORKEditorHelp("Block Status Effect", "No status effect flying texts are shown for this combatant.", "")]
		[ORKEditorInfo(endFoldout = true)]
		public bool blockNotificationsStatusEffect = false;

		/// <summary>
		/// Use an own class level up console text.
		/// </summary>
		[ORKEditorHelp("Own Class Level Up Text", "Use an own console text for class level ups.", "")]
		[ORKEditorInfo("Console Texts", "Define own console texts of this combatant.", "")]
		public bool ownConsoleLevelUpClass = false;

		/// <summary>
		/// The class level up console text.
		/// </summary>
		[ORKEditorLayout("ownConsoleLevelUpClass", true, endCheckGroup = true, autoInit = true)]
		public ConsoleTextLevelUp consoleLevelUpClass;

		/// <summary>
		/// Use an own console text when the combatant is added to join a battle.
		/// </summary>
		[ORKEditorHelp("Own Add Join Battle Text", "Use an own console text when the combatant will join a battle.", "")]
		public bool ownConsoleAddJoinBattle = false;

		/// <summary>
		/// The console text when the combatant is added to join a battle.
		/// </summary>
		[ORKEditorLayout("ownConsoleAddJoinBattle", true, endCheckGroup = true, autoInit = true)]
		public ConsoleTextCombatant consoleAddJoinBattle;

		/// <summary>
		/// Use an own console text when the combatant joins a battle.
		/// </summary>
		[ORKEditorHelp("Own Join Battle Text", "Use an own console text when the combatant joins a battle.", "")]
		public bool ownConsoleJoinBattle = false;

		/// <summary>
		/// The console text when the combatant joins a battle.
		/// </summary>
		[ORKEditorInfo(endFoldout = true)]
		[ORKEditorLayout("ownConsoleJoinBattle", true, endCheckGroup = true, autoInit = true)]
		public ConsoleTextCombatant consoleJoinBattle;

		/// <summary>
		/// Creates a combatant setting.
		/// </summary>
		public CombatantSetting()
		{
		}

		/// <summary>
		/// Creates a combatant setting with a name.
		/// </summary>
		/// <param name="name">The name.</param>
		public CombatantSetting(string name) : base(name)
		{
		}

		/// <summary>
		/// The combatant type ID.
		/// </summary>
		public int TypeID
		{
			get { return this.typeID; }
		}

		/// <summary>
		/// The item type used in shops.
		/// </summary>
		public int ItemTypeID
		{
			get { return this.itemType; }
		}

		/// <summary>
		/// The status development of the base level, <c>null</c> if none exists.
		/// </summary>
		public StatusDevelopment Development
		{
			get
			{
				return this.statusDevelopmentID >= 0 && this.statusDevelopmentID < ORK.StatusDevelopments.Count ?
					ORK.StatusDevelopments.Get(this.statusDevelopmentID) : null;
			}
		}

		/// <summary>
		/// Gets the combatant type.
		/// </summary>
		public IContentSimple GetTypeContent()
		{
			return ORK.CombatantTypes.Get(this.typeID);
		}

		/// <summary>
		/// Gets the information text (empty for combatant settings).
		/// </summary>
		/// <param name="c">The combatant the information is shown to.</param>
		public string GetInfo(Combatant c)
		{
			return "";
		}

		/// <summary>
		/// Formats a level with the own level format or the text display settings' base level format.
		/// </summary>
		/// <param name="level">The level.</param>
		public string FormatLevel(int level)
		{
			return level.ToString(this.ownNumberFormat ? this.levelFormat :
				ORK.TextDisplaySettings.numberFormatting.baseLevelFormat);
		}

		/// <summary>
		/// Formats a class level with the own level format or the text display settings' class level format.
		/// </summary>
		/// <param name="level">The class level.</param>
		public string FormatClassLevel(int level)
		{
			return level.ToString(this.ownNumberFormat ? this.levelFormat :
				ORK.TextDisplaySettings.numberFormatting.classLevelFormat);
		}

		/// <summary>
		/// Gets the buy price of the combatant.
		/// </summary>
		/// <param name="user">The buying combatant.</param>
		/// <param name="localVariables">Local variables.</param>
		/// <param name="selectedData">Selected data.</param>
		public int GetBuyPrice(Combatant user, VariableHandler localVariables, SelectedDataHandler selectedData)
		{
			return this.price.GetBuyPrice(user, localVariables, selectedData);
		}

		/// <summary>
		/// Gets a portrait of a portrait set.
		/// </summary>
		/// <param name="portraitSetIndex">The portrait set index.</param>
		/// <param name="typeID">The portrait type ID.</param>
		public IPortrait GetPortrait(int portraitSetIndex, int typeID)
		{
			return portraitSetIndex >= 0 && portraitSetIndex < this.portraitSet.Length ?
				CombatantPrefabViewPortrait.GetPortrait(typeID, this.portraitSet[portraitSetIndex].portrait) : null;
		}

		/// <summary>
		/// Gets the prefab of the combatant.
		/// </summary>
		/// <param name="combatant">The combatant.</param>
		/// <param name="index">Set to the index of the used conditional prefab, -1 for the default prefab.</param>
		public GameObject GetPrefab(Combatant combatant, ref int index)
		{
			index = -1;
			return this.prefab;
		}
	}
}
