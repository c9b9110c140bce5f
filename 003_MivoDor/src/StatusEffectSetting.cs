using System.Collections.Generic;
using UnityEngine;
using System.Linq;

namespace MivoDor
{
	using UnityEngine.SceneManagement;

	/// <summary>
	/// Class for status effect settings.
	/// </summary>
    public class StatusEffectSetting : BaseLanguageData, IContent, IContentSimple, IStatusChanged
    {
		#region Variables

		/// <summary>
		/// The status effect type ID of this status effect.
		/// This will overwrite the groupID of IContentSimple.
		/// </summary>
		[ORKEditorHelp("Status Effect Type", "Select the status effect type of this status effect.\n" +
			"The effect type can be used to display only selected effects in HUDs or " +
			"remove all effects of a selected type in abilities, items or the event system.", "")]
		public int typeID = 0;
		/// <summary>
		/// The priority ID of the status effect.
		/// </summary>
		[ORKEditorHelp("Priority", "Set the priority of this effect.\n" +
			"All applied status effects of a combatant are sorted ascending by their priority, " +
			"i.e. the lowest priority number will be the first status effect.", "")]
		public int priority = 0;
		/// <summary>
		/// Defines whether or not the status effect should be hidden from the users.
		/// </summary>
		[ORKEditorHelp("Hidden", "This status effect is hidden from the player.\n" +
			"It wont be displayed in any listing (e.g. in HUDs), only if printed directly using text codes.", "")]
		public bool hidden = false;
		/// <summary>
		/// Defines whether or not the status effect will be saved in save games.
		/// </summary>
		[ORKEditorHelp("Save Game", "This status effect will be saved in save games when applied to a combatant.\n" +
			"If disabled, the status effect isn't saved with a combatant's status.", "")]
		public bool saveGame = true;
		/// <summary>
		/// Defines whether or not the status effect is stackable.
		/// </summary>
		[ORKEditorInfo(separator = true, labelText = "Stacking Settings")][ORKEditorHelp("Stackable",
			 "Select if this status effect is stackable (i.e. can be applied multiple times):\n" +
			 "- None: Not stackable, the effect can only be applied once.\n" +
			 "- Enabled: The effect is stackable.\n" +
			 "- Once Per Combatant: The effect is stackable, but can only be applied once per caster " +
			 "(i.e. combatant that casts the effect on the target).", "")]
		public EffectStacking stackable = EffectStacking.None;
		/// <summary>
		/// Defines whether or not the status effect will end for all stacked effects if one stacked instance has ended.
		/// </summary>
		[ORKEditorHelp("End Stack On Duration", "End all stacked status effects " +
			"when one of the stacked effects' duration runs out.", "")]
		[ORKEditorLayout("stackable", EffectStacking.None, elseCheckGroup = true)]
		public bool endStackOnDuration = false;
		/// <summary>
		/// Defines whether or not the status effect will be recasted when stackable.
		/// </summary>
		[ORKEditorHelp("Recast On Stack", "Recast all stacked status effects when reapplying one of the stacked effects " +
			"or adding a new effect to the stack.", "")]
		public bool recastOnStack = false;
		/// <summary>
		/// True if this status effect can only be stacked a number of times.
		/// </summary>
		[ORKEditorHelp("Set Max Stack", "Set the maximum number of times this status effect can be stacked.\n" +
			"If disabled, the effect can be stacked without limitations.", "")]
		public bool setMaxStack = false;
		/// <summary>
		/// The value of max stack.
		/// </summary>
		[ORKEditorHelp("Max Stack Count", "Define the maximum number of times this status effect can be stacked.", "")]
		[ORKEditorLayout("setMaxStack", true, endCheckGroup = true, endGroups = 2)]
		[ORKEditorLimit(1, false)]
		public int maxStack = 99;
		/// <summary>
		/// Defines whether or not the status effect has a hit chance.
		/// </summary>
		[ORKEditorHelp("Calculate Hit Chance", "If this status effect is applied will be decided by a formula.\n" +
			"If disabled, the status effect will always be applied.\n" +
			"This can be overridden by the different apply status effect settings (e.g. in abilities or items).", "")]
		[ORKEditorInfo(separator = true, labelText = "Hit Chance")]
		public bool useHitChance = false;
		/// <summary>
		/// The hit chance of the status effect.
		/// </summary>
		[ORKEditorInfo("Hit Chance (%)", "Define the hit chance.\n" +
			"The status effect applies if a random float number between two values " +
			"(default 0 and 100, you can change this in the game settings) is less or equal to this value.", "",
			endFoldout = true, endFolds = 2)]
		[ORKEditorLayout("useHitChance", true, endCheckGroup = true, autoInit = true)]
		public FloatValue hitChance;

		/// <summary>
		/// True when all actions of the combatant will be blocked.
		/// </summary>
		[ORKEditorHelp("Block All Actions", "The combatant can't select or perform any actions.\n" +
			"The turns are blocked as long as the status effect is active.", "")]
		[ORKEditorInfo("Effect Settings", "Status effects can prevent a combatant from using certain battle actions, " +
			"stop it's movement or reflect damage.", "")]
		public bool blockAllActions = false;

