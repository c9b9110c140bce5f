using System;
using System.Collections.Generic;
using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// <para>Active Ability Level.</para>
	/// Settings for a specific ability level.
	/// </summary>
	public class ActiveAbility : BaseData
	{
		/// <summary>
		/// The target selection settings.
		/// </summary>
		public TargetSettings targetSettings = new TargetSettings();
		/// <summary>
		/// <para>The time in seconds this ability will be available to perform.</para>
		/// </summary>
		[ORKEditorHelp("Available Time (s)", "The time in seconds this ability will be available to perform." +
			"\nThe available time is only used when the ability is used as base attack and it isn't the first base attack of a combatant." +
			"\nSet to 0 if you don't want to use time. Use this setting to reset to the first base attack after time.", "")]
		[ORKEditorInfo("Ability Settings", "Base settings for this ability level.", "")]
		public float availableTime = 0;
		/// <summary>
		/// <para>Can the ability revive a dead target?</para>
		/// </summary>
		[ORKEditorHelp("Revive Target", "A dead target will be revived.", "")]
		[ORKEditorInfo(separator = true)]
		public bool revive = false;
		/// <summary>
		/// <para>Do counter attacks work on this ability?</para>
		/// </summary>
		[ORKEditorHelp("Counterable", "The target can perform a counter attack based on it's counter chance when attacked with this ability.", "")]
		public bool counterable = false;
		/// <summary>
		/// Is the ability reflectable by status effects.
		/// </summary>
		[ORKEditorHelp("Reflectable", "The ability will be reflected by status effects with the reflect ability option enabled.", "")]
		public bool reflectable = false;
		/// <summary>
		/// <para>Does the target get added as a monster to the bestiary?</para>
		/// The target needs to be an enemy of the player group.
		/// </summary>
		[ORKEditorHelp("Scan Target", "The target will be added with a complete entry to the bestiary." +
			"\nOnly possible when the user is part of the player group and target is an enemy of the player group.", "")]
		[ORKEditorInfo(separator = true, labelText = "Bestiary Settings")]
		public bool scanTarget = false;
		/// <summary>
		/// Ignore the combatant's setting to not be scanable.
		/// </summary>
		[ORKEditorHelp("Ignore Not Scanable", "The combatant's 'Not Scanable' setting will be ignored.", "")]
		[ORKEditorLayout("scanTarget", true)]
		public bool scanIgnoreNotScanable = false;
		/// <summary>
		/// Ignore the combatant's setting to have no bestiary entry.
		/// </summary>
		[ORKEditorHelp("Ignore No Entry", "The combatant's 'No Bestiary Entry' setting will be ignored.", "")]
		[ORKEditorLayout(endCheckGroup=true)]
		public bool scanIgnoreNoEntry = false;
		/// <summary>
		/// <para>Does the combatant's timebar get set to zero, when using this ability?</para>
		/// Only important in 'Active Time' battles.
		/// </summary>
		[ORKEditorHelp("End Turn", "The combatants timebar will be set to zero when using this ability." +
			"\nThis is used in 'Active Time' type battles.", "")]
		[ORKEditorInfo(separator = true, labelText = "Timebar Settings")]
		public bool endTurn = true;
		/// <summary>
		/// <para>By how much will the timebar be reduced?</para>
		/// Only important, when counting ability time or in 'Active Time' battles.
		/// </summary>
		[ORKEditorHelp("Timebar Use", "Reduces the combatants timebar by this value when the ability is used.", "")]
		[ORKEditorLayout("endTurn", false, endCheckGroup=true)]
		public float timebarUse = 1000;
		/// <summary>
		/// Use an ability specific action cost in 'Turn Based' battles.
		/// </summary>
		[ORKEditorHelp("Own Action Cost", "This ability uses its own action cost, overriding the default/ability action cost of turn based battles.", "")]
		[ORKEditorInfo("Turn Action Cost", "This ability can use its own action cost in turn based battles.", "")]
		public bool ownTurnActionCost = false;
		/// <summary>
		/// <para>ActionCostSetting that is used instead when ownActionCost is true.</para>
		/// By default, action setting of the battle system is used.
		/// </summary>
		[ORKEditorInfo(endFoldout=true)]
		[ORKEditorLayout("ownTurnActionCost", true, endCheckGroup=true, autoInit=true)]
		public ActionCost turnActionCostSetting;
		/// <summary>
		/// Use an ability specific action cost in 'Phase' battles.
		/// </summary>
		[ORKEditorHelp("Own Action Cost", "This ability uses its own action cost, overriding the default/ability action cost of phase battles.", "")]
		[ORKEditorInfo("Phase Action Cost", "This item can use its own action cost in phase battles.", "")]
		public bool ownPhaseActionCost = false;
		/// <summary>
		/// <para>ActionCostSetting that is used instead when ownActionCost is true.</para>
		/// By default, action setting of the battle system is used.
		/// </summary>
		[ORKEditorInfo(endFoldout=true)]
		[ORKEditorLayout("ownPhaseActionCost", true, endCheckGroup=true, autoInit=true)]
		public ActionCost phaseActionCostSetting;
		/// <summary>
		/// <para>Randomly decide if the target has been missed.</para>
		/// </summary>
		[ORKEditorHelp("Hit Chance", "The ability has a certain chance to hit or miss the target." +
			"\nIf not set, the ability will always hit.", "")]
		[ORKEditorInfo("Hit Chance (%)",
			"Define the hit chance of this ability." +
			"\nThe ability hits the target if the a random float number between two values" +
			" (default 0 and 100, you can change this in the game settings) is less or equal to this value.", "")]
		public bool useHitChance = false;
		/// <summary>
		/// If set, user changes are depending on the hit chance too.
		/// </summary>
		[ORKEditorHelp("For User Changes", "The hit chance is also used for the user changes." +
			"\nIf disabled, the user changes are always used.", "")]
		[ORKEditorLayout("useHitChance", true)]
		public bool useUserHitChance = false;
		/// <summary>
		/// <para>Do hit and miss happen with this ability?</para>
		/// </summary>
		[ORKEditorLayout(autoInit=true)]
		public FloatValue hitChance;
		/// <summary>
		/// The game event used when missing a target.
		/// </summary>
		[ORKEditorHelp("Miss Game Event", "Select the game event asset used when missing a target." +
			"\nThe user will be used as event object, the target will be used as starting object, " +
			"the action is available as (local) selected data via the key 'action'." +
			"\nThe event will perform per target, with and without using an actual action (i.e. battle events) " +
			"and shares local variables and selected data with battle events animating the action.", "")]
		[ORKEditorInfo(separator=true)]
		[ORKEditorLayout(autoInit=true)]
		public AssetSource<global::ORKGameEvent> missGameEvent;
		/// <summary>
		/// The game event used when the user changes miss.
		/// </summary>
		[ORKEditorHelp("User Miss Game Event", "Select the game event asset used when the status changes are used." +
			"\nThe user will be used as event object, the target will be used as starting object, " +
			"the action is available as (local) selected data via the key 'action'." +
			"\nThe event will perform per target, with and without using an actual action (i.e. battle events) " +
			"and shares local variables and selected data with battle events animating the action.", "")]
		[ORKEditorInfo(endFoldout=true)]
		[ORKEditorLayout("useUserHitChance", true, autoInit=true, endCheckGroup=true, endGroups=2)]
		public AssetSource<global::ORKGameEvent> userMissGameEvent;
		/// <summary>
		/// <para>Does performing a critical hit have to be checked with this ability?</para>
		/// </summary>
		[ORKEditorHelp("Critical Hit", "The ability can perform a critical hit." +
			"\nCritical hits have their own damage calculation." +
			"\nIf disabled, the ability can only perform normal damage.", "")]
		[ORKEditorInfo("Critical Chance (%)",
			"Define the critical hit chance of this ability." +
			"\nThe critical hit is performed if a random float number between two values" +
			" (default 0 and 100, you can change this in the game settings) is less or equal to this value.", "")]
		public bool hasCritical = false;
		/// <summary>
		/// The critical hit chance.
		/// </summary>
		[ORKEditorInfo(endFoldout=true)]
		[ORKEditorLayout("hasCritical", true, endCheckGroup=true, autoInit=true)]
		public FloatValue criticalChance;
		/// <summary>
		/// <para>Does the ability use its own cast time?</para>
		/// If disabled, the default cast time is used.
		/// </summary>
		[ORKEditorHelp("Own Cast Time", "This ability overrides the default cast time defined in the battle settings.", "")]
		[ORKEditorInfo("Cast Time Settings",
			"An ability can be casted for a set amount of time before it is used." +
			"\nThe cast time can be displayed in a HUD (either as a number or a bar)." +
			"\nWhen using a formula to calculate the cast time, the user of the ability is used as user and target of the formula.", "")]
		public bool ownCastTime = false;
		/// <summary>
		/// The cast time settings.
		/// </summary>
		[ORKEditorInfo(endFoldout=true)]
		[ORKEditorLayout("ownCastTime", true, endCheckGroup=true, autoInit=true)]
		public CastTimeSettings castTime;
		/// <summary>
		/// <para>Select in what way the ability ends or is available.</para>
		/// </summary>
		[ORKEditorHelp("Reuse After", "The ability can be reused after:" +
			"- None: The ability can be reused immediately." +
			"\n- Turn: The ability can be reused after a set amount of turns." +
			"\n- Time: The ability can be reused after a set amount of time.", "")]
		[ORKEditorInfo("Reuse Settings",
			"An ability can be optionally blocked from reusing for a defined amount of turns or time." +
			"\nWhen using a formula to calculate the reuse turns/time, the user of the ability is used as user and target of the formula.",
			"", isEnumToolbar=true, toolbarWidth=75)]
		public EndAfter reuseType = EndAfter.None;
		/// <summary>
		/// Reuse after can be counted per single ability, ability type or root ability type (and all subtypes).
		/// </summary>
		[ORKEditorHelp("Block Scope", "Select the scope that will be blocked:" +
			"\n- Single: This ability is blocked." +
			"\n- Type: All abilities of this ability's ability type are blocked." +
			"\n- Root Type: All abilities of this ability's root ability type are blocked" +
			" (i.e. the uppermost type in the ability type tree and all it's sub-types)." +
			"\n- All: All abilites are blocked.", "")]
		[ORKEditorLayout("reuseType", EndAfter.None, elseCheckGroup=true)]
		public UseBlockScope reuseScope = UseBlockScope.Single;
		/// <summary>
		/// The turns or time until the ability can be reused.
		/// </summary>
		[ORKEditorInfo(endFoldout=true)]
		[ORKEditorLayout(endCheckGroup=true, autoInit=true)]
		public FloatValue reuseAfter;
		/// <summary>
		/// <para>Is an delay set, when using this ability?</para>
		/// </summary>
		[ORKEditorHelp("Use Delay Time", "This ability sets the user's delay time." +
			"\nA combatant can't perform actions (e.g. attack, use an ability or item) during the delay time.", "")]
		[ORKEditorInfo("Delay Time",
			"Abilities can set a delay time after being used." +
			"\nA combatant can't perform actions (e.g. attack, use an ability or item) during the delay time." +
			"\nWhen using a formula, the user of the ability is used as both user and target.", "")]
		public bool useDelay = false;
		/// <summary>
		/// <para> The time (s) used to delay an action after performing it.</para>
		/// </summary>
		[ORKEditorInfo(separator = true, labelText = "Delay Time (s)", endFoldout=true)]
		[ORKEditorLayout("useDelay", true, endCheckGroup=true, autoInit=true)]
		public FloatValue delayTime;
		/// <summary>
		/// <para>Does the ability call a global event?</para>
		/// </summary>
		[ORKEditorHelp("Call Global Event", "The ability calls a global event.", "")]
		[ORKEditorInfo(separator = true, labelText = "Global Event")]
		[ORKEditorLayout(checkCallback="check:globalevent")]
		public bool callGlobalEvent = false;
		/// <summary>
		/// <para>Global event ID.</para>
		/// </summary>
		[ORKEditorHelp("Global Event", "Select the global event to be called on item use.", "")]
		[ORKEditorInfo(ORKDataType.GlobalEvents)]
		[ORKEditorLayout("callGlobalEvent", true, endCheckGroup=true)]
		public int globalEventID = 0;
		/// <summary>
		/// <para>Does the ability change the class of the target.</para>
		/// </summary>
		[ORKEditorHelp("Change Class", "The ability will change the class of the target.", "")]
		[ORKEditorInfo("Change Target Class", "An ability can change the class of a target combatant.", "")]
		public bool changeClass = false;
		/// <summary>
		/// The class change settings.
		/// </summary>
		[ORKEditorInfo(endFoldout=true)]
		[ORKEditorLayout("changeClass", true, endCheckGroup=true, autoInit=true)]
		public ClassChange classChange;
		/// <summary>
		/// <para>Does the ability change the random battle factor.</para>
		/// </summary>
		[ORKEditorHelp("Set Factor", "The ability will change the random battle factor when used.", "")]
		[ORKEditorInfo("Random Battle Factor",
			"An ability can change the random battle factor for a defined amount of time." +
			"\nThe random battle factor influences the chance of battles happening in 'Random Battle Areas'." +
			"\nA factor of 100 means the default chance (100 %), 50 is half chance, 200 is double chance." +
			"\nSet to 0 to prevent random battles from happening." +
			"\nThe random battle factor bonus of player group combatants is ignored while the factor is set by an ability.", "")]
		public bool setRandomBattleFactor = false;
		/// <summary>
		/// <para>The random battle factor (%) that will be used.</para>
		/// </summary>
		[ORKEditorHelp("Random Battle Factor", "The random battle factor (%) that will be used, e.g.:" +
			"\n- 100: default chance" +
			"\n- 200: double chance" +
			"\n- 50: half chance" +
			"\n- 0: no random battles", "")]
		[ORKEditorLayout("setRandomBattleFactor", true)]
		[ORKEditorLimit(0, false)]
		public float randomBattleFactor = 0;
		/// <summary>
		/// <para>The time for this action's random battle factor change.</para>
		/// </summary>
		[ORKEditorHelp("Time (s)", "The time in seconds until the random battle factor is reset." +
			"\nBased on game time, i.e. the time will also stop when pausing the game time.", "")]
		[ORKEditorInfo(endFoldout=true)]
		[ORKEditorLayout(endCheckGroup=true)]
		[ORKEditorLimit(0, false)]
		public float randomBattleFactorTime = 60;
		/// <summary>
		/// <para>Turn based manipulation settings.</para>
		/// </summary>
		[ORKEditorInfo("Turn Based Order Changes", "An ability can change the turn order in 'Turn Based' battles.", "", endFoldout=true)]
		public TurnBasedOrderChanges turnBasedOrderChanges = new TurnBasedOrderChanges();
		/// <summary>
		/// Does the ability change the timebar.
		/// </summary>
		[ORKEditorHelp("Change Timebar", "This ability changes the timebar of the target.", "")]
		[ORKEditorInfo("Active Time Order Changes", "An ability can change the timebar of a combatant in 'Active Time' battles.", "")]
		public bool changeTimebar = false;
		/// <summary>
		/// The timebar change operator.
		/// </summary>
		[ORKEditorHelp("Operator", "Defines how the timebar will be changed:" +
			"\n- Add: Adds the value to the current timebar value." +
			"\n- Sub: Subtracts the value from the current timebar value." +
			"\n- Multiply: Multiplies the current timebar value with the value." +
			"\n- Divide: Divides the current timebar value by the value." +
			"\n- Modulo: Uses the modulo operator, current timebar value % the value." +
			"\n- Power Of: The current timebar value to the power of the value." +
			"\n- Log: The current timebar value is used in a logarithmic calculation with the value as base." +
			"\n- Set: Sets the current timebar value to the value.", "")]
		[ORKEditorInfo(separator=true, labelText="Timebar Change")]
		[ORKEditorLayout("changeTimebar", true)]
		public FormulaOperator timebarChangeOperator = FormulaOperator.Add;
		/// <summary>
		/// The timebar change value.
		/// </summary>
		[ORKEditorLayout(autoInit=true)]
		public FloatValue timebarChange;
		/// <summary>
		/// The timebar change's rounding.
		/// </summary>
		[ORKEditorHelp("Result Rounding", "Rounds the result of the timebar change.\n- None: No rounding." +
			"\n- Ceil: The value will be rounded up (e.g. 14.2 will become 15)." +
			"\n- Floor: The value will be rounded down (e.g. 14.8 will become 14)." +
			"\n- Round: The value will be rounded to the nearest integer (e.g. 14.2 will become 14, 14.8 will become 15).", "")]
		[ORKEditorInfo(isEnumToolbar=true, toolbarWidth=75, endFoldout=true)]
		[ORKEditorLayout(endCheckGroup=true)]
		public Rounding timebarChangeRounding = Rounding.None;
		/// <summary>
		/// Does the ability change the actions per turn.
		/// </summary>
		[ORKEditorHelp("Change Actions Per Turn", "This ability changes the actions per turn of the target." +
			"\nPlease note that this is only used in 'Turn Based' and 'Phase' battles.", "")]
		[ORKEditorInfo("Actions Per Turn Changes", "An ability can change the actions per turn of a combatant in 'Turn Based' and 'Phase' battles.", "")]
		public bool changeActionsPerTurn = false;
		/// <summary>
		/// The actions per turn change will change the used actions per turn.
		/// </summary>
		[ORKEditorHelp("Used Actions Per Turn", "Change the used actions per turn instead of the actions per turn." +
			"\nThe used actions per turn define how many actions have already been used." +
			"\nE.g. use this to reset the used actions to 0, to allow using actions from the start.", "")]
		[ORKEditorInfo(separator=true, labelText="Actions Per Turn Change")]
		[ORKEditorLayout("changeActionsPerTurn", true)]
		public bool changeUsedActionsPerTurn = false;
		/// <summary>
		/// The actions per turn change operator.
		/// </summary>
		[ORKEditorHelp("Operator", "Defines how the timebar will be changed:" +
			"\n- Add: Adds the value to the current timebar value." +
			"\n- Sub: Subtracts the value from the current timebar value." +
			"\n- Multiply: Multiplies the current timebar value with the value." +
			"\n- Divide: Divides the current timebar value by the value." +
			"\n- Modulo: Uses the modulo operator, current timebar value % the value." +
			"\n- Power Of: The current timebar value to the power of the value." +
			"\n- Log: The current timebar value is used in a logarithmic calculation with the value as base." +
			"\n- Set: Sets the current timebar value to the value.", "")]
		public FormulaOperator actionsPerTurnChangeOperator = FormulaOperator.Add;
		/// <summary>
		/// The actions per turn change value.
		/// </summary>
		[ORKEditorLayout(autoInit=true)]
		public FloatValue actionsPerTurnChange;
		/// <summary>
		/// The actions per turn change's rounding.
		/// </summary>
		[ORKEditorHelp("Result Rounding", "Rounds the result of the actions per turn change.\n- None: No rounding." +
			"\n- Ceil: The value will be rounded up (e.g. 14.2 will become 15)." +
			"\n- Floor: The value will be rounded down (e.g. 14.8 will become 14)." +
			"\n- Round: The value will be rounded to the nearest integer (e.g. 14.2 will become 14, 14.8 will become 15).", "")]
		[ORKEditorInfo(isEnumToolbar=true, toolbarWidth=75, endFoldout=true)]
		[ORKEditorLayout(endCheckGroup=true)]
		public Rounding actionsPerTurnChangeRounding = Rounding.None;
		/// <summary>
		/// <para>Steal settings related to this ability.</para>
		/// </summary>
		[ORKEditorInfo("Steal Settings", "An ability can steal an item and money from the target.", "", endFoldout=true, endFolds=2)]
		public StealChance stealChance = new StealChance();
		/// <summary>
		/// <para>Use a special battle animation when starting this ability.</para>
		/// If user combatant has start actions, those are played at first.
		/// </summary>
		[ORKEditorHelp("Use Start Animation", "This ability uses the ability start animation defined in the default battle animations" +
			" ('Battle System > Battle Settings') or by the user combatant." +
			"\nThe ability start animation's battle events will be used before this ability's battle events.", "")]
		[ORKEditorInfo(
			"Battle Animation",
			"Define if and how the ability will be animated." +
			"\nAn ability can be animated using one or multiple battle events." +
			"\nYou can override a battle event's prefabs and audio clips - allowing them to be shared across multiple abilities, items or other animations." +
			"\nCombatants can optionally override this ability's battle animations.")]
		public bool useStartAnimation = true;
		/// <summary>
		/// <para>Use a special battle animation when ending this ability.</para>
		/// If user combatant has end actions, those are played at first.
		/// </summary>
		[ORKEditorHelp("Use End Animation", "This ability uses the ability end animation defined in the default battle animations" +
			" ('Battle System > Battle Settings') or by the user combatant." +
			"\nThe ability end animation's battle events will be used after this ability's battle events.", "")]
		public bool useEndAnimation = true;
		/// <summary>
		/// <para>Ability's battle animation setting.</para>
		/// </summary>
		[ORKEditorInfo(endFoldout=true)]
		public BattleAnimationSetting battleAnimation = new BattleAnimationSetting();
		/// <summary>
		/// <para>This ability's activation tags.</para>
		/// Damage Dealers can check for this when being enabled
		/// to activate/deactivate or change its behaviour.
		/// </summary>
		[ORKEditorHelp("Tag", "Define the tag that will be used to activate/deactivate the damage dealer." +
			"\nDamage dealers that match one of the defined tags will be activated/deactivated, ignoring if they're set up for this ability or not.", "")]
		[ORKEditorInfo("Damage Dealer Settings",
			"Add tags to this ability." +
			"\nDamage dealers that match one of the defined tags will be activated/deactivated, ignoring if they're set up for this ability or not." +
			"\nDamage dealers can also use battle events for more complex actions when hitting a damage zone.", "", hideName=true)]
		[ORKEditorArray(false, "Add Tag",
			"Adds a tag.\nDamage dealers that match one of the defined tags will be activated/deactivated, ignoring if they're set up for this ability or not.", "",
			"Remove", "Removes this tag.", "", isHorizontal=true)]
		public string[] activationTags = new string[0];
		/// <summary>
		/// <para>Damage Dealer activation settings.</para>
		/// </summary>
		[ORKEditorInfo(separator=true, endFoldout=true)]
		public DamageDealerActivation ddActivation = new DamageDealerActivation();
		/// <summary>
		/// <para>Enabled status and game variable requirements.</para>
		/// </summary>
		[ORKEditorHelp("Use Requirements", "Use status requirements and game variable conditions.", "")]
		[ORKEditorInfo("Requirements",
			"Using this ability can depend on status requirements, game variable conditions and ability combos." +
			"\nThe combatant using the ability is used for status checks and object game variables.")]
		public bool useRequirements = false;
		/// <summary>
		/// <para>The requirements to use this ability.</para>
		/// </summary>
		[ORKEditorInfo(separator=true)]
		[ORKEditorLayout("useRequirements", true, endCheckGroup=true, autoInit=true)]
		public SimpleCombatantRequirement requirement;
		/// <summary>
		/// <para>List of abilities that need to be used beforehand to allow using this ability.</para>
		/// </summary>
		[ORKEditorInfo(endFoldout=true, separator=true, labelText="Ability Combo")]
		public AbilityCombo[] abilityCombo = new AbilityCombo[0];
		/// <summary>
		/// <para>When to automatically consume the use costs?</para>
		/// </summary>
		[ORKEditorHelp("Auto Consume", "Select if the use costs will automatically be consumed when the ability is used (i.e. before the battle events):" +
			"\n- No: Only when the ability outcome is calculated or through the event system." +
			"\n- Without Targets: When the ability is used without targets (e.g. 'None' target range)." +
			"\n- Always: The use costs will always be consumed when the ability is used." +
			"\n- On Selection: The use costs will be consumed after selecting/adding the ability action to the system.", "")]
		[ORKEditorInfo("Use Cost", "These settings define the costs for using the ability.", "")]
		public UseCostAutoConsumeType autoConsumeType = UseCostAutoConsumeType.WithoutTargets;
		/// <summary>
		/// <para>Use count settings.</para>
		/// </summary>
		[ORKEditorInfo(
			"Use Count",
			"Optionally limit using this ability to a defined number of uses." +
			"\nThe use count can be auto reset and also changed using the event system." +
			"\nEach use reduces the available uses by 1.", "", endFoldout=true)]
		public UseCountSettings useCount = new UseCountSettings();
		/// <summary>
		/// Status changes performed on the user.
		/// </summary>
		[ORKEditorInfo("Status Changes",
			"These settings define how the user's status values and status effects are affected when the ability is used.",
			"", endFoldout=true)]
		public StatusChange useCost = new StatusChange();
		/// <summary>
		/// Show removing items in notifications?
		/// </summary>
		[ORKEditorHelp("Show Notification", "Removing the items from the inventory will display a notification.", "")]
		[ORKEditorInfo(
			"Consume Items",
			"An ability can consume (or add) items when used." +
			"\nThe ability can't be used if the needed item isn't in the inventory." +
			"\nItems are only consumed when the ability is used by a combatant of the player group.")]
		public bool itemShowNotification = true;
		/// <summary>
		/// Show removing items in console.
		/// </summary>
		[ORKEditorHelp("Show Console", "Removing the items from the inventory will be displayed in the console.", "")]
		public bool itemShowConsole = true;
		/// <summary>
		/// <para>Required items to use this abilities.</para>
		/// </summary>
		[ORKEditorInfo(endFoldout=true, endFolds=2)]
		[ORKEditorArray(false, "Add Item Consume", "An item consume setting is added to the list.", "",
			"Remove", "Removes the item consume setting from the list.", "", isCopy=true, isMove=true,
			foldout=true, foldoutText=new String[]{"Item Consume", "Define the item that will be consumed/added when using this ability.", ""})]
		public ItemCost[] itemConsume = new ItemCost[0];
		/// <summary>
		/// <para>Set if user changes only work on a target hit.</para>
		/// </summary>
		[ORKEditorHelp("Target Hit Only", "User changes (including critical) will only be used if at least 1 target was hit." +
			"\nIf disabled, user changes will be used in any case.", "")]
		[ORKEditorInfo(
			"User Changes",
			"These settings define how the ability affects the user's status values and status effects when the ability hits a target.")]
		public bool userChangeTargetHitOnly = false;
		/// <summary>
		/// What changes happen to the user?
		/// </summary>
		[ORKEditorInfo(endFoldout=true)]
		public StatusChange userChange = new StatusChange();
		/// <summary>
		/// <para>What changes happen to the user on a critical hit?</para>
		/// </summary>
		[ORKEditorInfo(
			"User Critical Changes",
			"These settings define how the ability affects the users status values and status effects on a critical hit.",
			"", endFoldout=true)]
		[ORKEditorLayout("hasCritical", true, autoInit=true)]
		public StatusChange userCriticalChange = null;
		/// <summary>
		/// What changes happen to the target?
		/// </summary>
		[ORKEditorInfo(
			"Target Changes",
			"These settings define how the ability affects the targets status values and status effects.",
			"", endFoldout=true)]
		[ORKEditorArray(false, "Add Target Change", "Adds target change settings.", "",
			"Remove", "Removes these target change settings.", "", isCopy=true, isMove=true,
			foldout=true, foldoutText=new String[]{"Target Change", "Define the changes that will be applied to the target and if the target is an enemy, ally or the faction is ignored.", ""})]
		public TargetStatusChange[] targetChange = new TargetStatusChange[0];
		/// <summary>
		/// <para>What changes happen to the target on a critical hit?</para>
		/// </summary>
		[ORKEditorInfo(
			"Target Critical Changes",
			"These settings define how the ability affects the targets status values and status effects on a critical hit.",
			"", endFoldout=true)]
		[ORKEditorLayout(autoInit=true, endCheckGroup=true)]
		[ORKEditorArray(false, "Add Target Change", "Adds target change settings.", "",
			"Remove", "Removes these target change settings.", "", isCopy=true, isMove=true,
			foldout=true, foldoutText=new String[]{"Target Change", "Define the changes that will be applied to the target and if the target is an enemy, ally or the faction is ignored.", ""})]
		public TargetStatusChange[] targetCriticalChange = null;
		
		/// <summary>
		/// <para>Sets all needed data to this instance.</para>
		/// </summary>
		/// <param name="data">Data to set on this instance.</param>
		public override void SetData(DataObject data)
		{
			base.SetData(data);

			// Data saved by version 2.0.0 kept status requirements in a separate "req" list.
			// Finding entries there turns on useRequirements and builds the requirement from them.
			if (ORK.LoadedVersion == "2.0.0")
			{
				DataObject[] regs;
				data.Get("req", out regs);
				if (regs != null && regs.Length > 0)
				{
					useRequirements = true;
					requirement = new SimpleCombatantRequirement();
					data.Get<Needed>("needed", ref requirement.needed);
					requirement.req = new StatusRequirement[regs.Length];
					for (int i = 0; i < regs.Length; ++i)
					{
						requirement.req[i] = new StatusRequirement();
						requirement.req[i].SetData(regs[i]);
					}
				}
			}
			// The presence of "reuseTime" marks older data. Only the key that matches reuseType is
			// read, so a None type keeps the reuseAfter it already had.
			if (data.Contains<float>("reuseTime"))
			{
				if (EndAfter.Turn == this.reuseType)
				{
					int reuseTurns = 0;
					data.Get("reuseTurns", ref reuseTurns);
					reuseAfter = new FloatValue(reuseTurns);
				}
				else if (EndAfter.Time == this.reuseType)
				{
					float time = 0;
					data.Get("reuseTime", ref time);
					reuseAfter = new FloatValue(time);
				}
			}
			// Older action costs are only moved over when the own-cost flag was already read as on
			// by base.SetData.
			if (this.ownTurnActionCost && data.Contains<DataObject>("turnActionCost"))
			{
				this.turnActionCostSetting = new ActionCost();
				this.turnActionCostSetting.cost.SetData(data.GetFile("turnActionCost"));
			}
			if (this.ownPhaseActionCost && data.Contains<DataObject>("phaseActionCost"))
			{
				this.phaseActionCostSetting = new ActionCost();
				this.phaseActionCostSetting.cost.SetData(data.GetFile("phaseActionCost"));
			}
			// Older data keeps cast time either as a flag with its settings inline or as a plain
			// time. A time of 0 or less means no own cast time.
			if (data.Contains<bool>("useCastTime"))
			{
				// update
				bool castUse = false;
				data.Get("useCastTime", ref castUse);
				if (castUse)
				{
					this.ownCastTime = true;
					this.castTime = new CastTimeSettings();
					this.castTime.SetData(data);
				}
			}
			else if (data.Contains<float>("castTime"))
			{
				float cTime = 0;
				data.Get("castTime", ref cTime);
				if (cTime > 0)
				{
					this.ownCastTime = true;
					this.castTime = new CastTimeSettings();
					this.castTime.useCastTime = true;
					this.castTime.castTimeValue = new FloatValue(cTime);
				}
			}
			if (data.Contains<bool>("animate"))
			{
				// animation upgrade
				this.battleAnimation.UpgradeSetting(data, "animate", "animation");
			}
			if (data.Contains<bool>("removeTurnOrder"))
			{
				//  update
				this.turnBasedOrderChanges.SetData(data);
			}
			// An older single target change becomes a one-entry array. Critical changes are only
			// moved over when hasCritical is on.
			if (data.Contains<DataObject>("targetChange"))
			{
				// target changes upgrade
				this.targetChange = new TargetStatusChange[1] {new TargetStatusChange()};
				this.targetChange[0].SetData(data.GetFile("targetChange"));
				if (this.hasCritical && data.Contains<DataObject>("targetCriticalChange"))
				{
					this.targetCriticalChange = new TargetStatusChange[1] {new TargetStatusChange()};
					this.targetCriticalChange[0].SetData(data.GetFile("targetCriticalChange"));
				}
			}
		}
		
		/// <summary>
		/// <para>Checks and consumes the item consume settings.</para>
		/// </summary>
		/// <param name="combatant">Combatant using this ability.</param>
		/// <returns>True, if the items were consumed, false if not.</returns>
		public bool ConsumeItems(Combatant combatant)
		{
			// Items are removed one setting at a time as each is checked. If a later setting is
			// missing, the earlier ones stay consumed and false is returned. Call CheckItems first
			// to avoid a partial use.
			for (int n = 0; n < this.itemConsume.Length; ++n)
			{
				if (this.itemConsume[n].Has(combatant.Inventory, combatant, combatant))
				{
					this.itemConsume[n].Remove(combatant.Inventory, combatant, combatant,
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
		/// <para>Checks the item consume settings.</para>
		/// </summary>
		/// <param name="combatant">Combatant using this ability.</param>
		/// <returns>True, if the items are in the inventory, false if not.</returns>
		public bool CheckItems(Combatant combatant)
		{
			// An empty itemConsume list always passes.
			for (int n = 0; n < this.itemConsume.Length; ++n)
			{
				if (!this.itemConsume[n].Has(combatant.Inventory, combatant, combatant))
				{
					return false;
				}
			}
			return true;
		}
		
		/// <summary>
		/// <para>Returns the action cost of this ability.</para>
		/// Returns the ability's own, the player's battle actions per phase action costs or the default (0) if not used in 'Turn Based' or 'Phase' battle (or no battle system).
		/// </summary>
		/// <returns>Actioncost of this ability.</returns>
		/// <param name="user">Combatant using this ability.</param>
		/// <param name="localVariables">Local variables.</param>
		/// <param name="selectedData">Action data.</param>
		public float GetActionCost(Combatant user, VariableHandler localVariables, SelectedDataHandler selectedData)
		{
			// get battle type
			if (ORK.Battle.System != null)
			{
				return this.GetActionCost(user, ORK.Battle.Type, localVariables, selectedData);
			}
			// With no battle system there is no battle type, so the cost is 0.
			return 0.0f;
		}

		/// <summary>
		/// <para>Returns the action cost of this ability.</para>
		/// Returns the ability's own, the player's battle actions per phase action costs or the default (0) if not used in 'Turn Based' or 'Phase' battle (or no battle system).
		/// </summary>
		/// <returns>Action cost of this ability.</returns>
		/// <param name="user">Combatant using this ability.</param>
		/// <param name="type">The battle type.</param>
		/// <param name="localVariables">Local variables.</param>
		/// <param name="selectedData">Action data.</param>
		public float GetActionCost(Combatant user, BattleSystemType type, VariableHandler localVariables, SelectedDataHandler selectedData)
		{
			// 'Active Time'
			if (BattleSystemType.ActiveTime == type)
			{
				// With endTurn the cost is the full action border, so the timebar is emptied.
				// Otherwise only timebarUse is taken, 1000 by default.
				if (this.endTurn)
				{
					return ORK.Battle.SystemSettings.activeTime.actionBorder;
				}
				else
				{
					return this.timebarUse;
				}
			}
			// 'Turn Based'
			if (type == BattleSystemType.TurnBased)
			{
				// The order of choice is the ability's own cost, then the battle system's ability
				// cost, then its general action cost. Phase battles below follow the same order.
				if (this.ownTurnActionCost)
				{
					return this.turnActionCostSetting.GetCost(
						user, localVariables, selectedData);
				}
				else if (ORK.Battle.SystemSettings.turnBased.actionsPerTurn.ownAbilityCost)
				{
					return ORK.Battle.SystemSettings.turnBased.actionsPerTurn.defaultAbilityCostSetting.GetCost(
						user, localVariables, selectedData);
				}
				else
				{
					return ORK.Battle.SystemSettings.turnBased.actionsPerTurn.defaultActionCostSetting.GetCost(
						user, localVariables, selectedData);
				}
			}
			// 'Phase'
			else if (BattleSystemType.Phase == type)
			{
				if (this.ownPhaseActionCost)
				{
					return this.phaseActionCostSetting.GetCost(
						user, localVariables, selectedData);
				}
				else if (ORK.Battle.SystemSettings.phase.actionsPerTurn.ownAbilityCost)
				{
					return ORK.Battle.SystemSettings.phase.actionsPerTurn.defaultAbilityCostSetting.GetCost(
						user, localVariables, selectedData);
				}
				else
				{
					return ORK.Battle.SystemSettings.phase.actionsPerTurn.defaultActionCostSetting.GetCost(
						user, localVariables, selectedData);
				}
			}
			else
			{
				// Real time and other battle types have no action cost.
				return 0.0f;
			}
		}

		/// <summary>
		/// <para>Checks if this ability can be used based on the last used ability.</para>
		/// </summary>
		/// <returns>True, if the ability can be used.</returns>
		public bool CanUseCombo(int lastID)
		{
			// An empty combo list puts no limit on use. Otherwise the last used ability ID must
			// match one of the entries.
			if (this.abilityCombo.Length > 0)
			{
				for (int n = 0; n < this.abilityCombo.Length; ++n)
				{
					if (this.abilityCombo[n].abilityID == lastID)
					{
						return true;
					}
				}
				return false;
			}
			return true;
		}

		/// <summary>
		/// <para>Checks if this ability can be used.</para>
		/// </summary>
		/// <returns>True, if the ability can be used.</returns>
		/// <param name="user">User of the ability.</param>
		/// <param name="checkTime">Check time settings, requires to use this ability?</param>
		/// <param name="checkUseCosts">Check item settings, requires to use this ability?</param>
		/// <param name="ability">Ability, that is being checked.</param>
		/// <param name="localVariables">Local variables.</param>
		/// <param name="selectedData">Selected action data.</param>
		public bool CanUse(Combatant user, bool checkTime, bool checkUseCosts,
			AbilityShortcut ability, VariableHandler localVariables, SelectedDataHandler selectedData)
		{
			// The checks run cheapest first and stop at the first failure. The action cost is only
			// checked when checkTime is set, and counter attacks skip it. Base and counter attacks
			// test the attack block, and other states test the per-ability block.
			return !user.Actions.BlockActionUse && user.Battle.DelayTime <= 0 && 
				(!this.useRequirements || this.requirement.Check(user)) &&
				(!checkUseCosts || (this.CheckItems(user) && this.useCost.CanUse(user, localVariables, selectedData))) &&
				(!checkTime || AbilityState.CounterAttack == ability.State || user.Battle.CanUse(this.GetActionCost(user, localVariables, selectedData)))&& 
				this.CanUseCombo(user.Abilities.LastAbilityID) &&
				!user.Battle.IsReuseBlocked(UseBlockType.Ability, ability.ID) &&
				(AbilityState.BaseAttack == ability.State || AbilityState.CounterAttack == ability.State ? 
					!user.Status.Effects.BlockAttack : !user.Status.Effects.IsAbilityUseBlocked(ability.ID, ability.TypeID));
		}

		/// <summary>
		/// <para>Uses the costs of this ability.</para>
		/// </summary>
		/// <param name="user">User of the ability.</param>
		/// <param name="ability">Ability, that is being executed (e.g. to use item status changes, use count).</param>
		/// <param name="localVariables">Local variables.</param>
		/// <param name="selectedData">Selected action data.</param>
		public void UseCosts(Combatant user, AbilityShortcut ability,
			VariableHandler localVariables, SelectedDataHandler selectedData)
		{
			// consume items
			this.ConsumeItems(user);
			// sub self statuschanges
			this.useCost.Use(user,
				user, null, 1, 1, ability,
			    null, false, null, localVariables, selectedData);
			// sub from counter
			if (ability != null && (!this.useCount.onlyInBattle || user.Battle.InBattle))
			{
				ability.UseCount--;
			}
			// level up by uses
			if (ability != null)
			{
				ability.UsesExperience(user, 1);
			}
		}
		
		/// <summary>
		/// <para>Uses the specified ability with a list of targets.</para>
		/// </summary>
		/// <param name="ability">Ability, that is being used.</param>
		/// <param name="user">Combatant using the ability.</param>
		/// <param name="target">Target combatants, that are being used on.</param>
		/// <param name="flyingTextTargetObject">Target gameObject used as FlyingText position.</param>
		/// <param name="fromAction">If set, this ability was called by the action processing (i.e. in battle) 
		/// (already consumed, delay).</param>
		/// <param name="animate">Play/show animations and effects.</param>
		/// <param name="doCounter">If false, counterable will be disabled (use 'UseCounter' for counter attacks).</param>
		/// <param name="doUseCosts">If false, use costs are disabled.</param>
		/// <param name="damageFactor">Damage factor (Used for Pure Time 'Critical Charge' analysis).</param>
		/// <param name="damageMultiplier">Damage multiplier (Used for Pure Time 'Critical Charge' analysis).</param>
		/// <param name="localVariables">Local variables.</param>
		/// <param name="selectedData">Action data.</param>
		/// <param name="notify">Notify delegate that is called after calculation.</param>
		/// <param name="action">The ability action, used to get predetermined results.</param>
		public void UseAccess(AbilityShortcut ability, Combatant user, List<Combatant> target, 
			GameObject flyingTextTargetObject, bool fromAction, bool animate, bool doCounter, bool doUseCosts, 
			float damageFactor, float damageMultiplier, VariableHandler localVariables, SelectedDataHandler selectedData,
			ActionCalculationFinished notify, AbilityAction action)
		{
			ORK.Access.Action.UseAbility(ability, user, target, flyingTextTargetObject, fromAction, animate,
				doCounter, doUseCosts, damageFactor, damageMultiplier, localVariables, selectedData, notify,
				action);
		}

		/// <summary>
		/// <para>Uses the specified ability with a list of targets.</para>
		/// </summary>
		/// <param name="ability">Ability, that is being used.</param>
		/// <param name="user">Combatant using the ability.</param>
		/// <param name="target">Target combatants, that are being used on.</param>
		/// <param name="flyingTextTargetObject">Target gameObject used as FlyingText position.</param>
		/// <param name="fromAction">If set, this ability was called by the action processing (i.e. in battle) 
		/// (already consumed, delay).</param>
		/// <param name="animate">Play/show animations and effects.</param>
		/// <param name="doCounter">If false, counterable will be disabled (use 'UseCounter' for counter attacks).</param>
		/// <param name="doUseCosts">If false, use costs are disabled.</param>
		/// <param name="damageFactor">Damage factor (Used for Pure Time 'Critical Charge' analysis).</param>
		/// <param name="damageMultiplier">Damage multiplier (Used for Pure Time 'Critical Charge' analysis).</param>
		/// <param name="localVariables">Local variables.</param>
		/// <param name="selectedData">Action data.</param>
		/// <param name="notify">Notify delegate that is called after calculation.</param>
		/// <param name="action">The ability action, used to get predetermined results.</param>
		public void Use(AbilityShortcut ability, Combatant user, List<Combatant> target, 
			GameObject flyingTextTargetObject, bool fromAction, bool animate, bool doCounter, bool doUseCosts, 
			float damageFactor, float damageMultiplier, VariableHandler localVariables, SelectedDataHandler selectedData,
			ActionCalculationFinished notify, AbilityAction action)
		{
			ActionResults results = new ActionResults();
			DamageType damageType = null;
			// A damage type is only looked up when animating, because it is only used for effects
			// such as evade animations. Without animation the changes get null.
			if (animate)
			{
				if (ability.Setting.ownDamageType)
				{
					damageType = ORK.DamageTypes.Get(ability.Setting.damageTypeID);
				}
				else
				{
					damageType = ORK.DamageTypes.Get(ORK.AbilityTypes.Get(ability.Setting.abilityType).damageTypeID);
				}
			}
			// Costs are paid before any target is processed, so a use where every target misses
			// still pays them.
			if (doUseCosts)
			{
				UseCosts(user, ability, localVariables, selectedData);
			}
			// loop through targets
			int hitCount = 0;
			for (int n = 0; n < target.Count; ++n)
			{
				// reflect
				if (this.reflectable && target[n].Status.Effects.Reflect)
				{
					// Reflection replaces the entry in the caller's target list itself, so the
					// later counter loop sees the user here and skips it, and the caller's list
					// stays changed after this call returns.
					target[n] = user;
				}
				// scan for bestiary
				if (this.scanTarget && user.IsPlayerControlled() && target[n].IsEnemy(user))
				{
					ORK.Game.Bestiary.SetComplete(target[n], new int[1] {ORK.Game.AreaID},
						this.scanIgnoreNotScanable, this.scanIgnoreNoEntry);
				}
				// predetermined result
				CombatantBattleActionResult predetermined = action != null && action.PredeterminedResults != null ?
					action.PredeterminedResults.GetResult(target[n]) : CombatantBattleActionResult.None;
				// not blocked
				if (CombatantBattleActionResult.None == predetermined ? 
					(AbilityState.BaseAttack == ability.State || AbilityState.CounterAttack == ability.State ? 
					target[n].Status.Effects.IsAttackChangesBlocked() : target[n].Status.Effects.IsAbilityChangesBlocked(ability.ID, ability.TypeID)) :
					CombatantBattleActionResult.Block == predetermined)
				{
					results.block++;
					// The block text is left out for targets set to hide block texts, but the
					// block is still counted.
					if (!target[n].Setting.blockFlyingTextsBlocking)
					{
						ORK.Access.Battle.ShowBlockFlyingText("", target[n], flyingTextTargetObject, ability);
					}
				}
				else
				{
					// normal hit or critical hit
					if (CombatantBattleActionResult.None == predetermined ? 
						!this.useHitChance || ORK.GameSettings.CheckRandom(
						this.hitChance.GetValue(user, target[n], localVariables, selectedData) + user.Status.GetHitBonus()) :
						CombatantBattleActionResult.Hit == predetermined || CombatantBattleActionResult.Critical == predetermined)
					{
						// The hit is counted before the dead and revive check, so a hit on a dead
						// target that can't be revived still makes user changes possible under
						// userChangeTargetHitOnly.
						++hitCount;
						// Revive needs all three: the target is dead, this level revives, and the
						// target's own setting allows it. A dead target without all three gets no
						// effects, but the hit still counts.
						bool canRevive = target[n].Status.IsDead && this.revive && !target[n].Setting.noRevive;
						// revive
						if (!target[n].Status.IsDead || canRevive)
						{
							// perform revive
							if (canRevive)
							{
								// The death state is set before the target changes run, so healing
								// in targetChange applies to a living combatant.
								target[n].Status.DeathState = CombatantDeathState.Alive;
								if (animate)
								{
									target[n].Animations.Play(ORK.AnimationTypes.reviveID);
								}
							}
							// check end states
							if (AbilityState.BaseAttack == ability.State || AbilityState.CounterAttack == ability.State)
							{
								target[n].Status.Effects.CheckEndAttack();
							}
							else
							{
								target[n].Status.Effects.CheckEndAbility(ability.ID, ability.TypeID);
							}
							// crit calculation
							if (CombatantBattleActionResult.None == predetermined ? 
								this.hasCritical && ORK.GameSettings.CheckRandom(
								this.criticalChance.GetValue(user, target[n], localVariables, selectedData) + user.Status.GetCriticalBonus()) :
								CombatantBattleActionResult.Critical == predetermined)
							{
								//##### CRITICAL #####//
								//=== CHANGE VALUES ===//
								if (this.targetCriticalChange != null)
								{
									for (int k = 0; k < this.targetCriticalChange.Length; ++k)
									{
										if (this.targetCriticalChange[k].CanUse(user, target[n]))
										{
											this.targetCriticalChange[k].Use(
												user, target[n], flyingTextTargetObject,
												damageFactor, damageMultiplier, ability, results, true,
												damageType, localVariables, selectedData);
										}
									}
								}
							}
							else
							{
								//===== HIT ======//
								//=== CHANGE VALUES ===//
								for (int k = 0; k < this.targetChange.Length; ++k)
								{
									if (this.targetChange[k].CanUse(user, target[n]))
									{
										this.targetChange[k].Use(
											user, target[n], flyingTextTargetObject,
											damageFactor, damageMultiplier, ability, results, false,
											damageType, localVariables, selectedData);
									}
								}
							}
							//==== CHANGE TURN ORDER ====//
							this.turnBasedOrderChanges.Use(user, target[n], localVariables, selectedData);
							//==== CHANGE TIMEBAR ====//
							if (this.changeTimebar && ORK.Battle.IsActiveTime())
							{
								float timeValue = target[n].Battle.ActionBar;
								ValueHelper.UseOperator(ref timeValue,
									this.timebarChange.GetValue(user, target[n], localVariables, selectedData),
									this.timebarChangeOperator);
								target[n].Battle.ActionBar = ValueHelper.GetRounded(timeValue, this.timebarChangeRounding);
							}
							//#### CHANGE ACTIONS PER TURN ####//
							if (this.changeActionsPerTurn && (ORK.Battle.IsTurnBased() || ORK.Battle.IsPhase()))
							{
								if (this.changeUsedActionsPerTurn)
								{
									float usedValue = target[n].Battle.UsedActionBar;
									ValueHelper.UseOperator(ref usedValue,
										this.actionsPerTurnChange.GetValue(user, target[n], localVariables, selectedData),
										this.actionsPerTurnChangeOperator);
									target[n].Battle.UsedActionBar = ValueHelper.GetRounded(usedValue, this.actionsPerTurnChangeRounding);
								}
								else
								{
									// When used action counts are not changed, the actions per
									// turn change writes to ActionBar, the same field the timebar
									// change uses.
									float timeValue = target[n].Battle.ActionBar;
									ValueHelper.UseOperator(ref timeValue,
										this.actionsPerTurnChange.GetValue(user, target[n], localVariables, selectedData),
										this.actionsPerTurnChangeOperator);
									target[n].Battle.ActionBar = ValueHelper.GetRounded(timeValue, this.actionsPerTurnChangeRounding);
								}
							}
							//==== CHANGE CLASS ====//
							if (this.changeClass && this.classChange != null)
							{
								this.classChange.Change(target[n]);
							}
							//==== STEAL ITEM ==== // ==== STEAL MONEY ====//
							this.stealChance.Steal(user, target[n], localVariables, selectedData);
						}
					}
					else
					{
						//===== MISS =====//
						results.miss++;
						if (!target[n].Setting.blockFlyingTextsMiss)
						{
							ORK.Access.Battle.ShowMissFlyingText("", target[n], flyingTextTargetObject, ability);
						}
						if (damageType != null && damageType.useEvade)
						{
							target[n].Animations.Play(damageType.evadeAnimationTypeID);
						}
						// The miss event starts once per missed target, with that target as the
						// starting object.
						global::ORKGameEvent missEvent = (global::ORKGameEvent)this.missGameEvent;
						if (missEvent != null)
						{
							ORK.GameEventTicker.StartEvent(missEvent, user, target[n], selectedData, localVariables, true, null);
						}
					}
				}
			}
			// reset predetermined results
			if (action != null && action.PredeterminedResults != null && action.PredeterminedResults.useOnce)
			{
				action.PredeterminedResults = null;
			}
			// change user status and clear dead combatants
			if (!this.userChangeTargetHitOnly || hitCount > 0)
			{
				if (!this.useHitChance || !this.useUserHitChance || ORK.GameSettings.CheckRandom(
					this.hitChance.GetValue(user, user, localVariables, selectedData) + user.Status.GetHitBonus()))
				{
					// The user critical roll uses the user as both user and target of the chance
					// formula, so a formula that reads target values gets the user's own values
					// here.
					if (this.hasCritical && ORK.GameSettings.CheckRandom(
						this.criticalChance.GetValue(user, user, localVariables, selectedData) + user.Status.GetCriticalBonus()))
					{
						// userCriticalChange is only set up in the editor while hasCritical is on,
						// so this assumes a critical level always has it filled in.
						this.userCriticalChange.Use(
							user, user, null, damageFactor, damageMultiplier, ability,
							null, false, damageType, localVariables, selectedData);
					}
					else
					{
						this.userChange.Use(
							user, user, null, damageFactor, damageMultiplier, ability,
							null, false, damageType, localVariables, selectedData);
					}
				}
				else
				{
					global::ORKGameEvent userMissEvent = (global::ORKGameEvent)this.userMissGameEvent;
					if (userMissEvent != null)
					{
						ORK.GameEventTicker.StartEvent(userMissEvent, user, user, selectedData, localVariables, true, null);
					}
				}
			}
			// counter
			if (doCounter && this.counterable)
			{
				for (int n = 0; n < target.Count; ++n)
				{
					if (user != target[n])
					{
						// call counter
						// important: The target being countered will perform a counter (so the '<target id>.counter' will be its own ability)
						//            The '<user id>.counter' is the user, though (similiar to perform the base attack of this target).
						if (ORK.Battle.IsRealTime())
						{
							target[n].Abilities.UseCounter(user);
						}
						else if (target[n].Abilities.UseCounter(user))
						{
							results.AddCounter(target[n]);
						}
					}
				}
			}
			// factor
			if (this.setRandomBattleFactor)
			{
				ORK.Game.SetRandomBattleFactor(this.randomBattleFactor, this.randomBattleFactorTime);
			}
			// event
			if (this.callGlobalEvent && ability.Setting.useableIn == UseableIn.Field)
			{
				// cannot use characters in battle, as they're not part of the map scene
				ORK.GlobalEvents.CallGlobalEvent(this.globalEventID, user);
			}
			// had not been used already
			if (!fromAction)
			{
				// reuse, after
				this.SetReuseAfter(user, ability.ID, selectedData);
			}
			// notify
			if (notify != null)
			{
				notify(results);
			}
		}

		/// <summary>
		/// Sets the reuse after.
		/// </summary>
		/// <param name="user">User.</param>
		/// <param name="realID">Real ID.</param>
		/// <param name="selectedData">Selected the action data.</param>
		public void SetReuseAfter(Combatant user, int realID, SelectedDataHandler selectedData)
		{
			// A block is added only for Turn or Time. For None the reuseAfter value is never read.
			if (EndAfter.Turn == this.reuseType || EndAfter.Time == this.reuseType)
			{
				user.Battle.AddUseBlock(new UseBlock(
					UseBlockType.Ability, this.reuseScope, realID,
					this.reuseAfter.GetValue(user, user, null, selectedData), this.reuseType));
			}
			if (this.useDelay)
			{
				// This overwrites any remaining delay and does not add to it. CanUse rejects every
				// use while the delay is above 0.
				user.Battle.DelayTime = this.delayTime.GetValue(user, user, null, selectedData);
			}
		}
		
		/// <summary>
		/// <para>Predetermines the results.</para>
		/// </summary>
		/// <returns>The results.</returns>
		/// <param name="ability">Ability.</param>
		/// <param name="user">User.</param>
		/// <param name="target">Target.</param>
		/// <param name="localVariables">Local variables.</param>
		/// <param name="selectedData">Selected data.</param>
		public ActionResultsPredetermined PredetermineResults(AbilityShortcut ability,
			Combatant user, List<Combatant> target,
			VariableHandler localVariables, SelectedDataHandler selectedData)
		{
			// create
			ActionResultsPredetermined results = new ActionResultsPredetermined();
			// loop through targets
			for (int n = 0; n < target.Count; ++n)
			{
				// reflect
				Combatant cace = target[n];
				if (this.reflectable && cace.Status.Effects.Reflect)
				{
					// Unlike Use, this only swaps a local copy and leaves the target list
					// untouched. The result is stored against the user, so a reflected target's
					// predetermined result is looked up by the user's combatant when Use runs.
					cace = user;
				}
				// block
				if (AbilityState.BaseAttack == ability.State || AbilityState.CounterAttack == ability.State
					? cace.Status.Effects.IsAttackChangesBlocked()
					: cace.Status.Effects.IsAbilityChangesBlocked(ability.ID, ability.TypeID)
				)
				{
					results.Add(cace, CombatantBattleActionResult.Block);
				}
				else
				{
					// normal hit or critical hit
					if (!this.useHitChance || ORK.GameSettings.CheckRandom(
						this.hitChance.GetValue(user, cace, localVariables, selectedData) + user.Status.GetHitBonus()))
					{
						// A dead target that can't be revived still counts as a hit here but gets
						// no entry at all. Use then finds None for it and rolls the hit chance
						// again, ignoring the earlier outcome.
						bool canRevive = cace.Status.IsDead && this.revive && !cace.Setting.noRevive;
						// revive
						if (!cace.Status.IsDead || canRevive)
						{
							if (this.hasCritical && ORK.GameSettings.CheckRandom(
								this.criticalChance.GetValue(user, cace, localVariables, selectedData) + user.Status.GetCriticalBonus()))
							{
								results.Add(cace, CombatantBattleActionResult.Critical);
							}
							else
							{
								results.Add(cace, CombatantBattleActionResult.Hit);
							}
						}
					}
					else
					{
						results.Add(cace, CombatantBattleActionResult.Miss);
					}
				}
			}
			// Only blocked, missed, hit and critical targets are added. A dead target that can't
			// be revived gets no entry.
			return results;
		}
	}
}
