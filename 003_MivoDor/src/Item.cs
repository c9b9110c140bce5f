using System.Collections.Generic;
using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// The item class.<br />
	/// An item can be added to a combatant's inventory.<br />
	/// Items can be used in battles or in the field.<br />
	/// Using items can affect combatant's status values and status effects.<br />
	/// They can also start battle animations (<see cref="BattleAnimationSetting"/>), add combatants to the bestiary, animate
	/// status changes (<see cref="StatusChange"/>), consume items (<see cref="ItemCost"/>), display flying texts,
	/// change variables (<see cref="VariableSetter"/>), add items (<see cref="ItemGain"/>) and crafting recipes, learn logs,
	/// call global events, change classes (<see cref="ClassChange"/>), change the random battle factor,
	/// change turn based battle turn orders (<see cref="TurnBasedOrderChanges"/>), affect the timebar and actions per turn,
	/// block reusing the item or other items (<see cref="UseBlock"/>), change item variables (<see cref="ShortcutVariableChanges"/>)
	/// and change equipment parts (<see cref="EquipmentPartChange"/>).
	/// </summary>
	public class Item : BaseLanguageData, IContent, IContentSimple, IPortraitContent
	{
		///////////////////
		#region Editor

		#region General
		/// <summary>
		/// The item type.
		/// </summary>
		[ORKEditorHelp("Item Type", "Select the item type of this item.", "")]
		public int itemType = 0;
		/// <summary>
		/// This item can override the item type's damage type.
		/// </summary>
		[ORKEditorHelp("Own Damage Type", "An item can use it's own damage type and override the item type's damage type.", "")]
		public bool ownDamageType = false;
		/// <summary>
		/// The damage type for this item.<br />
		/// This damage type will be used instead of the item type's damage type.<br />
		/// The damage type defines which animation types are used for damage, critical damage and evasion.
		/// </summary>
		[ORKEditorHelp("Damage Type", "Select the damage type of this item.\nThe damage type defines the animation types that are used for damage, critical damage and evasion.\nOverride's the item type's damage type.", "")]
		[ORKEditorLayout("ownDamageType", true, endCheckGroup = true)]
		public int damageTypeID = 0;

		/// <summary>
		/// The item is hidden.<br />
		/// A hidden item is not displayed in an inventory and in battle menus.<br />
		/// It is still displayed in item collectors.
		/// </summary>
		[ORKEditorHelp("Hidden", "This item is hidden from the player.\nIt wont be displayed in 'Inventory' menu screen parts and battle menus.\nIt will still be displayed in item collectors.", "")]
		public bool hidden = false;
		/// <summary>
		/// The item can be removed or dropped.
		/// </summary>
		[ORKEditorHelp("Dropable", "The item can be removed or dropped from the inventory.", "")]
		[ORKEditorInfo(separator = true)]
		public bool dropable = false;
		/// <summary>
		/// The item can be stolen.
		/// </summary>
		[ORKEditorHelp("Stealable", "The item can be stolen from the inventory.", "")]
		public bool stealable = false;
		/// <summary>
		/// The sympathy change when taking or removing the item from the inventory or equipment.<br />
		/// This value will be added to the faction's take item sympathy change.<br />
		/// It is used to calculate the change for a single item (can be a negative value).
		/// </summary>
		[ORKEditorHelp("Sympathy Change", "Additional to the faction's take item sympathy change, this value will be added to the change.\nUse negative values to decrease sympathy, positive values to increase.", "")]
		[ORKEditorInfo(separator = true)]
		public float sympathyChange = 0.0f;

		[ORKEditorHelp("Inventory Space", "Set the space this item will occupy in the inventory.", "")]
		[ORKEditorInfo(separator = true, labelText = "Inventory Settings")]
		/// <summary>
		/// The inventory space to take for this item (one item will occupy that amount of space; 1 = one space slot).
		/// </summary>
		public float inventorySpace = 1.0f;
		/// <summary>
		/// The inventory space is occupied per stack instead of per item.<br />
		/// E.g. one space slot is occupied for one stack instead of one item in a stack.
		/// </summary>
		[ORKEditorHelp("Per Stack", "The inventory space is occupied per stack instead of per item.", "")]
		[ORKEditorInfo(indent = true)]
		public bool inventorySpacePerStack = false;

		/// <summary>
		/// Override the item quantity limit of the inventory settings.
		/// </summary>
		[ORKEditorHelp("Override Quantity Limit", "Override default the quantity limit settings (Inventory Settings).\nIf disabled, the default quantity limit settings are used.", "")]
		[ORKEditorInfo(separator = true)]
		public bool ownLimitQuantity = false;
		/// <summary>
		/// This item has a quantity limit.
		/// </summary>
		[ORKEditorHelp("Quantity Limit", "Limit the quantity of this item.\nIf disabled, there is no quantity limit for this item.", "")]
		[ORKEditorLayout("ownLimitQuantity", true)]
		public bool limitQuantity = false;
		/// <summary>
		/// The maximum quantity of this item in the inventory.
		/// </summary>
		[ORKEditorHelp("Maximum Quantity", "The maximum quantity of this item that can be in the inventory.", "")]
		[ORKEditorLimit(1, false)]
		[ORKEditorLayout("limitQuantity", true, endCheckGroup = true, endGroups = 2)]
		public int quantityLimit = 99;

		/// <summary>
		/// Override the item stack quantity limit of the inventory settings.
		/// </summary>
		[ORKEditorHelp("Override Stack Limit", "Override default the stack limit settings (Inventory Settings).\nIf disabled, the default stack limit settings are used.", "")]
		[ORKEditorInfo(separator = true)]
		public bool ownStackLimitQuantity = false;
		/// <summary>
		/// This item has a stack quantity limit.
		/// </summary>
		[ORKEditorHelp("Stack Limit", "Limit stacks of this item to a maximum amount that can be stored in the stack.\nExceeding items will be added to a new/other stack.", "")]
		[ORKEditorLayout("ownStackLimitQuantity", true)]
		public bool limitStackQuantity = false;
		/// <summary>
		/// Maximum amount of the same item per stack.
		/// </summary>
		[ORKEditorHelp("Maximum Quantity", "The maximum quantity of this item that can be stored in a single stack.", "")]
		[ORKEditorLimit(1, false)]
		[ORKEditorLayout("limitStackQuantity", true, endCheckGroup = true, endGroups = 2)]
		public int stackQuantityLimit = 99;

		/// <summary>
		/// Override the default add type of the inventory settings.
		/// </summary>
		[ORKEditorHelp("Own Add Type", "Override the add items type setting of the inventory settings.", "")]
		[ORKEditorInfo(separator = true)]
		public bool overrideInventoryAddType = false;
		/// <summary>
		/// The type of how this item is added to the inventory.
		/// </summary>
		[ORKEditorHelp("Add Inventory Type", "Select how this item is added to the inventory:\n- Add: Just adds the item as it is to the inventory (using the same quantity).\n- Auto Stack: Automatically stacks this item, i.e. items that are equal will be grouped together.\n- Auto Split: Automatically splits this item, i.e. adding multiple items will split them into single items in the inventory.", "")]
		[ORKEditorLayout("overrideInventoryAddType", true, endCheckGroup = true)]
		public InventoryAddType inventoryAddType = InventoryAddType.Add;
		#endregion

		#region GameEvent
		/// <summary>
		/// Game event that will be started when an instance of this item has been created.<br />
		/// The player is used as 'starting' object.<br />
		/// The item is available as (local) selected data with the key 'action'.<br />
		/// The event is started after the item's equipment variables have been set.
		/// </summary>
		[ORKEditorHelp("Init Game Event", "Select a game event that will be started when creating an instance of this item.\nThe game event will be performed after the item has been initialized, i.e. after setting equipment variables.\nThe player combatant will be used as 'Starting Object'.\nThe item is available as (local) selected data with the key 'action'.", "")]
		[ORKEditorInfo(separator = true, labelText = "Game Event Settings")]
		public AssetSource<ORKGameEvent> initGameEvent = new AssetSource<ORKGameEvent>();
		#endregion

		#region Text Settings
		/// <summary>
		/// Override the quantity number format of the text display settings.
		/// </summary>
		[ORKEditorHelp("Own Number Format", "This item overrides the default number formats defined in the text display settings.", "")]
		[ORKEditorInfo(separator = true)]
		public bool ownNumberFormat = false;
		/// <summary>
		/// The number format used to display the item's quantity.
		/// </summary>
		[ORKEditorHelp("Quantity Format", "The format used to display the quantity of this item.", "")]
		[ORKEditorInfo(expandWidth = true, endFoldout = true)]
		[ORKEditorLayout("ownNumberFormat", true, endCheckGroup = true)]
		public string quantityFormat = "0";
		#endregion

		#region Prefab Settings
		/// <summary>
		/// Settings for the prefab.<br />
		/// The prefab can optionally be a conditional prefab.
		/// </summary>
		[ORKEditorInfo("Prefab Settings", "Define the prefab used to display this item in a scene.\nOptionally use conditional prefabs to display different prefabs based on variable conditions.", "", endFoldout = true)]
		public ItemPrefabSettings prefabSettings = new ItemPrefabSettings();
		#endregion

		#region Price
		/// <summary>
		/// Settings for the item buy and sell prices.
		/// </summary>
		[ORKEditorInfo("Price Settings", "Set the prices for buying and selling this item.", "", endFoldout = true)]
		public PriceSettings price = new PriceSettings();
		#endregion

		#region Use

		#region Settings
		/// <summary>
		/// Defines where this item is usable.<br />
		/// An item can be usable on the field (not in battle), in battles and not at all.
		/// </summary>
		[ORKEditorInfo("Use Settings", "Set if this item can be used, and what happens if it is used.", "", isEnumToolbar = true, toolbarWidth = 75)]
		[ORKEditorHelp("Useable In", "Select where this item will be useable:\n- Field: Useable in the field (i.e. not in battles).\n- Battle: Useable in battles (i.e. not in the field).\n- Both: Useable in battles and in the field.\n- None: The item can't be used.", "")]
		public UseableIn useableIn = UseableIn.Both;
		/// <summary>
		/// Allow calculation of the item's action if the user is dead.<br />
		/// E.g. the user fired a projectile, the projectile can still do damage if the user
		/// died on the way.
		/// </summary>
		[ORKEditorHelp("Dead User Calculation", "Action calculation is allowed if the user is dead.\nE.g. if the user fired a projectile (with a 'Damage Dealer' component), the projectile can still do damage if the user died before it can hit something.", "")]
		[ORKEditorLayout("useableIn", UseableIn.None, elseCheckGroup = true)]
		public bool allowDeadUser = false;
		#endregion

		#region Consume and Revive
		/// <summary>
		/// Display a 'removed item' notification.
		/// </summary>
		[ORKEditorHelp("Show Notification", "Removing this item will display a notification.", "")]
		[ORKEditorLayout("consume", true)]
		public bool consumeShowNotification = true;
		/// <summary>
		/// Display a 'removed item' console entry.
		/// </summary>
		[ORKEditorHelp("Show Console", "Removing this item will be displayed in the console.", "")]
		[ORKEditorLayout(endCheckGroup = true)]
		public bool consumeShowConsole = true;

		/// <summary>
		/// Revive the target.
		/// </summary>
		[ORKEditorHelp("Revive Target", "A dead target will be revived.", "")]
		public bool revive = false;
		#endregion

		#region Bestiary
		/// <summary>
		/// The item can scan a potential target.
		/// </summary>
		[ORKEditorHelp("Scan Target", "The target will be added with a complete entry to the bestiary.\nOnly possible when the user is part of the player group and target is an enemy of the player group.", "")]
		[ORKEditorInfo(separator = true, labelText = "Bestiary Settings")]
		public bool scanTarget = false;
		/// <summary>
		/// Ignore the 'Not Scannable' option.
		/// </summary>
		[ORKEditorHelp("Ignore Not Scanable", "The combatant's 'Not Scanable' setting will be ignored.", "")]
		[ORKEditorLayout("scanTarget", true)]
		public bool scanIgnoreNotScanable = false;
		/// <summary>
		/// Ignore the 'No Entry' option.
		/// </summary>
		[ORKEditorHelp("Ignore No Entry", "The combatant's 'No Bestiary Entry' setting will be ignored.", "")]
		[ORKEditorLayout(endCheckGroup = true)]
		public bool scanIgnoreNoEntry = false;
		#endregion

		#region TargetSelection
		/// <summary>
		/// The target selection remain oben after using this item.
		/// </summary>
		[ORKEditorHelp("Keep Open", "Keep the target selection open until closing it via canceling the selection.\nThis allows using multiple items without having to open the target selection again.\nIf disabled, the target selection is closed after one use.", "")]
		[ORKEditorInfo(separator = true, labelText = "Menu Target Selection")]
		public bool selectionKeepOpen = false;
		/// <summary>
		/// The item uses its own combatant selection.
		/// </summary>
		[ORKEditorHelp("Own Com. Selection", "Define a combatant selection that will be used.\nIf disabled, the default combatant selection (menu user) will be used.", "")]
		public bool ownSelection = false;
		/// <summary>
		/// The focused combatant on the menu screen is automatically used as target.
		/// </summary>
		[ORKEditorHelp("Use Screen Combatant", "Automatically use this item on the current menu user.", "")]
		[ORKEditorLayout("ownSelection", true)]
		public bool useScreenCombatant = false;
		/// <summary>
		/// The ID of the combatant selection.
		/// </summary>
		[ORKEditorHelp("Combatant Selection", "Select the combatant selection that will be used.", "")]
		[ORKEditorInfo(ORKDataType.CombatantSelections)]
		[ORKEditorLayout("useScreenCombatant", false, endCheckGroup = true, endGroups = 3)]
		public int selectionID = 0;
		#endregion

		#region Item Ability
		/// <summary>
		/// The type of how the ability is to be used.
		/// </summary>
		[ORKEditorInfo(separator = true, labelText = "Ability Settings", isEnumToolbar = true, toolbarWidth = 75f)]
		[ORKEditorHelp("Item Ability", "Set if the item lets the user learn or use an ability.\n- None: The item doesn't have an ability.\n- Learn: The item lets a character learn an ability on use.\n- Use: The item lets a combatant use an ability on use.", "")]
		public ItemAbilityType itemAbility = ItemAbilityType.None;
		/// <summary>
		/// The ID of the ability to be learned.
		/// </summary>
		[ORKEditorInfo(ORKDataType.Ability)]
		[ORKEditorHelp("Ability", "Select the ability to be learned when using the item.", "")]
		[ORKEditorLayout("itemAbility", ItemAbilityType.Learn)]
		public int learnAbilityID = 0;
		/// <summary>
		/// Learn the ability as group ability, i.e. all group members will have access to it.
		/// </summary>
		[ORKEditorHelp("Group Ability", "The ability will be learned by the group, i.e. all group members will have access to it.\nIf disabled, only one combatant learns the ability.", "")]
		[ORKEditorLayout(endCheckGroup = true)]
		public bool isGroupAbility = false;
		/// <summary>
		/// The ID of the ability to be used.
		/// </summary>
		[ORKEditorHelp("Ability", "Select the ability to be used when using the item.", "")]
		[ORKEditorLayout("itemAbility", ItemAbilityType.Use)]
		public int useAbilityID = 0;
		/// <summary>
		/// The type of the ability to be learned/executed.
		/// </summary>
		[ORKEditorHelp("Action Type", "Select the action type of the ability:\n- Base Attack: Used as a base attack.\n- Counter Attack: Used as a counter attack.\n- Ability: Used as an ability.\nPlease note that this can have influence on the used ability, e.g. due to the target blocking base attack damage.", "")]
		[ORKEditorLayout(endCheckGroup = true)]
		public AbilityActionType actionType = AbilityActionType.Ability;
		/// <summary>
		/// The ability level to be learned.
		/// </summary>
		[ORKEditorHelp("Ability Level", "The level of the ability to learn or use.", "")]
		public int abilityLevel = 1;
		/// <summary>
		/// Show a notification for learning the ability.
		/// </summary>
		[ORKEditorHelp("Show Notification", "Learning the ability will display a notification.", "")]
		[ORKEditorLayout("itemAbility", ItemAbilityType.Learn)]
		public bool abilityShowNotification = true;
		/// <summary>
		/// Display the ability's add console text.
		/// </summary>
		[ORKEditorHelp("Show Console", "Learning the ability will be displayed in the console.", "")]
		[ORKEditorLayout(endCheckGroup = true)]
		public bool abilityShowConsole = true;
		#endregion

		#region Variables
		/// <summary>
		/// Variables to be changed.
		/// </summary>
		[ORKEditorInfo(separator = true, labelText = "Change Variables")]
		public VariableSetter variables = new VariableSetter();
		#endregion

		#region Items
		/// <summary>
		/// Use the item add lists to add items to the inventory.
		/// </summary>
		[ORKEditorInfo(separator = true, labelText = "Add To Inventory")]
		[ORKEditorHelp("Add Items", "Add items and money to the inventory on item use.", "")]
		public bool addItems = false;
		/// <summary>
		/// Add a random item from the item add list.
		/// </summary>
		[ORKEditorHelp("Add Random Item", "A random item from the item add list will be added instead of all items.", "")]
		[ORKEditorLayout("addItems", true)]
		public bool addRandomItem = false;
		/// <summary>
		/// Display a add item notification.
		/// </summary>
		[ORKEditorHelp("Show Notification", "Adding the items will display a notification.", "")]
		public bool itemsShowNotification = true;
		/// <summary>
		/// Display a add item console entries.
		/// </summary>
		[ORKEditorHelp("Show Console", "Adding the items will be displayed in the console.", "")]
		public bool itemsShowConsole = true;
		/// <summary>
		/// The items that will be added on item use.
		/// </summary>
		[ORKEditorLayout(endCheckGroup = true)]
		[ORKEditorArray(true, "Add Item", "Add an item that will be added on item use.", "", "Remove", "Remove this item from the item add list.", "")]
		public ItemGain[] items = new ItemGain[0];
		#endregion

		#region Recipe
		/// <summary>
		/// Add a crafting recipe.
		/// </summary>
		[ORKEditorInfo(separator = true, labelText = "Crafting Recipe")]
		[ORKEditorHelp("Add Recipe", "A crafting recipe is added to the combatant.", "")]
		public bool learnRecipe = false;
		/// <summary>
		/// The ID of the crafting recipe to add.
		/// </summary>
		[ORKEditorHelp("Crafting Recipe", "Select the crafting recipe that will be added on item use.", "")]
		[ORKEditorLayout("learnRecipe", true)]
		public int recipeID = 0;
		/// <summary>
		/// The quantity of the crafting recipe to add.
		/// </summary>
		[ORKEditorHelp("Quantity", "The quantity of the crafting recipe that will be added.", "")]
		[ORKEditorLimit(1, false)]
		public int recipeQuantity = 1;
		/// <summary>
		/// Show notification for adding the crafting recipe.
		/// </summary>
		[ORKEditorHelp("Show Notification", "Show the crafting recipe's adding notification.", "")]
		public bool recipeShowNotification = true;
		/// <summary>
		/// Display a notification console entry for adding the crafting recipe.
		/// </summary>
		[ORKEditorHelp("Show Console", "Show the crafting recipe's adding text in the console.", "")]
		[ORKEditorLayout(endCheckGroup = true)]
		public bool recipeShowConsole = true;
		#endregion

		#region Log
		/// <summary>
		/// Learn a log text/log.
		/// </summary>
		[ORKEditorInfo(separator = true, labelText = "Log Text")]
		[ORKEditorHelp("Learn Log Text", "The player learns a new log text or complete log.", "")]
		public bool learnLog = false;
		/// <summary>
		/// Learn all log texts of a log.
		/// </summary>
		[ORKEditorHelp("Complete Log", "Learn all log texts of a log.\nIf disabled, only a selected log text will be learned.", "")]
		[ORKEditorLayout("learnLog", true)]
		public bool completeLog = false;
		/// <summary>
		/// The log ID of the log text to learn.
		/// </summary>
		[ORKEditorHelp("Log Text", "Select the log text the player will learn.", "")]
		[ORKEditorLayout("completeLog", false)]
		public int logTextID = 0;
		/// <summary>
		/// The log ID of the log to learn completely.
		/// </summary>
		[ORKEditorHelp("Log", "Select the log the player will learn completely.", "")]
		[ORKEditorLayout(elseCheckGroup = true, endCheckGroup = true)]
		public int logID = 0;
		/// <summary>
		/// Show a console entry for learning this log.
		/// </summary>
		[ORKEditorHelp("Show Console", "Show the log's learning/update text in the console", "")]
		[ORKEditorLayout(endCheckGroup = true)]
		public bool logShowConsole = true;
		#endregion

		#region Action Costs
		/// <summary>
		/// This item overrides the action cost of turn based battles.
		/// </summary>
		[ORKEditorInfo("Turn Action Cost", "This item can use its own action cost in turn based battles.", "")]
		[ORKEditorHelp("Own Action Cost", "This item uses its own action cost, overriding the default/item action cost of turn based battles.", "")]
		public bool ownTurnActionCost = false;
		/// <summary>
		/// The action cost of turn based battles.
		/// </summary>
		[ORKEditorInfo(endFoldout = true)]
		[ORKEditorLayout("ownTurnActionCost", true, endCheckGroup = true, autoInit = true)]
		public ActionCost turnActionCostSetting;
		/// <summary>
		/// This item overrides the action cost of phase battles.
		/// </summary>
		[ORKEditorInfo("Phase Action Cost", "This item can use its own action cost in phase battles.", "")]
		[ORKEditorHelp("Own Action Cost", "This item uses its own action cost, overriding the default/item action cost of phase battles.", "")]
		public bool ownPhaseActionCost = false;
		/// <summary>
		/// The action cost of phase battles.
		/// </summary>
		[ORKEditorInfo(endFoldout = true)]
		[ORKEditorLayout("ownPhaseActionCost", true, endCheckGroup = true, autoInit = true)]
		public ActionCost phaseActionCostSetting;
		#endregion

		#region Cast Time
		/// <summary>
		/// This item has its own cast time, overriding the battle settings default.
		/// </summary>
		[ORKEditorInfo("Cast Time Settings", "An item can be casted for a set amount of time before it is used.\nThe cast time can be displayed in a HUD (either as a number or a bar).\nWhen using a formula to calculate the cast time, the user of the item is used as user and target of the formula.", "")]
		[ORKEditorHelp("Own Cast Time", "This item overrides the default cast time defined in the battle settings.", "")]
		public bool ownCastTime = false;
		/// <summary>
		/// The cast time settings.
		/// </summary>
		[ORKEditorInfo(endFoldout = true)]
		[ORKEditorLayout("ownCastTime", true, endCheckGroup = true, autoInit = true)]
		public CastTimeSettings castTime;
		#endregion

		#region Reuse after
		/// <summary>
		/// After which time period the used item can be reused.
		/// </summary>
		[ORKEditorInfo("Reuse Settings", "An item can be optionally blocked from reusing for a defined amount of turns or time.\nWhen using a formula to calculate the reuse turns/time, the user of the item is used as user and target of the formula.", "", isEnumToolbar = true, toolbarWidth = 75)]
		[ORKEditorHelp("Reuse After", "The item can be reused after:- None: The item can be reused immediately.\n- Turn: The item can be reused after a set amount of turns.\n- Time: The item can be reused after a set amount of time.", "")]
		public EndAfter reuseType = EndAfter.None;
		/// <summary>
		/// The use block scope type.
		/// </summary>
		[ORKEditorHelp("Block Scope", "Select the scope that will be blocked:\n- Single: This item is blocked.\n- Type: All items of this item's item type are blocked.\n- Root Type: All items of this items's root item type are blocked (i.e. the uppermost type in the item type tree and all it's sub-types).\n- All: All items are blocked.", "")]
		[ORKEditorLayout("reuseType", EndAfter.None, elseCheckGroup = true)]
		public UseBlockScope reuseScope = UseBlockScope.Single;
		/// <summary>
		/// The turns or time until the item can be reused.
		/// </summary>
		[ORKEditorInfo(endFoldout = true)]
		[ORKEditorLayout(endCheckGroup = true, autoInit = true)]
		public FloatValue reuseAfter;
		#endregion

		#region Delay time
		/// <summary>
		/// This item overrides the default delay time.
		/// </summary>
		[ORKEditorInfo("Delay Time", "Items can set a delay time after being used.\nA combatant can't perform actions (e.g. attack, use an ability or item) during the delay time.\nWhen using a formula, the user of the item is used as both user and target.", "")]
		[ORKEditorHelp("Own Delay Time", "This item overrides the default delay time defined in the inventory settings.\nIf disabled, the default delay time will be used.", "")]
		public bool ownDelay = false;
		/// <summary>
		/// Set the user's delay time.
		/// </summary>
		[ORKEditorHelp("Use Delay Time", "This item sets the user's delay time.\nA combatant can't perform actions (e.g. attack, use an ability or item) during the delay time.", "")]
		[ORKEditorLayout("ownDelay", true)]
		public bool useDelay = false;
		/// <summary>
		/// The user's delay time (in seconds).
		/// </summary>
		[ORKEditorInfo(separator = true, labelText = "Delay Time (s)", endFoldout = true)]
		[ORKEditorLayout("useDelay", true, endCheckGroup = true, endGroups = 2, autoInit = true)]
		public FloatValue delayTime;
		#endregion

		#region Global Event
		/// <summary>
		/// The item calls a global event.
		/// </summary>
		[ORKEditorInfo(separator = true, labelText = "Global Event")]
		[ORKEditorHelp("Call Global Event", "The item calls a global event.", "")]
		[ORKEditorLayout("useableIn", UseableIn.Field, setDefault = true, defaultValue = false)]
		public bool callGlobalEvent = false;
		/// <summary>
		/// The global event's ID to be called, if <code>callGlobalEvent</code> is <code>true</code>.
		/// </summary>
		[ORKEditorInfo(ORKDataType.GlobalEvents)]
		[ORKEditorHelp("Global Event", "Select the global event to be called on item use.", "")]
		[ORKEditorLayout("callGlobalEvent", true, endCheckGroup = true, endGroups = 2)]
		public int globalEventID = 0;
		#endregion

		#region Class
		/// <summary>
		/// The class will be changed by the item.
		/// </summary>
		[ORKEditorInfo("Change Target Class", "An item can change the class of a target combatant.", "")]
		[ORKEditorHelp("Change Class", "The item will change the class of the target.", "")]
		public bool changeClass = false;
		/// <summary>
		/// The class change settings.
		/// </summary>
		[ORKEditorInfo(endFoldout = true)]
		[ORKEditorLayout("changeClass", true, endCheckGroup = true)]
		public ClassChange classChange = new ClassChange();
		#endregion

		#region Random Battle Factor
		/// <summary>
		/// Set a random battle factor with this item.
		/// </summary>
		[ORKEditorInfo("Random Battle Factor", "An item can change the random battle factor for a defined amount of time.\nThe random battle factor influences the chance of battles happening in 'Random Battle Areas'.\nA factor of 100 means the default chance (100 %), 50 is half chance, 200 is double chance.\nSet to 0 to prevent random battles from happening.\nThe random battle factor bonus of player group combatants is ignored while the factor is set by an item.", "")]
		[ORKEditorHelp("Set Factor", "The item will change the random battle factor when used.", "")]
		public bool setRandomBattleFactor = false;
		/// <summary>
		/// The random battle factor to set.<br />
		/// The battle factor value is a percent value, i.e. 100 means default chance, 200 double chance, etc.
		/// </summary>
		[ORKEditorHelp("Random Battle Factor", "The random battle factor (%) that will be used, e.g.:\n- 100: default chance\n- 200: double chance\n- 50: half chance\n- 0: no random battles", "")]
		[ORKEditorLayout("setRandomBattleFactor", true)]
		[ORKEditorLimit(0.0f, false)]
		public float randomBattleFactor = 0.0f;
		/// <summary>
		/// The time the random battle factor will stay the same until it is reset to default 100 (100 % chance).<br />
		/// The time is based on game time, i.e. when the game time is paused, the time is also paused.<br />
		/// The battle factor time value is the time in seconds.
		/// </summary>
		[ORKEditorInfo(endFoldout = true)]
		[ORKEditorLayout(endCheckGroup = true)]
		[ORKEditorHelp("Time (s)", "The time in seconds until the random battle factor is reset.\nBased on game time, i.e. the time will also stop when pausing the game time.", "")]
		[ORKEditorLimit(0.0f, false)]
		public float randomBattleFactorTime = 60;
		#endregion

		#region Turn Based Order
		/// <summary>
		/// Settings for changing the turn order of the target in turn based battles
		/// </summary>
		[ORKEditorInfo("Turn Based Order Changes", "An item can change the turn order in 'Turn Based' battles.", "", endFoldout = true)]
		public TurnBasedOrderChanges turnBasedOrderChanges = new TurnBasedOrderChanges();
		#endregion

		#region Timebar
		/// <summary>
		/// Changes the target's timebar value.
		/// </summary>
		[ORKEditorHelp("Change Timebar", "This item changes the timebar of the target.\nA positive value will increase the timebar, a negative value will decrease the timebar.", "")]
		[ORKEditorInfo("Active Time Order Changes", "An item can change the timebar of a combatant in 'Active Time' battles.", "")]
		public bool changeTimebar = false;
		/// <summary>
		/// The timebar change operator.
		/// </summary>
		[ORKEditorHelp("Operator", 
			"Defines how the timebar will be changed:" + 
			"\n- Add: Adds the value to the current timebar value." + 
			"\n- Sub: Subtracts the value from the current timebar value." + 
			"\n- Multiply: Multiplies the current timebar value with the value." + 
			"\n- Divide: Divides the current timebar value by the value." + 
			"\n- Modulo: Uses the modulo operator, current timebar value % the value." + 
			"\n- Power Of: The current timebar value to the power of the value." + 
			"\n- Log: The current timebar value is used in a logarithmic calculation with the value as base." + 
			"\n- Set: Sets the current timebar value to the value.", 
			"")]
		[ORKEditorInfo(separator = true, labelText = "Timebar Change")]
		[ORKEditorLayout("changeTimebar", true)]
		public FormulaOperator timebarChangeOperator = FormulaOperator.Add;
		/// <summary>
		/// The value used to change the timebar.
		/// </summary>
		[ORKEditorLayout(autoInit = true)]
		public FloatValue timebarChange;
		/// <summary>
		/// The rounding to be used for the timebar change result.
		/// </summary>
		[ORKEditorHelp("Result Rounding", 
			"Rounds the result of the timebar change.\n" + 
			"- None: No rounding.\n" + 
			"- Ceil: The value will be rounded up (e.g. 14.2 will become 15).\n" + 
			"- Floor: The value will be rounded down (e.g. 14.8 will become 14).\n" + 
			"- Round: The value will be rounded to the nearest integer (e.g. 14.2 will become 14, 14.8 will become 15).", 
			"")]
		[ORKEditorInfo(isEnumToolbar = true, toolbarWidth = 75f, endFoldout = true)]
		[ORKEditorLayout(endCheckGroup = true)]
		public Rounding timebarChangeRounding = Rounding.None;
		#endregion

		#region Actions Per Turn
		/// <summary>
		/// Toggle if to change the actions per turn.<br />
		/// Please note: This is only used for turn based and phase battles!
		/// </summary>
		[ORKEditorHelp("Change Actions Per Turn", "This item changes the actions per turn of the target.\nPlease note that this is only used in 'Turn Based' and 'Phase' battles.", "")]
		[ORKEditorInfo("Actions Per Turn Changes", "An item can change the actions per turn of a combatant in 'Turn Based' and 'Phase' battles.", "")]
		public bool changeActionsPerTurn = false;
		/// <summary>
		/// Toggle if to change the used actions per turn (<code>true</code>), i.e. actionBarUsed.<br />
		/// Otherwise the actions per turn are changed (actionBar).<br />
		/// </summary>
		[ORKEditorHelp("Used Actions Per Turn", 
			"Change the used actions per turn instead of the actions per turn." +
			"\nThe used actions per turn define how many actions have already been used." +
			"\nE.g. use this to reset the used actions to 0, to allow using actions from the start.", 
			"")]
		[ORKEditorLayout("changeActionsPerTurn", true)]
		public bool changeUsedActionsPerTurn = false;
		/// <summary>
		/// The actions per turn change operator.
		/// </summary>
		[ORKEditorHelp("Operator", 
			"Defines how the timebar will be changed:" + 
			"\n- Add: Adds the value to the current timebar value." + 
			"\n- Sub: Subtracts the value from the current timebar value." + 
			"\n- Multiply: Multiplies the current timebar value with the value." + 
			"\n- Divide: Divides the current timebar value by the value." + 
			"\n- Modulo: Uses the modulo operator, current timebar value % the value." + 
			"\n- Power Of: The current timebar value to the power of the value." + 
			"\n- Log: The current timebar value is used in a logarithmic calculation with the value as base." + 
			"\n- Set: Sets the current timebar value to the value.", 
			"")]
		public FormulaOperator actionsPerTurnChangeOperator = FormulaOperator.Add;
		/// <summary>
		/// The value used to change the actions per turn.
		/// </summary>
		[ORKEditorLayout(autoInit = true)]
		public FloatValue actionsPerTurnChange;
		/// <summary>
		/// The rounding to be used for the actions per turn change result.
		/// </summary>
		[ORKEditorHelp("Result Rounding", 
			"Rounds the result of the actions per turn change.\n" + 
			"- None: No rounding.\n" + 
			"- Ceil: The value will be rounded up (e.g. 14.2 will become 15).\n" + 
			"- Floor: The value will be rounded down (e.g. 14.8 will become 14).\n" + 
			"- Round: The value will be rounded to the nearest integer (e.g. 14.2 will become 14, 14.8 will become 15).", 
			"")]
		[ORKEditorInfo(isEnumToolbar = true, toolbarWidth = 75f, endFoldout = true)]
		[ORKEditorLayout(endCheckGroup = true)]
		public Rounding actionsPerTurnChangeRounding = Rounding.None;
		#endregion

		#region Equipment Part Change
		/// <summary>
		/// The equipment part changes of this istem.
		/// </summary>
		[ORKEditorInfo("Equipment Part Changes", "Items can add/remove equipment parts to/from a combatant.\nThis can be either used to add additional equipment parts, or to block equipment parts from being used.\nBlocked equipment parts can be used to remove parts coming from combatant/class settings.", "", endFoldout = true, endFolds = 2)]
		[ORKEditorArray(false, "Add Part Change", "Adds an equipment part change.", "", "Remove", "Removes this equipment part change.", "", isCopy = true, isMove = true,
			foldout = true, foldoutText = new string[]
		{
			"Equipment Part Change",
			"Define the equipment part and how it will be changed.",
			""
		})]
		public EquipmentPartChange[] equipmentPartChange = new EquipmentPartChange[0];
		#endregion

		#region Battle
		/// <summary>
		/// Use the item start animation.
		/// </summary>
		[ORKEditorHelp("Use Start Animation", "This item uses the item start animation defined in the default battle animations ('Battle System > Battle Settings') or by the user combatant.\nThe item start animation's battle events will be used before this item's battle events.", "")]
		[ORKEditorInfo("Battle Animation", "Define if and how the item will be animated.\nAn item can be animated using one or multiple battle events.\nYou can override a battle event's prefabs and audio clips - allowing them to be shared across multiple abilities or items.\nCombatants can optionally override this ability's battle animations.", "")]
		public bool useStartAnimation = true;
		/// <summary>
		/// Use the item end animation.
		/// </summary>
		[ORKEditorHelp("Use End Animation", "This item uses the item end animation defined in the default battle animations ('Battle System > Battle Settings') or by the user combatant.\nThe item end animation's battle events will be used after this item's battle events.", "")]
		public bool useEndAnimation = true;
		/// <summary>
		/// The battle animation.
		/// </summary>
		[ORKEditorInfo(endFoldout = true)]
		public BattleAnimationSetting battleAnimation = new BattleAnimationSetting();
		/// <summary>
		/// The activation tags.
		/// </summary>
		[ORKEditorHelp("Tag", 
			"Define the tag that will be used to activate/deactivate the damage dealer." + 
			"\nDamage dealers that match one of the defined tags will be activated/deactivated, ignoring if they're set up for this item or not.", 
			"")]
		[ORKEditorInfo("Damage Dealer Settings", "Add tags to this item.\nDamage dealers that match one of the defined tags will be activated/deactivated, ignoring if they're set up for this item or not.\nDamage dealers can also use battle events for more complex actions when hitting a damage zone.", "", hideName = true)]
		[ORKEditorArray(false, "Add Tag", "Adds a tag.\nDamage dealers that match one of the defined tags will be activated/deactivated, ignoring if they're set up for this item or not.", "", "Remove", "Removes this tag.", "", isHorizontal = true)]
		public string[] activationTags = new string[0];
		/// <summary>
		/// DamageDealer activation settings.
		/// </summary>
		[ORKEditorInfo(separator = true, endFoldout = true)]
		public DamageDealerActivation ddActivation = new DamageDealerActivation();
		/// <summary>
		/// The target settings.
		/// </summary>
		public TargetSettings targetSettings = new TargetSettings();
		#endregion

		#region Requirements
		/// <summary>
		/// Use the status requirements and game variable conditions.
		/// </summary>
		[ORKEditorHelp("Use Requirements", "Use status requirements and game variable conditions.", "")]
		[ORKEditorInfo("Requirements", "Using this item can depend on status requirements and game variable conditions.\nThe combatant using the item is used for status checks and object game variables.", "")]
		public bool useRequirements = false;
		/// <summary>
		/// The requirements for using this item.
		/// </summary>
		[ORKEditorInfo(separator = true, endFoldout = true)]
		[ORKEditorLayout("useRequirements", true, endCheckGroup = true, autoInit = true)]
		public SimpleCombatantRequirement requirement;
		#endregion

		#region UseCosts
		/// <summary>
		/// The item is consumed after use.
		/// </summary>
		[ORKEditorHelp("Consume", "The item is consumed after use (one item is removed from the inventory).", "")]
		[ORKEditorInfo("Use Cost", "These settings define the costs for using the item.", "")]
		public bool consume = true;
		/// <summary>
		/// Automatically consume this item on use.
		/// </summary>
		[ORKEditorHelp("Auto Consume", "Select if the item will automatically be consumed when it is used (i.e. before the battle events):\n- No: Only when the item outcome is calculated or through the event system.\n- Without Targets: When the item is used without targets (e.g. 'None' target range).\n- Always: The item will always be consumed when it is used.\n- On Selection: The item will be consumed after selecting/adding the item action to the system.", "")]
		public UseCostAutoConsumeType autoConsumeType = UseCostAutoConsumeType.No;
		/// <summary>
		/// The user's use cost.
		/// </summary>
		[ORKEditorInfo("Status Changes", "These settings define how the user's status values and status effects are affected when the item is used.", "", endFoldout = true)]
		public StatusChange useCost = new StatusChange();
		/// <summary>
		/// Display a 'remove item' notification.
		/// </summary>
		[ORKEditorHelp("Show Notification", "Removing the items from the inventory will display a notification.", "")]
		[ORKEditorInfo("Consume Items", "An item can consume (or add) items when used.\nThe item can't be used if the needed item isn't in the inventory.\nItems are only consumed when the item is used by a combatant of the player group.", "")]
		public bool itemShowNotification = true;
		/// <summary>
		/// Display a 'remove item' console entry.
		/// </summary>
		[ORKEditorHelp("Show Console", "Removing the items from the inventory will be displayed in the console.", "")]
		public bool itemShowConsole = true;
		/// <summary>
		/// List of the items the user has to have to be able to use this item.<br />
		/// List of the removed items after item use.
		/// </summary>
		[ORKEditorInfo(endFoldout = true, endFolds = 2)]
		[ORKEditorArray(false, "Add Item Consume", "An item consume setting is added to the list.", "", "Remove", "Removes the item consume setting from the list.", "", isCopy = true, isMove = true,
			foldout = true, foldoutText = new string[]
		{
			"Item Consume",
			"Define the item that will be consumed/added when using this item.",
			""
		})]
		public ItemCost[] itemConsume = new ItemCost[0];
		#endregion

		#region UserChanges
		/// <summary>
		/// Affects the stati of the user.
		/// </summary>
		[ORKEditorInfo("User Changes", "This settings define how the item affects the users status values and status effects.", "", endFoldout = true)]
		public StatusChange userChange = new StatusChange();
		#endregion

		#region TargetChanges
		/// <summary>
		/// Affects the stati of the target.
		/// </summary>
		[ORKEditorInfo("Target Changes", "This settings define how the item affects the targets status values and status effects.", "", endFoldout = true)]
		[ORKEditorLayout(endCheckGroup = true)]
		[ORKEditorArray(false, "Add Target Change", "Adds target change settings.", "", "Remove", "Removes these target change settings.", "", isCopy = true, isMove = true,
			foldout = true, foldoutText = new string[]
		{
			"Target Change",
			"Define the changes that will be applied to the target " +
			"and if the target is an enemy, ally or the faction is ignored.",
			""
		})]
		public TargetStatusChange[] targetChange = new TargetStatusChange[0];
		#endregion

		#region Variables
		/// <summary>
		/// Item variables are attached to the individual items.<br />
		/// They can be used in events and formulas via the 'Selected' variable origin
		/// if the item is set as selected data of the event.
		/// </summary>
		[ORKEditorInfo("Item Variables", "Item variables are attached to the individual items.\nThey can be used in events and formulas by using the 'Selected' variable origin if they are set as selected data of the event.\nBattle events of this item automatically set the item as (local) selected data with the key 'action'.", "", endFoldout = true)]
		public ShortcutVariableChanges variableSettings = new ShortcutVariableChanges();
		#endregion

		#region Textsettings
		/// <summary>
		/// Use own item info text.
		/// </summary>
		[ORKEditorHelp("Own Battle Info", "Override the item info text defined in 'Battle System > Battle Texts'.", "")]
		[ORKEditorInfo("Battle Info Text", "This item can optionally override the item info text defined in 'Battle System > Battle Texts'.", "")]
		public bool ownBattleInfoText = false;
		/// <summary>
		/// The item's own battle info text.
		/// </summary>
		[ORKEditorInfo(endFoldout = true, label = new string[]
		{
			"%u = user name, % = item name",
			"Item Content:",
			"%n = name, %sn = short name, %d = description, %i = icon",
			"%tn = type name, %tsn = type short name, %td = type description, %ti = type icon"
		})]
		[ORKEditorLayout("ownBattleInfoText", true, endCheckGroup = true, autoInit = true)]
		public BattleInfo battleInfoText;
		#endregion

		#region Notifications
		/// <summary>
		/// Override the default notification settings.
		/// </summary>
		[ORKEditorHelp("Own Notifications", "This item overrides the default item notifications.", "")]
		[ORKEditorInfo("Notification Settings", "Items can override the default item notifications.", "")]
		public bool ownNotifications = false;
		/// <summary>
		/// The notification displayed when this item is added to the inventory.
		/// </summary>
		[ORKEditorInfo("Item Added", "This notification will be displayed when this item is added to the player's inventory.", "", endFoldout = true, label = new string[]
		{
			"%n = item name, %sn = item short name,  %d = item description, %i = item icon, % = quantity",
			"%un = user name, %usn = user short name, %ud = user description, %ui = user icon"
		})]
		[ORKEditorLayout("ownNotifications", true, autoInit = true)]
		public InventoryNotification addedNotification;
		/// <summary>
		/// The notification displayed when this item is removed from the inventory.
		/// </summary>
		[ORKEditorInfo("Item Removed", "This notification will be displayed when this item is removed from the player's inventory.", "", endFoldout = true, endFolds = 2, label = new string[]
		{
			"%n = item name, %sn = item short name,  %d = item description, %i = item icon, % = quantity",
			"%un = user name, %usn = user short name, %ud = user description, %ui = user icon"
		})]
		[ORKEditorLayout(endCheckGroup = true, autoInit = true)]
		public InventoryNotification removedNotification;
		#endregion

		#region ConsoleText
		/// <summary>
		/// Use own add action text.
		/// </summary>
		[ORKEditorHelp("Own Add Action Text", "This item overrides the default console add action text.", "")]
		[ORKEditorInfo("Console Texts", "An item can override the default console item texts.", "")]
		public bool ownConsoleAddAction = false;
		/// <summary>
		/// The add action console text.
		/// </summary>
		[ORKEditorInfo("Add Action Text", "The text displayed for adding this item action.", "", endFoldout = true)]
		[ORKEditorLayout("ownConsoleAddAction", true, endCheckGroup = true, autoInit = true)]
		public ConsoleTextActionPreview consoleAddAction;
		/// <summary>
		/// Use own use action text.
		/// </summary>
		[ORKEditorHelp("Own Perform Action Text", "This item overrides the default console perform action text.", "")]
		[ORKEditorInfo(separator = true)]
		public bool ownConsoleAction = false;
		/// <summary>
		/// The perform action console text.
		/// </summary>
		[ORKEditorInfo("Perform Action Text", "The text displayed for using this item.", "", endFoldout = true)]
		[ORKEditorLayout("ownConsoleAction", true, endCheckGroup = true, autoInit = true)]
		public ConsoleTextActionPreview consoleAction;
		/// <summary>
		/// Use own cast text.
		/// </summary>
		[ORKEditorHelp("Own Cast Text", "This item overrides the default console cast text.", "")]
		[ORKEditorInfo(separator = true)]
		public bool ownConsoleCast = false;
		/// <summary>
		/// The cast console text.
		/// </summary>
		[ORKEditorInfo("Cast Item Text", "The text displayed for casting this item.", "", endFoldout = true)]
		[ORKEditorLayout("ownConsoleCast", true, endCheckGroup = true, autoInit = true)]
		public ConsoleTextActionPreview consoleCast;
		/// <summary>
		/// Use own cancel cast text.
		/// </summary>
		[ORKEditorHelp("Own Cancel Cast Text", "This item overrides the default console cancel cast text.", "")]
		[ORKEditorInfo(separator = true)]
		public bool ownConsoleCastCancel = false;
		/// <summary>
		/// The cancel cast console text.
		/// </summary>
		[ORKEditorInfo("Cancel Cast Text", "The text displayed for canceling casting this item.", "", endFoldout = true)]
		[ORKEditorLayout("ownConsoleCastCancel", true, endCheckGroup = true, autoInit = true)]
		public ConsoleTextActionPreview consoleCastCancel;
		/// <summary>
		/// Use own add text.
		/// </summary>
		[ORKEditorHelp("Own Add Text", "This item overrides the default console add item text.", "")]
		[ORKEditorInfo(separator = true)]
		public bool ownConsoleAdd = false;
		/// <summary>
		/// The add console text.
		/// </summary>
		[ORKEditorInfo("Add Text", "The text displayed for adding this item to the inventory.", "", endFoldout = true)]
		[ORKEditorLayout("ownConsoleAdd", true, endCheckGroup = true, autoInit = true)]
		public ConsoleTextInventory consoleAdd;
		/// <summary>
		/// Use own remove text.
		/// </summary>
		[ORKEditorHelp("Own Remove Text", "This item overrides the default console remove item text.", "")]
		[ORKEditorInfo(separator = true)]
		public bool ownConsoleRemove = false;
		/// <summary>
		/// The remove console text.
		/// </summary>
		[ORKEditorInfo("Remove Text", "The text displayed for removing this item from the inventory.", "", endFoldout = true, endFolds = 2)]
		[ORKEditorLayout("ownConsoleRemove", true, endCheckGroup = true, autoInit = true)]
		public ConsoleTextInventory consoleRemove;
		#endregion

		#region Portrait
		/// <summary>
		/// Portrait settings.
		/// </summary>
		[ORKEditorInfo("Portraits", "The item can display a portrait in menus when it's selected.", "", endFoldout = true)]
		[ORKEditorArray(false, "Add Portrait", "Adds a portrait.", "", "Remove", "Removes this portrait.", "", isMove = true, isCopy = true,
		foldout = true, foldoutText = new string[]
		{
			"Portrait",
			"Define the portrait that will be used.",
			""
		})]
		public TypePrefabViewPortrait[] portrait = new TypePrefabViewPortrait[0];
		#endregion

		#region Custom Events
		/// <summary>
		/// The custom events of this item.<br />
		/// They can be used via 'Custom Selected Data Event' nodes.
		/// </summary>
		[ORKEditorInfo("Custom Events", "Custom events can be used on an instance of this item in other events using a 'Custom Selected Data Event' node.\nThe item is available as (local) selected data via the key 'action'.", "", endFoldout = true)]
		[ORKEditorArray(false, "Add Custom Event", "Adds a custom event.", "", "Remove", "Removes the game event.", "", isCopy = true, isMove = true,
		foldout = true, foldoutText = new string[]
		{
			"Custom Event",
			"Define the game events that will be performed when using a 'Custom Selected Data Event' node with a matching key on an instance of this item.\nThe item is available as (local) selected data via the key 'action'.",
			""
		})]
		public KeyEventSetting[] customEvent = new KeyEventSetting[0];
		#endregion

		#endregion

		#endregion

		private ItemShortcut dummyShortcut;

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="T:MivoDor.Item"/> instance.
		/// </summary>
		public Item()
		{
			this.itemType = 0;
			this.ownDamageType = false;
			this.damageTypeID = 0;

			this.hidden = false;
			this.dropable = false;
			this.stealable = false;
			this.sympathyChange = 0;

			this.inventorySpace = 1;
			this.inventorySpacePerStack = false;

			this.ownLimitQuantity = false;
			this.limitQuantity = false;
			this.quantityLimit = 99;

			this.ownStackLimitQuantity = false;
			this.limitStackQuantity = false;
			this.stackQuantityLimit = 99;

			this.overrideInventoryAddType = false;
			this.inventoryAddType = InventoryAddType.Add;

			this.initGameEvent = new AssetSource<ORKGameEvent>();

			this.ownNumberFormat = false;
			this.quantityFormat = "0";

			this.prefabSettings = new ItemPrefabSettings();

			this.price = new PriceSettings();

			this.useableIn = UseableIn.Both;
			this.allowDeadUser = false;

			this.consumeShowNotification = true;
			this.consumeShowConsole = true;
			this.revive = false;

			this.scanTarget = false;
			this.scanIgnoreNotScanable = false;
			this.scanIgnoreNoEntry = false;

			this.selectionKeepOpen = false;
			this.ownSelection = false;
			this.useScreenCombatant = false;
			this.selectionID = 0;

			this.itemAbility = ItemAbilityType.None;
			this.learnAbilityID = 0;
			this.isGroupAbility = false;
			this.useAbilityID = 0;
			this.actionType = AbilityActionType.Ability;
			this.abilityLevel = 1;
			this.abilityShowNotification = true;
			this.abilityShowConsole = true;

			this.variables = new VariableSetter();

			this.addItems = false;
			this.addRandomItem = false;
			this.itemsShowNotification = true;
			this.itemsShowConsole = true;
			this.items = new ItemGain[0];

			this.learnRecipe = false;
			this.recipeID = 0;
			this.recipeQuantity = 1;
			this.recipeShowNotification = true;
			this.recipeShowConsole = true;

			this.learnLog = false;
			this.completeLog = false;
			this.logTextID = 0;
			this.logID = 0;
			this.logShowConsole = true;

			this.ownTurnActionCost = false;
			this.ownPhaseActionCost = false;

			this.ownCastTime = false;

			this.reuseType = EndAfter.None;
			this.reuseScope = UseBlockScope.Single;

			this.ownDelay = false;
			this.useDelay = false;

			this.callGlobalEvent = false;
			this.globalEventID = 0;

			this.changeClass = false;
			this.classChange = new ClassChange();

			this.setRandomBattleFactor = false;
			this.randomBattleFactor = 0.0f;
			this.randomBattleFactorTime = 60.0f;

			
			this.turnBasedOrderChanges = new TurnBasedOrderChanges();

			this.changeTimebar = false;
			this.timebarChangeOperator = FormulaOperator.Add;
			this.timebarChangeRounding = Rounding.None;

			this.changeActionsPerTurn = false;
			this.changeUsedActionsPerTurn = false;
			this.actionsPerTurnChangeOperator = FormulaOperator.Add;
			this.actionsPerTurnChangeRounding = Rounding.None;

			this.equipmentPartChange = new EquipmentPartChange[0];

			this.useStartAnimation = true;
			this.useEndAnimation = true;
			this.battleAnimation = new BattleAnimationSetting();
			this.activationTags = new string[0];
			this.ddActivation = new DamageDealerActivation();
			this.targetSettings = new TargetSettings();

			this.useRequirements = false;
			this.consume = true;
			this.autoConsumeType = UseCostAutoConsumeType.No;
			this.useCost = new StatusChange();
			this.itemShowNotification = true;
			this.itemShowConsole = true;
			this.itemConsume = new ItemCost[0];
			this.userChange = new StatusChange();
			this.targetChange = new TargetStatusChange[0];

			this.variableSettings = new ShortcutVariableChanges();

			this.ownBattleInfoText = false;
			this.ownNotifications = false;
			this.ownConsoleAddAction = false;
			this.ownConsoleAction = false;
			this.ownConsoleCast = false;
			this.ownConsoleCastCancel = false;
			this.ownConsoleAdd = false;
			this.ownConsoleRemove = false;

			this.portrait = new TypePrefabViewPortrait[0];
			this.customEvent = new KeyEventSetting[0];
		}
		/// <summary>
		/// Initializes a new instance of the <see cref="T:MivoDor.Item"/> instance.
		/// </summary>
		/// <param name="name">The name of the instance.</param>
		public Item(string name)
			: base(name)
		{
			this.itemType = 0;
			this.ownDamageType = false;
			this.damageTypeID = 0;

			this.hidden = false;
			this.dropable = false;
			this.stealable = false;
			this.sympathyChange = 0;

			this.inventorySpace = 1;
			this.inventorySpacePerStack = false;

			this.ownLimitQuantity = false;
			this.limitQuantity = false;
			this.quantityLimit = 99;

			this.ownStackLimitQuantity = false;
			this.limitStackQuantity = false;
			this.stackQuantityLimit = 99;

			this.overrideInventoryAddType = false;
			this.inventoryAddType = InventoryAddType.Add;

			this.initGameEvent = new AssetSource<ORKGameEvent>();

			this.ownNumberFormat = false;
			this.quantityFormat = "0";

			this.prefabSettings = new ItemPrefabSettings();

			this.price = new PriceSettings();

			this.useableIn = UseableIn.Both;
			this.allowDeadUser = false;

			this.consumeShowNotification = true;
			this.consumeShowConsole = true;
			this.revive = false;

			this.scanTarget = false;
			this.scanIgnoreNotScanable = false;
			this.scanIgnoreNoEntry = false;

			this.selectionKeepOpen = false;
			this.ownSelection = false;
			this.useScreenCombatant = false;
			this.selectionID = 0;

			this.itemAbility = ItemAbilityType.None;
			this.learnAbilityID = 0;
			this.isGroupAbility = false;
			this.useAbilityID = 0;
			this.actionType = AbilityActionType.Ability;
			this.abilityLevel = 1;
			this.abilityShowNotification = true;
			this.abilityShowConsole = true;

			this.variables = new VariableSetter();

			this.addItems = false;
			this.addRandomItem = false;
			this.itemsShowNotification = true;
			this.itemsShowConsole = true;
			this.items = new ItemGain[0];

			this.learnRecipe = false;
			this.recipeID = 0;
			this.recipeQuantity = 1;
			this.recipeShowNotification = true;
			this.recipeShowConsole = true;

			this.learnLog = false;
			this.completeLog = false;
			this.logTextID = 0;
			this.logID = 0;
			this.logShowConsole = true;

			this.ownTurnActionCost = false;
			this.ownPhaseActionCost = false;

			this.ownCastTime = false;

			this.reuseType = EndAfter.None;
			this.reuseScope = UseBlockScope.Single;

			this.ownDelay = false;
			this.useDelay = false;

			this.callGlobalEvent = false;
			this.globalEventID = 0;

			this.changeClass = false;
			this.classChange = new ClassChange();

			this.setRandomBattleFactor = false;
			this.randomBattleFactor = 0.0f;
			this.randomBattleFactorTime = 60.0f;

			
			this.turnBasedOrderChanges = new TurnBasedOrderChanges();

			this.changeTimebar = false;
			this.timebarChangeOperator = FormulaOperator.Add;
			this.timebarChangeRounding = Rounding.None;

			this.changeActionsPerTurn = false;
			this.changeUsedActionsPerTurn = false;
			this.actionsPerTurnChangeOperator = FormulaOperator.Add;
			this.actionsPerTurnChangeRounding = Rounding.None;

			this.equipmentPartChange = new EquipmentPartChange[0];

			this.useStartAnimation = true;
			this.useEndAnimation = true;
			this.battleAnimation = new BattleAnimationSetting();
			this.activationTags = new string[0];
			this.ddActivation = new DamageDealerActivation();
			this.targetSettings = new TargetSettings();

			this.useRequirements = false;
			this.consume = true;
			this.autoConsumeType = UseCostAutoConsumeType.No;
			this.useCost = new StatusChange();
			this.itemShowNotification = true;
			this.itemShowConsole = true;
			this.itemConsume = new ItemCost[0];
			this.userChange = new StatusChange();
			this.targetChange = new TargetStatusChange[0];

			this.variableSettings = new ShortcutVariableChanges();

			this.ownBattleInfoText = false;
			this.ownNotifications = false;
			this.ownConsoleAddAction = false;
			this.ownConsoleAction = false;
			this.ownConsoleCast = false;
			this.ownConsoleCastCancel = false;
			this.ownConsoleAdd = false;
			this.ownConsoleRemove = false;

			this.portrait = new TypePrefabViewPortrait[0];
			this.customEvent = new KeyEventSetting[0];
		}
		#endregion

		#region DataLink

		/// <summary>
		/// Upgrading setting data.
		/// </summary>
		/// <param name="data">The uninitialized setting data object.</param>
		public override void SetData(DataObject data)
		{
			base.SetData(data);

			// auto-stack upgrade
			if(data.Contains<bool>("overrideAutoStack"))
			{
				data.Get("overrideAutoStack", ref this.overrideInventoryAddType);
				if(this.overrideInventoryAddType)
				{
					bool autoStack = false;
					data.Get("autoStack", ref autoStack);
					if (autoStack)
					{
						this.inventoryAddType = InventoryAddType.AutoStack;
					}
				}
			}

			// action cost upgrade
			if(ownTurnActionCost)
			{
				if(data.Contains<DataObject>("turnActionCost"))
				{
					this.turnActionCostSetting = new ActionCost();
					this.turnActionCostSetting.cost.SetData(data.GetFile("turnActionCost"));
				}
			}
			if(ownPhaseActionCost)
			{
				if(data.Contains<DataObject>("phaseActionCost"))
				{
					this.phaseActionCostSetting = new ActionCost();
					this.phaseActionCostSetting.cost.SetData(data.GetFile("phaseActionCost"));
				}
			}

			// portrait update
			if(data.Contains<bool>("usePortrait"))
			{
				this.portrait = TypePrefabViewPortrait.UpgradeData(data, "usePortrait", "portrait");
			}

			// battle event animation update
			if(data.Contains<bool>("animate"))
			{
				this.battleAnimation.UpgradeSetting(data, "animate", "animation");
			}

			// ShortcutVariableChanges update
			if(data.Contains<bool>("variableSave"))
			{
				this.variableSettings.SetData(data);
			}

			// item prefab settings update
			if(data.Contains<GameObject>("prefab"))
			{
				this.prefabSettings.prefab.Upgrade(data, "prefab", "spawnOffset");
			}
			else if(data.Contains<DataObject>("itemPrefab"))
			{
				this.prefabSettings.prefab.SetData(data.GetFile("itemPrefab"));
			}

			// turned based order changes
			if(data.Contains<bool>("removeTurnOrder"))
			{
				this.turnBasedOrderChanges.SetData(data);
			}

			// target change update
			if(data.Contains<DataObject>("targetChange"))
			{
				this.targetChange = new TargetStatusChange[] 
				{ 
					new TargetStatusChange()
				};
				this.targetChange[0].SetData(data.GetFile("targetChange"));
			}
		}
		#endregion

		#region useable

		/// <summary>
		/// Returns <code>true</code> if the item can be used in the selected context.
		/// </summary>
		/// <returns><c>true</c> if the item can be used in the selected context; otherwise, <c>false</c>.</returns>
		/// <param name="useIn">The context in which the items have been selected.</param>
		public bool IsUseable(UseableIn useIn)
		{
			return (this.useableIn == useIn ||
		(this.useableIn != UseableIn.None && useIn != UseableIn.None &&
			(useIn == UseableIn.Both || this.useableIn == UseableIn.Both))
		);
		}
		#endregion

		#region Limit Quantity
		/// <summary>
		/// Gets the quantity limit.
		/// </summary>
		/// <value>The quantity limit.</value>
		public int QuantityLimit
		{
			get
			{
				if (this.ownLimitQuantity)
				{
					return (this.limitQuantity) ? this.quantityLimit : -1;
				}
				else
				{
					return (ORK.InventorySettings.limitQuantity) ? ORK.InventorySettings.quantityLimit : -1;
				}
			}
		}

		/// <summary>
		/// Gets the maximum stack limit.
		/// </summary>
		/// <value>The stack limit.</value>
		public int StackLimit
		{
			get
			{
				if (this.ownStackLimitQuantity)
				{
					return (this.limitStackQuantity) ? this.stackQuantityLimit : -1;
				}
				else
				{
					return (ORK.InventorySettings.limitStackQuantity) ? ORK.InventorySettings.stackQuantityLimit : -1;
				}
			}
		}
		#endregion

		#region ReuseAfter
		/// <summary>
		/// Blocks the item use and defines the usages delay time.
		/// </summary>
		/// <param name="user">The user.</param>
		/// <param name="selectedData">Selected data handler.</param>
		public void SetReuseAfter(Combatant user, SelectedDataHandler selectedData)
		{
			if (EndAfter.Turn == this.reuseType || EndAfter.Time == this.reuseType)
			{
				// use block
				user.Battle.AddUseBlock(new UseBlock(UseBlockType.Item, reuseScope, this.realID,
					this.reuseAfter.GetValue(user, user, null, selectedData),
					this.reuseType));
			}

			// delay time
			if (this.ownDelay)
			{
				if (this.useDelay)
				{
					user.Battle.DelayTime = this.delayTime.GetValue(user, user, null, selectedData);
				}
			}
			else if (ORK.InventorySettings.useDelay)
			{
				user.Battle.DelayTime = ORK.InventorySettings.delayTime.GetValue(user, user, null, selectedData);
			}

		}
		#endregion

		#region KeyEvent

		/// <summary>
		/// Gets the custom event by key.
		/// </summary>
		/// <returns>The event or null.</returns>
		/// <param name="eventKey">Event key.</param>
		public KeyEventSetting GetCustomEvent(string eventKey)
		{
			for (int i = 0; i < this.customEvent.Length; i++)
			{
				if (this.customEvent[i].eventKey == eventKey)
				{
					return this.customEvent[i];
				}
			}
			return null;
		}
		#endregion
		///////////////////
		#region Other

		/// <summary>
		/// Consumes this item and the use costs.
		/// </summary>
		/// <param name="user">User.</param>
		/// <param name="item">Item shortcut.</param>
		/// <param name="localVariables">Local variables.</param>
		/// <param name="selectedData">Selected data.</param>
		public void UseCosts(Combatant user, ItemShortcut item, VariableHandler localVariables, SelectedDataHandler selectedData)
		{
			this.ConsumeItems(user);
			this.useCost.Use(user, user, null, 1.0f, 1.0f, item, null, false, null, localVariables, selectedData);
			this.Consume(user, item);
		}

		/// <summary>
		/// Usable by the specified user, checks the use-costs.
		/// </summary>
		/// <returns><c>true</c>, if the user has the needed stats, <c>false</c> otherwise.</returns>
		/// <param name="user">User.</param>
		/// <param name="checkTime">If set to <c>true</c> checks time.</param>
		/// <param name="checkUseCosts">If set to <c>true</c> checks use costs.</param>
		/// <param name="item">Item shortcut.</param>
		/// <param name="localVariables">Local variables.</param>
		/// <param name="selectedData">Selected data.</param>
		public bool CanUse(Combatant user, bool checkTime, bool checkUseCosts, ItemShortcut item, VariableHandler localVariables, SelectedDataHandler selectedData)
		{
			return (!user.Actions.BlockActionUse
				&& user.Battle.DelayTime <= 0
				&& ((!user.Battle.InBattle && this.IsUseable(UseableIn.Field)) || (user.Battle.InBattle && this.IsUseable(UseableIn.Battle)))
				&& (!user.Status.Effects.BlockItems && !user.Status.Effects.IsItemUseBlocked(this.realID, this.itemType))
				&& (!checkTime || user.Battle.CanUse(item.GetActionCost(user)))
				&& (!this.useRequirements || this.requirement.Check(user))
				&& (!checkUseCosts || (this.CheckItems(user) && this.useCost.CanUse(user, localVariables, selectedData)))
				&& !user.Battle.IsReuseBlocked(UseBlockType.Item, this.realID));
		}

		/// <summary>
		/// Use costs in items.
		/// </summary>
		/// <returns><c>true</c>, if items was consumed, <c>false</c> otherwise.</returns>
		/// <param name="combatant">Combatant.</param>
		public bool ConsumeItems(Combatant combatant)
		{
			for (int i = 0; i < this.itemConsume.Length; i++)
			{
				if (this.itemConsume[i].Has(combatant.Inventory, combatant, combatant))
				{
					this.itemConsume[i].Remove(combatant.Inventory, combatant, combatant, 
						true, this.itemShowNotification, this.itemShowConsole);
				}
				else
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Check if items are in inventory.
		/// </summary>
		/// <returns><c>true</c>, if items are in inventory, <c>false</c> otherwise.</returns>
		/// <param name="combatant">Combatant.</param>
		public bool CheckItems(Combatant combatant)
		{
			for (int i = 0; i < this.itemConsume.Length; i++)
			{
				if (!this.itemConsume[i].Has(combatant.Inventory, combatant, combatant))
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Consume one item from an inventory.
		/// </summary>
		/// <param name="user">User.</param>
		/// <param name="item">Item shortcut or <c>null</c>.</param>
		public void Consume(Combatant user, ItemShortcut item)
		{
			if (this.consume)
			{
				if (item != null)
				{
					user.Inventory.RemoveAccess(item, 1, this.consumeShowNotification, this.consumeShowConsole);
				}
				else
				{
					user.Inventory.RemoveAccess(new ItemShortcut(this.RealID, 1), 1, this.consumeShowNotification, this.consumeShowConsole);
				}
			}
		}

		/// <summary>
		/// Use the item through the action access handler.
		/// </summary>
		/// <param name="item">Item shortcut.</param>
		/// <param name="user">The user.</param>
		/// <param name="target">The target.</param>
		/// <param name="flyingTextTargetObject">Flying text target object.</param>
		/// <param name="fromAction">If set to <c>true</c>, this is called from an <see cref="ItemAction"/>.</param>
		/// <param name="animate">If set to <c>true</c>, animate the item.</param>
		/// <param name="doUseCosts">If set to <c>true</c>, reduces the user stats with the cost.</param>
		/// <param name="damageFactor">Damage factor.</param>
		/// <param name="damageMultiplier">Damage multiplier.</param>
		/// <param name="localVariables">Local variables.</param>
		/// <param name="selectedData">Selected data.</param>
		/// <param name="notify">The calculation finished notify.</param>
		/// <param name="action">Action.</param>
		public void UseAccess(ItemShortcut item, Combatant user, List<Combatant> target, GameObject flyingTextTargetObject,
			bool fromAction, bool animate, bool doUseCosts, float damageFactor, float damageMultiplier,
			VariableHandler localVariables, SelectedDataHandler selectedData,
			ActionCalculationFinished notify, ItemAction action)
		{
			ORK.Access.Action.UseItem(item, user, target, flyingTextTargetObject, fromAction, animate, doUseCosts, damageFactor, damageMultiplier, localVariables, selectedData, notify, action);
		}

		/// <summary>
		/// Use the specified item.<br />
		/// Should be called in the <code>UseAccess</code> function.
		/// </summary>
		/// <param name="item">Item shortcut.</param>
		/// <param name="user">User.</param>
		/// <param name="target">Target.</param>
		/// <param name="flyingTextTargetObject">Flying text target object.</param>
		/// <param name="fromAction">If set to <c>true</c> is from action.</param>
		/// <param name="animate">If set to <c>true</c> animate.</param>
		/// <param name="doUseCosts">If set to <c>true</c> do use costs.</param>
		/// <param name="damageFactor">Damage factor.</param>
		/// <param name="damageMultiplier">Damage multiplier.</param>
		/// <param name="localVariables">Local variables.</param>
		/// <param name="selectedData">Selected data.</param>
		/// <param name="notify">Notify.</param>
		/// <param name="action">Action.</param>
		public void Use(ItemShortcut item, Combatant user, List<Combatant> target, GameObject flyingTextTargetObject,
			bool fromAction, bool animate, bool doUseCosts, float damageFactor, float damageMultiplier,
			VariableHandler localVariables, SelectedDataHandler selectedData,
			ActionCalculationFinished notify, ItemAction action)
		{
			ActionResults results = new ActionResults();

			// damage type
			DamageType dt = null;
			if (animate)
			{
				if (this.ownDamageType)
				{
					dt = ORK.DamageTypes.Get(this.damageTypeID);
				}
				else
				{
					dt = ORK.DamageTypes.Get(ORK.ItemTypes.Get(this.itemType).damageTypeID);
				}
			}

			if (doUseCosts)
			{
				this.UseCosts(user, item, localVariables, selectedData);
			}

			this.userChange.Use(user, user, null, damageFactor, damageMultiplier, item, null, false, dt, localVariables, selectedData);

			// use on target
			for (int i = 0; i < target.Count; i++)
			{
				CombatantBattleActionResult result = (action != null && action.PredeterminedResults != null)
					? action.PredeterminedResults.GetResult(target[i]) : CombatantBattleActionResult.Determine;

				// bestiary handling
				if (this.scanTarget)
				{
					if (user.IsPlayerControlled() && target[i].IsEnemy(user))
					{
						ORK.Game.Bestiary.SetComplete(target[i], new int[]
							{
								ORK.Game.AreaID
							}, this.scanIgnoreNotScanable, this.scanIgnoreNoEntry);
					}
				}

				// revive only dead targets if enabled and not blocked
				bool doRevive = target[i].Status.IsDead
					&& this.revive && !target[i].Setting.noRevive;
				// determine result if not already predetermined
				if ((result == CombatantBattleActionResult.Determine)
					? target[i].Status.Effects.IsItemChangesBlocked(this.realID, this.itemType)
					: (result == CombatantBattleActionResult.Block))
				{
					results.block++;
					if (!target[i].Setting.blockFlyingTextsBlocking)
					{
						ORK.Access.Battle.ShowBlockFlyingText("", target[i],
							flyingTextTargetObject, item);
					}
				}
				else if ((result == CombatantBattleActionResult.Determine)
					? (!target[i].Status.IsDead || doRevive)
					: (result == CombatantBattleActionResult.Hit))
				{
					for (int t = 0; t < this.targetChange.Length; t++)
					{
						if (this.targetChange[t].CanUse(user, target[i]))
						{
							this.targetChange[t].Use(user, target[i],
								flyingTextTargetObject, damageFactor, damageMultiplier, item, results,
								false, dt, localVariables, selectedData);
						}
					}

					// end statuses
					target[i].Status.Effects.CheckEndItem(this.realID, this.itemType);

					// revive
					if (doRevive)
					{
						target[i].Status.DeathState = CombatantDeathState.Alive;
						// play animation
						if (animate)
						{
							target[i].Animations.Play(ORK.AnimationTypes.reviveID);
						}
					}
					// turn based battle turn changes
					this.turnBasedOrderChanges.Use(user, target[i], localVariables, selectedData);
					// active time battle timebar change
					if (this.changeTimebar && ORK.Battle.IsActiveTime())
					{
						float value = target[i].Battle.ActionBar;
						ValueHelper.UseOperator(ref value, this.timebarChange.GetValue(user, target[i], localVariables, selectedData),
							this.timebarChangeOperator);
						target[i].Battle.ActionBar = ValueHelper.GetRounded(value, this.timebarChangeRounding);
					}
					// turn based / phase battle change actions per turn
					if (this.changeActionsPerTurn && (ORK.Battle.IsTurnBased() || ORK.Battle.IsPhase()))
					{
						if (this.changeUsedActionsPerTurn)
						{
							float value = target[i].Battle.UsedActionBar;
							ValueHelper.UseOperator(ref value, this.actionsPerTurnChange.GetValue(user, target[i], localVariables, selectedData),
								this.actionsPerTurnChangeOperator);
							target[i].Battle.UsedActionBar = ValueHelper.GetRounded(value, this.actionsPerTurnChangeRounding);
						}
						else
						{
							float value = target[i].Battle.ActionBar;
							ValueHelper.UseOperator(ref value, this.actionsPerTurnChange.GetValue(user, target[i], localVariables, selectedData),
								this.actionsPerTurnChangeOperator);
							target[i].Battle.ActionBar = ValueHelper.GetRounded(value, this.actionsPerTurnChangeRounding);
						}
					}
					// change class
					if (this.changeClass)
					{
						if (this.classChange != null)
						{
							this.classChange.Change(target[i]);
						}
					}
					// Equipment part changes
					for (int t = 0; t < this.equipmentPartChange.Length; t++)
					{
						this.equipmentPartChange[t].Use(target[i]);
					}
				}
			}

			// predetermined battle results use once
			if (action != null && action.PredeterminedResults != null && action.PredeterminedResults.useOnce)
			{
				action.PredeterminedResults = null;
			}

			// change variables
			this.variables.SetVariables();

			// learn crafting recipe
			if (this.learnRecipe)
			{
				for (int i = 0; i < target.Count; i++)
				{
					target[i].Inventory.AddAccess(new CraftingRecipeShortcut(this.recipeID, this.recipeQuantity),
						this.recipeShowNotification, this.recipeShowConsole, true);
				}
			}

			// learn log text
			if (this.learnLog)
			{
				if (this.completeLog)
				{
					ORK.Game.Logs.Learn(this.logID, this.logShowConsole);
				}
				else
				{
					ORK.Game.Logs.LearnText(this.logTextID, this.logShowConsole);
				}
			}

			// set random battle factor
			if (this.setRandomBattleFactor)
			{
				ORK.Game.SetRandomBattleFactor(this.randomBattleFactor, this.randomBattleFactorTime);
			}

			// add items
			if (this.addItems)
			{
				if (this.addRandomItem)
				{
					this.items[UnityWrapper.Range(0, this.items.Length)].Add(user.Inventory, true, 
						this.itemsShowNotification, this.itemsShowConsole);
				}
				else
				{
					for (int i = 0; i < this.items.Length; i++)
					{
						this.items[i].Add(user.Inventory, true, 
							this.itemsShowNotification, this.itemsShowConsole);
					}
				}
			}

			// statistics
			if (user.IsPlayerControlled())
			{
				ORK.Statistic.ItemUsed(this.RealID);
			}

			// call global event
			if (this.callGlobalEvent)
			{
				if (this.useableIn == UseableIn.Field)
				{
					ORK.GlobalEvents.CallGlobalEvent(this.globalEventID, user);
				}
			}

			// use
			if (!fromAction)
			{
				this.SetReuseAfter(user, selectedData);
			}

			bool doNotify = true;

			// use to learn ability
			if (this.itemAbility == ItemAbilityType.Learn)
			{
				for (int i = 0; i < target.Count; i++)
				{
					ORK.Access.Combatant.LearnAbility(
						target[i], this.isGroupAbility,
						this.learnAbilityID, this.abilityLevel, 
						this.abilityShowNotification, this.abilityShowConsole);
				}
			}
			else if (this.itemAbility == ItemAbilityType.Use)
			{
				AbilityShortcut abilityS = new AbilityShortcut(this.useAbilityID, this.abilityLevel, AbilityAction.ToState(this.actionType));
				ActiveAbility ability = abilityS.GetActiveLevel();
				// use ability
				if (ability != null)
				{
					doNotify = false;

					ability.UseAccess(abilityS, user, target, 
						flyingTextTargetObject, false, animate,
						true,
						false,
						damageFactor, damageMultiplier, localVariables, selectedData,
					new ActionCalculationFinished((ActionResults abilityResults) =>
					{
						if (abilityResults != null)
						{
							abilityResults.GetCounter(results.counter);
						}
						if (notify != null)
						{
							notify(results);
						}
					}), 
						null);
				}
			}

			// callback
			if (doNotify && notify != null)
			{
				notify(results);
			}
		}

		/// <summary>
		/// Predetermines the results.
		/// </summary>
		/// <returns>Predetermined results.</returns>
		/// <param name="target">Target list.</param>
		public ActionResultsPredetermined PredetermineResults(List<Combatant> target)
		{
			ActionResultsPredetermined results = new ActionResultsPredetermined();

			for (int i = 0; i < target.Count; i++)
			{
				bool doRevive = target[i].Status.IsDead
					&& this.revive && !target[i].Setting.noRevive;

				if (target[i].Status.Effects.IsItemChangesBlocked(this.realID, this.itemType))
				{
					results.Add(target[i], CombatantBattleActionResult.Block);
				}
				else if (!target[i].Status.IsDead || doRevive)
				{
					results.Add(target[i], CombatantBattleActionResult.Hit);
				}
			}

			return results;
		}
		#endregion
		///////////////////
		#region IContent
		/// <summary>
		/// Gets the get type identifier.
		/// </summary>
		/// <value>The get type identifier.</value>
		public int TypeID
		{
			get
			{
				return this.itemType;
			}
		}
		/// <summary>
		/// Gets the get type content.
		/// </summary>
		public IContentSimple GetTypeContent()
		{
			return ORK.ItemTypes.Get(this.itemType);
		}
		#endregion

		#region IContentSimple
		/// <summary>
		/// Gets the description.
		/// </summary>
		/// <returns>The description.</returns>
		public override string GetDescription()
		{
			string desc = base.GetDescription();

			// replace variables
			if(this.variableSettings.useVariableDescription)
			{
				if(this.dummyShortcut == null)
				{
					this.dummyShortcut = new ItemShortcut(this.realID, 1);
				}

				TextHelper.ReplaceVariables(ref desc, this.dummyShortcut.Variables);
			}

			return desc;
		}

		/// <summary>
		/// Gets the IconTextCode that can be used to print out the icon using 'UIText'.
		/// </summary>
		public override string GetIconTextCode()
		{
			return (TextCode.ItemIcon + this.realID + "#");
		}

		/// <summary>
		/// Gets the information in battle.
		/// </summary>
		/// <returns>The information.</returns>
		/// <param name="c">Combatant.</param>
		public string GetInfo(Combatant c)
		{
			return "";
		}
		#endregion

		#region IPortraitContent
		/// <summary>
		/// Gets the portrait.
		/// </summary>
		/// <returns>The portrait.</returns>
		/// <param name="variableSource">The variable source (prefab friendly).</param>
		/// <param name="typeID">Type ID.</param>
		public IPortrait GetPortrait(IVariableSource variableSource, int typeID)
		{
			TypePrefabViewPortrait p = TypePrefabViewPortrait.GetPortrait(typeID, this.portrait);
			this.prefabSettings.SetPortraitPrefab(p, variableSource);
			return p;
		}

		/// <summary>
		/// Gets the portrait.
		/// </summary>
		/// <returns>The portrait.</returns>
		/// <param name="typeID">Type ID.</param>
		public IPortrait GetPortrait(int typeID)
		{
			TypePrefabViewPortrait p = TypePrefabViewPortrait.GetPortrait(typeID, this.portrait);
			this.prefabSettings.SetPortraitPrefab(p, null);
			return p;
		}
		#endregion
		#region Utility
		/// <summary>
		/// Format the specified quantity.
		/// </summary>
		/// <param name="value">Quantity</param>
		public string FormatQuantity(int value)
		{
			return value.ToString((ownNumberFormat) ? this.quantityFormat : 
				ORK.TextDisplaySettings.numberFormatting.itemQuantityFormat);
		}
		#endregion
	}
}