		/// <summary>
		/// If true, the combatant will not be able to move using the combat grid.
		/// </summary>
		[ORKEditorHelp("Stop Movement", "The combatant can't physically move, i.e. change its position.", "")]
		public bool stopMovement = false;
		/// <summary>
		/// True if the combatant is fully AI controlled after the effect was applied.
		/// </summary>
		[ORKEditorHelp("Force AI Controlled", "The combatant will be AI controlled.", "")]
		public bool forceAIControlled = false;
		/// <summary>
		/// Defines whether or not the combatant auto attacks the enemy.
		/// </summary>
		[ORKEditorHelp("Auto Attack", "The combatant automatically attacks the enemy using base attack.", "")]
		[ORKEditorInfo(separator = true)]
		public bool autoAttack = false;
		/// <summary>
		/// Defines whether or not the combatant auto attacks allies.
		/// </summary>
		[ORKEditorHelp("Attack Allies", "The combatant automatically attacks allies.", "")]
		public bool attackAllies = false;
		/// <summary>
		/// True if the user can't perform base attacks.
		/// </summary>
		[ORKEditorHelp("Block Attack", "The combatant can't use its base attack.", "")]
		[ORKEditorInfo(separator = true)]
		public bool blockAttack = false;
		/// <summary>
		/// True if the combatant can't perform defend action
		/// </summary>
		[ORKEditorHelp("Block Defend", "The combatant can't use the defend command.", "")]
		public bool blockDefend = false;
		/// <summary>
		/// True if the combatant can't use the escape action.
		/// </summary>
		[ORKEditorHelp("Block Escape", "The combatant can't use the escape command.", "")]
		public bool blockEscape = false;
		/// <summary>
		/// Defines if the combatant can change it's equipment.
		/// </summary>
		[ORKEditorHelp("Block Equipment", "The combatant can't change equipment.", "")]
		public bool blockEquipmentChange = false;
		/// <summary>
		/// Defines whether or not the combatant is able to give commands to others.
		/// </summary>
		[ORKEditorHelp("Block Command", "The combatant can't give commands to other combatants.", "")]
		public bool blockCommand = false;
		/// <summary>
		/// Defines whether or not the combatant reflects abilities.
		/// </summary>
		[ORKEditorHelp("Reflect Abilities", "Abilities set to be reflectable will be thrown back on the ability user.", "")]
		[ORKEditorInfo(separator = true)]
		public bool reflectAbilities = false;
		/// <summary>
		/// Defines whether or not the combatant is immune to turn order changes.
		/// </summary>
		[ORKEditorHelp("No Turn Order Change", "The combatant is immune to turn order changes ('Turn Based' battles).", "")]
		public bool noTurnOrderChange = false;
		/// <summary>
		/// Defines whether or not the combatant is immune to removing his turn (i.e. say 'ready').
		/// </summary>
		[ORKEditorHelp("No Turn Remove", "The combatant is immune to removing his turn ('Turn Based' battles).", "")]
		public bool noTurnRemove = false;
		/// <summary>
		/// Defines whether or not the combatant can use abilities.
		/// </summary>
		[ORKEditorHelp("Block Abilities", "The combatant can't use any abilities.\n" +
			"If disabled, you can optionally define abilities and ability types that will be blocked.", "")]
		[ORKEditorInfo(separator = true, labelText = "Ability Use Blocks")]
		public bool blockAbilities = false;
		/// <summary>
		/// The abilities and ability types that will be blocked for the combatant.
		/// </summary>
		[ORKEditorLayout("blockAbilities", false, endCheckGroup = true)] public LimitAbility blockAbilityUse =
			new LimitAbility();
		/// <summary>
		/// Defines whether or not the combatant can use items.
		/// </summary>
		[ORKEditorHelp("Block Items", "The combatant can't use any items.\n" +
			"If disabled, you can optionally define items and item types that will be blocked.", "")]
		[ORKEditorInfo(separator = true, labelText = "Item Use Blocks")]
		public bool blockItems = false;
		/// <summary>
		/// The items and item types that will be blocked for the combatant.
		/// </summary>
		[ORKEditorLayout("blockItems", false, endCheckGroup = true)][ORKEditorInfo(endFoldout = true)] public LimitItem blockItemUse =
			new LimitItem();
		
		/// <summary>
		/// Sets attack attibutes (used when status value change includes effect attributes etc.).
		/// </summary>
		[ORKEditorInfo("Attribute Settings", "Change a combatant's defence attributes " +
			"or the attack attributes of status value changes (abilities/items that allow effect attributes).", "",
			labelText = "Set Attack Attributes")]
		public AttackAttributeSelection[] setAtkAttribute = new AttackAttributeSelection[0];
		/// <summary>
		/// Sets defence attributes.
		/// </summary>
		[ORKEditorInfo(separator = true, labelText = "Set Defence Attributes", endFoldout = true)]
		public DefenceAttributeSelection[] setDefAttribute = new DefenceAttributeSelection[0];
		
		/// <summary>
		/// Defines how long the effect will be applied.
		/// </summary>
		[ORKEditorHelp("End After", "The status effect ends after:\n" +
			"- None: The status effect wont be removed.\n" +
			"- Turn Start: The status effect will be removed after a defined number of turns at the start of the turn.\n" +
			"- Turn End: The status effect will be removed after a defined number of turns at the end of the turn.\n" +
			"- Time: The status effect will be removed after a defined amount of seconds.", "")]
		[ORKEditorInfo("Effect End Settings", "Set when the effect ends, and if other status effects will also change.", "")]
		public EndAfterType endAfter = EndAfterType.None;
		/// <summary>
		/// Reduce time in battle.
		/// </summary>
		[ORKEditorHelp("In Battle", "The time will be reduced when the combatant is in battle.", "")]
		[ORKEditorLayout("endAfter", EndAfterType.Time)]
		public bool endAfterTimeInBattle = true;
		/// <summary>
		/// Reduce time in field.
		/// </summary>
		[ORKEditorHelp("In Field", "The time will be reduced when the combatant is in the field (i.e. not in battle).", "")]
		[ORKEditorLayout(endCheckGroup = true)]
		public bool endAfterTimeInField = true;
		/// <summary>
		/// Defines whether or not the effect ends after the user's turn.
		/// </summary>
		[ORKEditorHelp("User Extra Turn", "Add an extra turn when the user applies the effect to himself.\n" +
			"E.g. use this to avoid a 1 turn effect to be removed right after applying it.", "")]
		[ORKEditorLayout("endAfter", EndAfterType.TurnEnd, endCheckGroup = true)]
		public bool endUserExtraTurn = false;
		/// <summary>
		/// Defines the chance of removing the effect (used when reaching a defined turn amount).
		/// </summary>
		[ORKEditorHelp("Chance (%)", "The chance at which the status effect will be removed when exceeding the set turns.", "")]
		public float endChance = 100f;
		/// <summary>
		/// Defines how a recast will change the turn end.
		/// </summary>
		[ORKEditorHelp("On Recast", "Set how a recast of the status effect will change the turn/time end:\n" +
			"- Add: The default turns/time is added to the current amount of turns/time.\n" +
			"- Reset: The turns/time is reset to the default value.\n" +
			"- None: The turns/time wont change when reapplying the effect.", "")]
		[ORKEditorInfo(separator = true, isEnumToolbar = true, toolbarWidth = 75f)]
		[ORKEditorLayout("endAfter", EndAfterType.None, elseCheckGroup = true, endCheckGroup = true)]
		public EffectRecast effectRecast = EffectRecast.Reset;
		/// <summary>
		/// The turn/time duration of the status effect.
		/// </summary>
		[ORKEditorInfo(separator = true, labelText = "Turn/Time Duration")]
		[ORKEditorLayout("endAfter", EndAfterType.None, elseCheckGroup = true, endCheckGroup = true, autoInit = true)]
		public FloatValue endAfterDuration;

		/// <summary>
		/// Defines whether or not the effect will end with battle.
		/// </summary>
		[ORKEditorHelp("End With Battle", "The status effect will be removed at the end of a battle.", "")]
		[ORKEditorInfo(separator = true)]
		public bool endWithBattle = false;
		/// <summary>
		/// Defines whether or not the effect ends if a combatant was attacked with base attack
		/// </summary>
		[ORKEditorHelp("End On Attack", "The status effect will be removed if the combatant is hit by a base attack.", "")]
		public bool endOnAttack = false;
		/// <summary>
		/// Defines whether or not the effect will end if the combatant died
		/// </summary>
		[ORKEditorHelp("End On Death", "The status effect will be removed if the combatant dies.", "")]
		public bool endOnDeath = true;
		/// <summary>
		/// End status effect if a specific condition is met: must be hit by ability
		/// </summary>
		[ORKEditorHelp("End On Abilities", "The status effect will be removed if any ability is used on the combatant.\n" +
			"The combatant must be hit by the ability, if the ability misses, the status effect wont be removed.\n" +
			"If disabled, you can optionally define abilities and ability types that will remove the status effect.\n" +
			"If the ability misses, the effect won't be removed.", "")]
		[ORKEditorInfo(separator = true, labelText = "End On Ability")]
		public bool endOnAbilities = false;
		/// <summary>
		/// The abilities that will removed the effect.
		/// </summary>
		[ORKEditorLayout("endOnAbilities", false, endCheckGroup = true)] public LimitAbility endOnAbilityUse =
			new LimitAbility();
		/// <summary>
		/// Defines whether or not the effect will end if a combatant was hit by an item.
		/// </summary>
		[ORKEditorHelp("End On Items", "The status effect will be removed if any item is used on the combatant.\n" +
			"If disabled, you can optionally define items and item types that will remove the status effect.", "")]
		[ORKEditorInfo(separator = true, labelText = "End On Item")]
		public bool endOnItems = false;
		/// <summary>
		/// The items that will removed the effect.
		/// </summary>
		[ORKEditorLayout("endOnItems", false, endCheckGroup = true)] public LimitItem endOnItemUse =
			new LimitItem();
		/// <summary>
		/// The status effects that will be added or removed when the effect ends.
		/// </summary>
		[ORKEditorInfo(separator = true, labelText = "End Status Effect Casts")]
		[ORKEditorArray(true, "Add Effect Cast", "Adds a status effect that will be added or removed " +
			"when this status effect ends.\n", "", "Remove", "Remove this status effect end cast.", "")]
		public StatusEffectCast[] endCast = new StatusEffectCast[0];
		/// <summary>
		/// Defines whether or not the combatant will use an action at the end of the effect.
		/// </summary>
		[ORKEditorHelp("Use End Action", "The combatant will perform a battle action (e.g. attack or ability) after " +
			"this status effect ends.\nThe action will be performed the next time the combatant is able to choose " +
			"an action (i.e. when it's his turn).\n" +
			"Depending on the current battle system type, it can take a while before the action is performed.", "")]
		[ORKEditorInfo(separator = true, labelText = "End Action")]
		public bool useEndAction = false;
		/// <summary>
		/// Defines how the end action will be added to the next actions.
		/// </summary>
		[ORKEditorHelp("Next Action Change", "Select how the end action will be added to the combatant's next action list:\n" +
			"- Add: The action will be added at the end of the list " +
			"(i.e. it will be used after the previously added actions where used).\n" +
			"- Set: The combatant will remove all current actions on the list before adding the action " +
			"(i.e. it will be used next, previously added actions will be gone).\n" +
			"- First: The action will be added at the start of the list (i.e. it will be used next).", "")]
		[ORKEditorLayout("useEndAction", true)]
		public NextBattleActionChange endActionChange = NextBattleActionChange.Add;
		/// <summary>
		/// The action used at the end of the effect.
		/// </summary>
		[ORKEditorLayout(autoInit = true)]
		public ActionSelection endAction;
		/// <summary>
		/// Blocks the battle camera to be changed with this action.
		/// </summary>
		[ORKEditorHelp("Block Battle Camera", "Block battle camera changes for this action.\n" +
			"The battle camera settings can be found in 'Battle System > Battle Settings'.", "")]
		[ORKEditorInfo(endFoldout = true)]
		[ORKEditorLayout(endCheckGroup = true)]
		public bool endActionBlockBattleCamera = false;

		/// <summary>
		/// The status effect dependend status value changes.
		/// </summary>
		[ORKEditorInfo("Status Conditions", "Define status value manipulations of this status effect. " +
			"Status values manipulated by a status effect will be reset to their old value " +
			"after the status effect ends (except for 'Consumable type status values).", "", endFoldout = true)]
		public StatusConditionSetting[] condition = new StatusConditionSetting[0];
		
		/// <summary>
		/// List of events.
		/// </summary>
		[ORKEditorInfo("Game Events", "Optionally use game events on certain effect states, e.g. when applying or removing the effect.\n" +
			"The user (combatant who applied the effect) will be used as event object, the target " +
			"(combatant with the applied effect) will be used as starting object.", "", endFoldout = true)]
		[ORKEditorArray(false, "Add Game Event", "Adds a game event to this status effect.", "",
			"Remove", "Removes the game event.", "",
			isCopy = true, isMove = true, foldout = true,
			foldoutText = new[] {"Game Event",
			"Define the game event and when it will be used.", ""})]
		public StatusEffectEvent[] effectEvent = new StatusEffectEvent[0];

		/// <summary>
		/// Defines whether or not the status effect block attack changes, i.e. the battle action wont be used.
		/// </summary>
		[ORKEditorHelp("Block Attack Changes", "The status changes of base attacks will be blocked completly when used " +
			"against a combatant with this status effect applied.", "")]
		[ORKEditorInfo("Block Status Changes", "Status effects can completely block the status changes of base attacks, " +
			"abilities and items used on a combatant.\n" +
			"Blocked attacks and abilities wont do damage/refresh or change status effects.", "")]
		public bool blockChangesAttacks = false;
		/// <summary>
		/// Defines whether or not the status effect block effects on ability changes.
		/// </summary>
		[ORKEditorHelp("Block Abilities Changes", "The status changes of any ability will be blocked completely when used " +
			"against a combatant with this status effect applied.\n" +
			"If disabled, you can optionally define abilities and ability types that will be blocked.", "")]
		[ORKEditorInfo(separator = true, labelText = "Block Ability Changes")]
		public bool blockChangesAbilities = false;
		/// <summary>
		/// The abilities and ability types whose changes will be blocked for the combatant.
		/// </summary>
		[ORKEditorLayout("blockChangesAbilities", false, endCheckGroup = true)] public LimitAbility blockAbilityChanges =
			new LimitAbility();
		/// <summary>
		/// Defines whether or not the status effect block effects on item changes.
		/// </summary>
		[ORKEditorHelp("Block Items Changes", "The status changes of any item will be blocked completely when used " +
			"against a combatant with this status effect applied.\n" +
			"If disabled, you can optionally define items and item types that will be blocked.", "")]
		[ORKEditorInfo(separator = true, labelText = "Block Item Changes")]
		public bool blockChangesItems = false;
		/// <summary>
		/// The items and item types whose changes will be blocked for the combatant.
		/// </summary>
		[ORKEditorLayout("blockChangesItems", false, endCheckGroup = true)][ORKEditorInfo(endFoldout = true)] public LimitItem blockItemChanges =
			new LimitItem();

		/// <summary>
		/// Defines those  equipment parts to be enabled.
		/// </summary>
		[ORKEditorHelp("Equipment Part", "Select the equipment part that will be added.", "")]
		[ORKEditorArray(false, "Add Equipment Part", "Adds an additional equipment part to the combatant.", "",
			"Remove", "Removes the equipment part.", "", isHorizontal = true)]
		public int[] addEquipmentPart = new int[0];
		/// <summary>
		/// Defines those  equipment parts to be disabled.
		/// </summary>
		[ORKEditorHelp("Blocked Part", "Select the equipment part that will be blocked.", "")]
		[ORKEditorArray(false, "Add Blocked Part", "Adds a blocked equipment part to the combatant.", "",
			"Remove", "Removes the blocked equipment part.", "", isHorizontal = true)]
		public int[] blockedEquipmentPart = new int[0];
		/// <summary>
		/// The bonus of this status effect.
		/// </summary>
		public BonusSettings bonus = new BonusSettings();
		/// <summary>
		/// If this status effect hat auto effects and immunity.
		/// </summary>
		[ORKEditorInfo("Status Effect Settings", "A status effect can grant auto status effects and status effect immunity " +
			"to a combatant.", "", endFoldout = true)]
		public AutoEffects autoEffects = new AutoEffects();
		
		/// <summary>
		/// Defines whether or not this status effect can automatically be applied.
		/// </summary>
		[ORKEditorHelp("Auto Apply", "This status effect can automatically be applied.", "")]
		[ORKEditorInfo("Auto Apply Settings", "Status effects can automatically be applied to combatants " +
			"when certain conditions are met.", "")]
		public bool autoApply = false;
		/// <summary>
		/// How the conditions will be checked.
		/// </summary>
		[ORKEditorHelp("Needed", "Either ALL or only ONE condition must be met to apply this effect to a combatant.", "")]
		[ORKEditorInfo(isEnumToolbar = true, toolbarWidth = 50)]
		[ORKEditorLayout("autoApply", true)] public Needed applyNeeded = Needed.All;

		/// <summary>
		/// Applying conditions.
		/// </summary>
		[ORKEditorInfo(endFoldout = true)]
		[ORKEditorLayout(endCheckGroup = true)]
		[ORKEditorArray(false, "Add Requirement", "Adds a status requirement to the list.", "",
			"Remove", "Removes this status requirement from the list.", "",
			isCopy = true, isMove = true, foldout = true, foldoutText = new string[] {
			"Status Requirement", "Define the status requirement that must be valid.", "" })]
		public StatusRequirement[] applyRequirement = new StatusRequirement[0];

		/// <summary>
		/// Defines whether or not this Status Effect can automatically be removed.
		/// </summary>
		[ORKEditorHelp("Auto Remove", "This status effect can automatically be removed.", "")]
		[ORKEditorInfo("Auto Remove Settings", "Status effects can automatically be removed from combatants " +
			"when certain conditions are met.", "")]
		public bool autoRemove = false;
		/// <summary>
		/// How the conditions will be checked.
		/// </summary>
		[ORKEditorHelp("Needed", "Either ALL or only ONE condition must be met to" +
			" remove this effect from a combatant.", "")]
		[ORKEditorInfo(isEnumToolbar = true, toolbarWidth = 50)]
		[ORKEditorLayout("autoRemove", true)] public Needed removeNeeded = Needed.All;

		/// <summary>
		/// Removing conditions.
		/// </summary>
		[ORKEditorInfo(endFoldout = true)]
		[ORKEditorLayout(endCheckGroup = true)]
		[ORKEditorArray(false, "Add Requirement", "Adds a status requirement to the list.", "",
			"Remove", "Removes this status requirement from the list.", "",
			isCopy = true, isMove = true, foldout = true, foldoutText = new string[] {
			"Status Requirement", "Define the status requirement that must be valid.", "" })]
		public StatusRequirement[] removeRequirement = new StatusRequirement[0];

		/// <summary>
		/// The settings for the prefabs that should be spawned on the combatant when the effect is active.
		/// </summary>
		[ORKEditorInfo("Spawn Prefabs", "A status effect can spawn prefabs on the combatant when applied.\nThey will be removed when the effect ends.", "", endFoldout = true)]
		[ORKEditorArray(false, "Add Prefab", "Add a prefab to the list.", "", "Remove", "Remove this prefab from the list.", "",
			isCopy = true, isMove = true, foldout = true,
			foldoutText = new string[] { "Prefab", "This prefab will be spawned when the " +
				"status effect is applied and destroyed when it ends.", "" })]
		public EffectPrefab[] prefab = new EffectPrefab[0];

		/// <summary>
		/// If true, the animation settings of the target can be overridden.
		/// </summary>
		[ORKEditorHelp("Own Animations", "This status effect overrides a combatant's animations.", "")]
		[ORKEditorInfo("Animation Settings", "A status effect can change a combatant's animations.\n" +
			"Use this to have different animations for e.g. poisoned combatants.\n" +
			"Only animations defined by the selected animation settings will be overridden.", "")]
		public bool ownAnims = false;
		/// <summary>
		/// The ID of the array that will be used.
		/// </summary>
		[ORKEditorHelp("Animations", "Select the animation settings used to animate the combatant.\n" +
			"Only animations defined by the selected animation settings will be overridden.", "")]
		[ORKEditorLayout("ownAnims", true, endCheckGroup = true)] public int animationID = 0;
		/// <summary>
		/// If true, the battle animation settings of the target can be overridden.
		/// </summary>
		[ORKEditorHelp("Own Animations (Battle)", "This status effect overrides a combatant's animations in battle.", "")]
		public bool ownAnimsBattle = false;
		/// <summary>
		/// The ID of the array that will be used.
		/// </summary>
		[ORKEditorHelp("Animations (Battle)", "Select the animation settings used to animate the combatant in battle.\n" +
			"Only animations defined by the selected animation settings will be overridden.", "")]
		[ORKEditorLayout("ownAnimsBattle", true, endCheckGroup = true)] public int animationBattleID = 0;
		
		/// <summary>
		/// True if the target can override its notification setting.
		/// </summary>
		[ORKEditorHelp("Own Flying Texts", "Override the default status effect flying text settings.", "")]
		[ORKEditorInfo("Flying Texts", "A flying text can be displayed when this status effect is applied and removed to a combatant.", "")]
		public bool ownFlyingText = false;
		/// <summary>
		/// The flying text settings of this status effect.
		/// </summary>
		[ORKEditorInfo(endFoldout = true)]
		[ORKEditorArray(false, "Add Flying Text", "Add flying text settings.", "",
			"Remove", "Remove this flying text settings.", "",
			isCopy = true, isMove = true, foldout = true, foldoutText = new string[] {
			"Flying Text", "Define the flying texts that will be displayed and for which group they're used.", "" })]
		[ORKEditorLayout("ownFlyingText", true, endCheckGroup = true, autoInit = true)]
		public FlyingTextGroup<StatusEffectFlyingTextSettings>[] flyingText;

		/// <summary>
		/// True if the target can override its apply effect report setting.
		/// </summary>
		[ORKEditorHelp("Own Apply Text", "This status effect overrides the default console apply effect text.", "")]
		[ORKEditorInfo("Console Texts", "A status value can override the default console texts.", "")]
		public bool ownConsoleApply = false;
		/// <summary>
		/// The console text for applying this status effect.
		/// </summary>
		[ORKEditorInfo("Apply Effect Text", "The text displayed for applying this status effect.", "", endFoldout = true)]
		[ORKEditorLayout("ownConsoleApply", true, endCheckGroup = true, autoInit = true)]
		public ConsoleTextStatusEffect consoleApply;
		/// <summary>
		/// True if the target can override its reapply effect report setting.
		/// </summary>
		[ORKEditorHelp("Own Reapply Text", "This status effect overrides the default console reapply effect text.", "")]
		[ORKEditorInfo(separator = true)]
		public bool ownConsoleReapply = false;
		/// <summary>
		/// The console text for reapplying this status effect.
		/// </summary>
		[ORKEditorInfo("Reapply Effect Text", "The text displayed for reapplying this status effect.", "", endFoldout = true)]
		[ORKEditorLayout("ownConsoleReapply", true, endCheckGroup = true, autoInit = true)]
		public ConsoleTextStatusEffect consoleReapply;
		/// <summary>
		/// True if the target can override its miss effect report setting.
		/// </summary>
		[ORKEditorHelp("Own Miss Text", "This status effect overrides the default console miss effect text.", "")]
		[ORKEditorInfo(separator = true)]
		public bool ownConsoleMiss = false;
		/// <summary>
		/// The console text for failing to apply this status effect.
		/// </summary>
		[ORKEditorInfo("Miss Effect Text", "The text displayed for failing to apply this status effect.", "", endFoldout = true)]
		[ORKEditorLayout("ownConsoleMiss", true, endCheckGroup = true, autoInit = true)]
		public ConsoleTextStatusEffect consoleMiss;
		/// <summary>
		/// True if the target can override its remove effect report setting.
		/// </summary>
		[ORKEditorHelp("Own Remove Text", "This status effect overrides the default console remove effect text.", "")]
		[ORKEditorInfo(separator = true)]
		public bool ownConsoleRemove = false;
		/// <summary>
		/// The console text for removing this status effect.
		/// </summary>
		[ORKEditorInfo("Remove Effect Text", "The text displayed for removing this status effect.", "", endFoldout = true, endFolds = 2)]
		[ORKEditorLayout("ownConsoleRemove", true, endCheckGroup = true, autoInit = true)]
		public ConsoleTextStatusEffect consoleRemove;
		#endregion

		#region Constructors
		/// <summary>
		/// Constructor
		/// </summary>
		public StatusEffectSetting() : base()
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="name">The name used as a temporary name.</param>
		public StatusEffectSetting(string name) : base(name)
		{
		}
		#endregion

		#region Load Data
		/// <summary>
		/// Sets the skill data.
		/// </summary>
		/// <param name="data">The data holding the information.</param>
		public override void SetData(DataObject data)
		{
			// The base class reads the current field layout first; every block below only
			// overwrites fields when keys from an older layout are present, so data saved in the
			// current layout passes through unchanged.
			base.SetData(data);
			//OLD
			if (data.Contains<int>("end"))
			{
				// Older data stored the end rule as one int: 0 means no end, 1 means turn-based
				// end, 2 means time-based end. Any other value leaves endAfter as the base class
				// set it.
				int i = 0;
				data.Get("end", ref i);
				if (i == 0)
				{
					this.endAfter = EndAfterType.None;
				}
				else if (i == 1)
				{
					this.endAfter = EndAfterType.TurnStart;
					// The temporary is reset before each read so a missing key yields 0 instead of
					// the previous value.
					i = 0;
					// endChance was stored as an int in this layout and is widened to float here,
					// e.g. a stored 75 becomes 75f.
					data.Get("endChance", ref i);
					this.endChance = i;
					// A fresh duration is created first so the else branch always has an instance
					// to load into, even when the base data gave none.
					this.endAfterDuration = new FloatValue();
					// A plain turn count becomes a fixed FloatValue, e.g. 3 turns becomes a value
					// of 3. Without it, the duration is read from the nested "endTurnCalc" file.
					if (data.Contains<int>("endAfterTurns"))
					{
						i = 0;
						data.Get("endAfterTurns", ref i);
						this.endAfterDuration = new FloatValue(i);
					}
					else
					{
						// Relies on GetFile returning usable data for "endTurnCalc" when
						// "endAfterTurns" is absent.
						this.endAfterDuration.SetData(data.GetFile("endTurnCalc"));
					}
				}
				else if (i == 2)
				{
					this.endAfter = EndAfterType.Time;
					// Same pattern as the turn case: a fixed "endTime" in seconds wins over the
					// nested "endTimeCalc" file.
					this.endAfterDuration = new FloatValue();
					if (data.Contains<float>("endTime"))
					{
						float f = 0f;
						data.Get("endTime", ref f);
						this.endAfterDuration = new FloatValue(f);
					}
					else
					{
						this.endAfterDuration.SetData(data.GetFile("endTimeCalc"));
					}
				}
			}
			//OLD
			if (!this.blockAbilities && data.ContainsArray<int>("blockUseAbilityType"))
			{
				// Migration into the ability block list only runs when abilities are not blocked
				// outright. A full block makes the list irrelevant, and this keeps data the base
				// class already loaded.
				blockAbilityUse.UpdateData(data, "blockUseAbilityType", "blockUseAbility");
			}
			//OLD
			if (!this.blockItems && data.ContainsArray<int>("blockUseItemType"))
			{
				// Same guard for items: the item list only matters while blockItems is false.
				blockItemUse.UpdateData(data, "blockUseItemType", "blockUseItem");
			}
			//OLD
			if (!this.endOnAbilities && data.ContainsArray<int>("endOnAbilityType"))
			{
				// Ability types and IDs that end the effect are only migrated when not every
				// ability ends it.
				endOnAbilityUse.UpdateData(data, "endOnAbilityType", "endOnAbility");
			}
			//OLD
			if (!this.endOnItems && data.ContainsArray<int>("endOnItemType"))
			{
				// Item types and IDs that end the effect are only migrated when not every item
				// ends it.
				endOnItemUse.UpdateData(data, "endOnItemType", "endOnItem");
			}
			//OLD
			if (!this.blockChangesAbilities && data.ContainsArray<int>("blockChangesAbilityType"))
			{
				// Blocked ability changes are migrated only when ability changes are not blocked
				// as a whole.
				blockAbilityChanges.UpdateData(data, "blockChangesAbilityType", "blockChangesAbility");
			}
			//OLD
			if (!this.blockChangesItems && data.ContainsArray<int>("blockChangesItemType"))
			{
				// Blocked item changes are migrated only when item changes are not blocked as a
				// whole.
				blockItemChanges.UpdateData(data, "blockChangesItemType", "blockChangesItem");
			}
			//and maybe even older
			if (data.Contains<bool>("stopMove"))
			{
				// The key "stopMove" is read into blockAllActions, not stopMovement. Changing the
				// target alters how older data loads.
				data.Get("stopMove", ref this.blockAllActions);
			}
			// Older flying text settings were flat keys on this object. They are rebuilt as a
			// single group, and any groups already set are replaced.
			if (data.Contains<bool>("useAddFlyingText") || data.Contains<bool>("ownNotification"))
			{
				this.flyingText = new FlyingTextGroup<StatusEffectFlyingTextSettings>[1];
				this.flyingText[0] = new FlyingTextGroup<StatusEffectFlyingTextSettings>();
				// The flat keys are read from the same data object, not a nested file, because
				// older data kept them at this level.
				this.flyingText[0].settings.SetData(data);
				// When "ownNotification" exists, the older "...Notification" flags overwrite the
				// flags SetData just set, so the older names take precedence.
				if (data.Contains<bool>("ownNotification"))
				{
					data.Get("ownNotification", ref this.ownFlyingText);
					data.Get("useNotification", ref this.flyingText[0].settings.useAddFlyingText);
					data.Get("useMissNotification", ref this.flyingText[0].settings.useMissFlyingText);
					data.Get("useRemoveNotification", ref this.flyingText[0].settings.useRemoveFlyingText);
				}
				// The add text settings are only rebuilt when adding text is enabled. Otherwise
				// the group keeps its default addTextSettings.
				if (this.flyingText[0].settings.useAddFlyingText)
				{
					this.flyingText[0].settings.addTextSettings = new FlyingTextSettings();
					this.flyingText[0].settings.addTextSettings.SetData(data.GetFile("textSettings"));
				}
			}
			//v3.1.0 Attribute change
			if (data.ContainsArray<DataObject>("setAttackAttribute"))
			{
				// Both arrays are replaced together whenever the attack key exists. The defence
				// array is upgraded even if it has no key of its own, so the pair stays
				// consistent.
				this.setAtkAttribute = AttackAttributeSelection.UpgradeData(data, "setAttackAttribute");
				this.setDefAttribute = DefenceAttributeSelection.UpgradeData(data, "setDefenceAttribute");
			}
		}
		#endregion

		#region General Functions
		/// <summary>
		/// Returns all defence attribute changes.
		/// </summary>
		/// <param name="id">The defence attributes modifieres, -1 it does not change.</param>
		public void GetDefenceAttributeIDs(ref int[] id)
		{
			// The caller's array is indexed by attribute index and must be long enough for every
			// index in setDefAttribute, or an index exception is thrown. Entries not named here
			// keep their prior value, e.g. -1 for no change. With several entries for one index,
			// the last one wins.
			for (int n = 0; n < this.setDefAttribute.Length; n++)
			{
				id[this.setDefAttribute[n].index] = this.setDefAttribute[n].subIndex;
			}
		}

		#region Ability Use Checks
		/// <summary>
		/// Returns true if the ability use has to be blocked.
		/// </summary>
		/// <param name="typeID">The type of the ability.</param>
		/// <returns>True if the ability use has to be blocked.</returns>
		public bool IsAbilityTypeBlocked(int typeID)
		{
			// A full block overrides the list. With blockAbilities false, only types in
			// blockAbilityUse are blocked. This type-only check ignores per-ability entries.
			return (this.blockAbilities || this.blockAbilityUse.ContainsType(typeID));
		}
		/// <summary>
		/// Returns true if the ability use has to be blocked.
		/// </summary>
		/// <param name="abilityID">The ID of the ability.</param>
		/// <param name="typeID">The type of the ability.</param>
		/// <returns>True if the ability use has to be blocked.</returns>
		public bool IsAbilityUseBlocked(int abilityID, int typeID)
		{
			// The same rule as above, but also matching a specific ability ID within the list.
			return (this.blockAbilities || this.blockAbilityUse.Contains(abilityID, typeID));
		}
		/// <summary>
		/// Returns true if the item use has to be blocked.
		/// </summary>
		/// <param name="typeID">The type of the item.</param>
		/// <returns>True if the item use has to be blocked.</returns>
		public bool IsItemTypeBlocked(int typeID)
		{
			// Item counterpart of the type-only ability check; ignores per-item entries.
			return (this.blockItems || this.blockItemUse.ContainsType(typeID));
		}
		/// <summary>
		/// Returns true if the item use has to be blocked.
		/// </summary>
		/// <param name="itemID">The ID of the item.</param>
		/// <param name="typeID">The type of the item.</param>
		/// <returns>True if the item use has to be blocked.</returns>
		public bool IsItemUseBlocked(int itemID, int typeID)
		{
			// Returns true when every item is blocked, or when the item or its type is in
			// blockItemUse.
			return (this.blockItems || this.blockItemUse.Contains(itemID, typeID));
		}
		#endregion
		#region Ability/Item Changes Blocking Checks
		/// <summary>
		/// Returns true if the ability changes have to be blocked.
		/// </summary>
		/// <param name="abilityID">The ID of the ability.</param>
		/// <param name="typeID">The type of the ability.</param>
		/// <returns>True if the ability change has to be blocked.</returns>
		public bool IsAbilityChangesBlocked(int abilityID, int typeID)
		{
			// Blocks the status changes, not the use itself. Enabled, it applies to every ability
			// regardless of the list.
			return (this.blockChangesAbilities || this.blockAbilityChanges.Contains(abilityID, typeID));
		}
		/// <summary>
		/// Returns true if the item changes have to be blocked.
		/// </summary>
		/// <param name="itemID">The ID of the item.</param>
		/// <param name="typeID">The type of the item.</param>
		/// <returns>True if the item change has to be blocked.</returns>
		public bool IsItemChangesBlocked(int itemID, int typeID)
		{
			// Item counterpart: blockChangesItems covers all items, otherwise the list decides.
			return (this.blockChangesItems || this.blockItemChanges.Contains(itemID, typeID));
		}
		#endregion
		#region Unmodified Status Changes
		/// <summary>
		/// Gets the status value changes that would be applied when the status changes were unmodified.
		/// </summary>
		/// <param name="statusValueChanges"></param>
		/// <param name="user"></param>
		/// <param name="target"></param>
		/// <param name="source"></param>
		/// <param name="castLocalVariables"></param>
		/// <param name="castSelectedData"></param>
		public void GetUnmodifiedChanges(ref int[] statusValueChanges, Combatant user, Combatant target,
			StatusValueChangeSource source, VariableHandler castLocalVariables, SelectedDataHandler castSelectedData)
		{
			// Each condition adds its unmodified changes into the shared array in order. With no
			// conditions the array is left as passed in.
			for (int n = 0; n < this.condition.Length; n++)
			{
				this.condition[n].GetUnmodifiedChange(ref statusValueChanges, user, target, source,
					castLocalVariables, castSelectedData);
			}
		}
		#endregion

		#region End On Ability/Item Use Checks
		/// <summary>
		/// Returns true if the ability use ends this status effect.
		/// </summary>
		/// <param name="abilityID">The ID of the ability.</param>
		/// <param name="typeID">The type of the ability.</param>
		/// <returns>True if the ability change ends the status effect.</returns>
		public bool EndOnAbility(int abilityID, int typeID)
		{
			// Returns true when every ability ends the effect, or when the ability or its type is
			// in endOnAbilityUse. Whether the ability hit is left to the caller.
			return (this.endOnAbilities || this.endOnAbilityUse.Contains(abilityID, typeID));
		}
		/// <summary>
		/// Returns true if the item use ends this status effect.
		/// </summary>
		/// <param name="itemID">The ID of the item.</param>
		/// <param name="typeID">The type of the item.</param>
		/// <returns>True if the item change ends the status effect.</returns>
		public bool EndOnItem(int itemID, int typeID)
		{
			// Returns true when every item ends the effect, or when the item or its type is in
			// endOnItemUse.
			return (this.endOnItems || this.endOnItemUse.Contains(itemID, typeID));
		}
		#endregion

		/// <summary>
		/// Adds the end action.
		/// </summary>
		public void UseEndAction(Combatant user)
		{
			// Nothing is queued when useEndAction is false. endActionChange decides whether the
			// action is appended, replaces the queue or goes first.
			if (this.useEndAction)
			{
				user.Actions.AddNextAction(this.endAction.GetAction(user, false, true,
					true, this.endActionBlockBattleCamera), this.endActionChange);
			}
		}
		#endregion

		#region Checks
		/// <summary>
		/// Checks if this status effect can automatically be added or removed and does it.
		/// </summary>
		public void CheckAuto(Combatant c)
		{
			// Removal is checked before applying. When both rules hold, the effect is only
			// removed, so one call never adds and removes at once.
			if (this.AutoRemove(c))
			{
				//just remove
				if (c.Status.Effects.IsApplied(this.realID))
				{
					// Auto removal only runs when the effect is present, so the call is skipped
					// for unaffected combatants.
					c.Status.Effects.Remove(this.realID, false, false, null);
				}
			}
			else if (this.autoApply && !c.Status.Effects.IsApplied(this.realID) &&
				StatusRequirement.Check(c, this.applyRequirement, this.applyNeeded))
			{
				//apply
				c.Status.Effects.Add(this.realID, c, null, false, true, null, null, null);
			}
		}
		/// <summary>
		/// Checks if this status effect has to be removed.
		/// </summary>
		/// <param name="c"></param>
		/// <returns></returns>
		public bool AutoRemove(Combatant c)
		{
			// With autoRemove off, this returns false without evaluating the requirements.
			return (this.autoRemove && StatusRequirement.Check(c, this.removeRequirement, this.removeNeeded));
		}
		#endregion
		
		#region Callbacks
		#region Attributes
		/// <summary>
		/// Attack attribute changed.
		/// </summary>
		/// <param name="combatant">The combatant checked.</param>
		/// <param name="id">The id of the attribute.</param>
		/// <param name="id2">The id of the subtype of the attribute.</param>
		/// <param name="change">The amount of change.</param>
		public void AttackAttributeChanged(Combatant combatant, int id, int id2, float change)
		{
			// Every callback only marks the combatant for a later auto effect check rather than
			// checking at once, so a burst of changes leads to one check. The change arguments are
			// not used.
			combatant.Status.Effects.MarkAutoEffectCheck();
		}
		/// <summary>
		/// Defence attribute changed.
		/// </summary>
		/// <param name="combatant">The combatant checked.</param>
		/// <param name="id">The id of the attribute.</param>
		/// <param name="id2">The id of the subtype of the attribute.</param>
		/// <param name="change">The amount of change.</param>
		public void DefenceAttributeChanged(Combatant combatant, int id, int id2, float change)
		{
			combatant.Status.Effects.MarkAutoEffectCheck();
		}
		/// <summary>
		/// Defence attribute id changed.
		/// </summary>
		/// <param name="combatant">The combatant checked.</param>
		/// <param name="id">The id of the attribute.</param>
		/// <param name="id2">The id of the subtype of the attribute.</param>
		public void DefenceAttributeIDChanged(Combatant combatant, int id, int id2)
		{
			combatant.Status.Effects.MarkAutoEffectCheck();
		}
		#endregion
		#region Status
		/// <summary>
		/// Stat value changed.
		/// </summary>
		/// <param name="combatant">The combatant checked.</param>
		/// <param name="id">The id of the stat.</param>
		/// <param name="change">The amount of change.</param>
		public void StatusValueChanged(Combatant combatant, int id, int change)
		{
			combatant.Status.Effects.MarkAutoEffectCheck();
		}
		/// <summary>
		/// Status effect changed.
		/// </summary>
		/// <param name="combatant">The combatant checked.</param>
		/// <param name="effect">The status effect which changed.</param>
		public void StatusEffectChanged(Combatant combatant, StatusEffect effect)
		{
			combatant.Status.Effects.MarkAutoEffectCheck();
		}
		/// <summary>
		/// Combatant level changed.
		/// </summary>
		/// <param name="combatant">The combatant checked.</param>
		/// <param name="id">The id of the stat.</param>
		public void LevelChanged(Combatant combatant, int id)
		{
			combatant.Status.Effects.MarkAutoEffectCheck();
		}
		/// <summary>
		/// Combatant class level changed.
		/// </summary>
		/// <param name="combatant">The combatant checked.</param>
		/// <param name="id">The id of the class.</param>
		public void ClassLevelChanged(Combatant combatant, int id)
		{
			combatant.Status.Effects.MarkAutoEffectCheck();
		}
		/// <summary>
		/// Combatant class changed.
		/// </summary>
		/// <param name="combatant">The combatant checked.</param>
		/// <param name="id">The id of the class.</param>
		public void ClassChanged(Combatant combatant, int id)
		{
			combatant.Status.Effects.MarkAutoEffectCheck();
		}
		#endregion
		#region Actions
		/// <summary>
		/// Combatant abilities changed.
		/// </summary>
		/// <param name="combatant">The combatant checked.</param>
		public void AbilitiesChanged(Combatant combatant)
		{
			combatant.Status.Effects.MarkAutoEffectCheck();
		}
		/// <summary>
		/// Combatant equipment changed.
		/// </summary>
		/// <param name="combatant">The combatant checked.</param>
		public void EquipmentChanged(Combatant combatant)
		{
			combatant.Status.Effects.MarkAutoEffectCheck();
		}
		#endregion
		#region Situation
		/// <summary>
		/// Combatant group changed.
		/// </summary>
		/// <param name="combatant">The combatant checked.</param>
		public void CombatantGroupChanged(Combatant combatant)
		{
			combatant.Status.Effects.MarkAutoEffectCheck();
		}
		/// <summary>
		/// Combatant inventory changed.
		/// </summary>
		/// <param name="combatant">The combatant checked.</param>
		public void CombatantInventoryChanged(Combatant combatant)
		{
			combatant.Status.Effects.MarkAutoEffectCheck();
		}
		/// <summary>
		/// Combatant battle state changed.
		/// </summary>
		/// <param name="combatant">The combatant checked.</param>
		public void CombatantBattleStateChanged(Combatant combatant)
		{
			combatant.Status.Effects.MarkAutoEffectCheck();
		}
		/// <summary>
		/// Combatant action state changed.
		/// </summary>
		/// <param name="combatant">The combatant checked.</param>
		public void CombatantActionStateChanged(Combatant combatant)
		{
			combatant.Status.Effects.MarkAutoEffectCheck();
		}
		/// <summary>
		/// Combatant casting state changed.
		/// </summary>
		/// <param name="combatant">The combatant checked.</param>
		public void CombatantCastingStateChanged(Combatant combatant)
		{
			combatant.Status.Effects.MarkAutoEffectCheck();
		}
		/// <summary>
		/// Combatant choosing state changed.
		/// </summary>
		/// <param name="combatant">The combatant checked.</param>
		public void CombatantChoosingStateChanged(Combatant combatant)
		{
			combatant.Status.Effects.MarkAutoEffectCheck();
		}
		/// <summary>
		/// Combatant turn state changed.
		/// </summary>
		/// <param name="combatant">The combatant checked.</param>
		public void CombatantTurnStateChanged(Combatant combatant)
		{
			combatant.Status.Effects.MarkAutoEffectCheck();
		}
		/// <summary>
		/// Combatant grid move range changed.
		/// </summary>
		/// <param name="combatant">The combatant checked.</param>
		public void CombatantGridMoveRangeChanged(Combatant combatant)
		{
			combatant.Status.Effects.MarkAutoEffectCheck();
		}
		/// <summary>
		/// Combatant research state changed.
		/// </summary>
		/// <param name="combatant">The combatant checked.</param>
		public void CombatantResearchChanged(Combatant combatant)
		{
			combatant.Status.Effects.MarkAutoEffectCheck();
		}
		/// <summary>
		/// Combatant ai state changed.
		/// </summary>
		/// <param name="combatant">The combatant checked.</param>
		public void CombatantAIChanged(Combatant combatant)
		{
			combatant.Status.Effects.MarkAutoEffectCheck();
		}
		/// <summary>
		/// Combatant action bar changed.
		/// </summary>
		/// <param name="combatant">The combatant checked.</param>
		public void CombatantActionBarChanged(Combatant combatant)
		{
			combatant.Status.Effects.MarkAutoEffectCheck();
		}
		/// <summary>
		/// Combatant death state changed.
		/// </summary>
		/// <param name="combatant">The combatant checked.</param>
		public void CombatantDeathStateChanged(Combatant combatant)
		{
			combatant.Status.Effects.MarkAutoEffectCheck();
		}
		#endregion
		#endregion

		#region Language Data Override
		/// <summary>
		/// Returns the description of the status effect.
		/// </summary>
		/// <returns>The description.</returns>
		public override string GetDescription()
		{
			string baseString = base.GetDescription();
			// Building bonus texts is skipped unless the description uses the "%bonus" code.
			if (baseString.Contains("%bonus"))
			{
				// The preview is built without a combatant, so it only holds values defined on
				// this effect. Bonus and auto effects both feed it before the texts are replaced.
				StatusPreviewInformation statusInformation = new StatusPreviewInformation(null);
				this.bonus.GetBonus(ref statusInformation);
				this.autoEffects.GetBonus(ref statusInformation);
				baseString = statusInformation.GetBonusTexts(baseString);
			}
			return baseString;
		}
		#endregion

		#region Interface IContent
        /// <summary>
        /// Returns the code for the icon of the content.
        /// </summary>
        /// <returns>The text code.</returns>
        public override string GetIconTextCode()
        {
            // The text code ends with "#" after the ID, e.g. ID 5 gives the icon code followed by
            // "5#".
            return TextCode.StatusEffectIcon + this.realID + "#";
        }
		#endregion

		#region Interface IContentSimple
		/// <summary>
		/// Returns the groupID of the element.
		/// </summary>
		/// <returns>The groupID.</returns>
		public int TypeID
		{
			get
			{
				// Serves as this content's group ID for IContentSimple; the status effect type
				// stands in for the group.
				return this.typeID;
			}
		}
		/// <summary>
		/// Returns the group/type of the content.
		/// </summary>
		/// <returns>The group.</returns>
		public IContentSimple GetTypeContent()
		{
			// Looks up the type by typeID; an ID with no matching type gives whatever Get returns
			// for it.
			return ORK.StatusEffectTypes.Get(this.typeID);
		}

		/// <summary>
		/// Returns an additional information of the content.
		/// </summary>
		/// <param name="c">The combatant needed for the information (optional).</param>
		/// <returns>The information.</returns>
		public string GetInfo(Combatant c)
		{
			// Status effects give no extra info; the combatant argument is ignored.
			return "";
		}
		#endregion

	}
}
