/*
 * Declares the namespace's option enums, each backed by int with no explicit values and no [Flags]
 * attribute. A member's number is therefore its position counted from 0, and a field left
 * unassigned holds the first member. Combining members with | yields a plain number, possibly
 * another member's, rather than a set. Reordering or inserting members changes the number of every
 * later member, and casting an int outside a list's range still compiles and produces an unnamed
 * value.
 */
namespace MivoDor
{
	/// <summary>
	/// A default IconSizeType is OriginalSize (0); WidthAndHeight is 3.
	/// </summary>
	public enum IconSizeType { OriginalSize, WidthScale, HeightScale, WidthAndHeight }

	public enum IncludeCheckType { Yes, No, Only }

	public enum InputHandling { Down, Hold, Up, Any }

	/// <summary>
	/// None comes first, so an unset InputKeyType is None; Custom is 7.
	/// </summary>
	public enum InputKeyType { None, UnityInputManager, KeyCode, ORKInputKey, KeyCombo, Mouse, Touch, Custom }

	/// <summary>
	/// Any is 0 and Custom is 10; inserting a member before Custom would make Custom 11.
	/// </summary>
	public enum InteractionType { Any, Battle, Event, Shop, Item, ItemBox, MusicPlayer, SavePoint, SceneChange, VariableEvent, Custom }

	public enum InventoryAddType { Add, AutoStack, AutoSplit }

	public enum InventorySpaceCheckType { IsEmpty, IsFull, OccupiedSpace, TotalSpace, RemainingSpace }

	public enum ItemAbilityType { None, Learn, Use }

	/// <summary>
	/// The first four members match ItemDropTypeSimple by name and position (Item 0 through
	/// Currency 3), so an int cast between the two maps each of them to the same-named member.
	/// AIBehaviour (4) to CraftingRecipe (6) have no counterpart there.
	/// </summary>
	public enum ItemDropType { Item, Weapon, Armor, Currency, AIBehaviour, AIRuleset, CraftingRecipe }

	public enum ItemDropTypeSimple { Item, Weapon, Armor, Currency }

	public enum LearnCostType { StatusValue, Item }

	public enum LegacyAnimationPlayMode { Play, PlayQueued, CrossFade, CrossFadeQueued, Blend, Stop }

	public enum LevelUpType { None, Auto, Spend, Uses }

	public enum ListChangeType { Add, Remove, Clear, Set }

	public enum ListSelectionType { First, Last, Random, All }

	public enum LootVariableOrigin { Global, Combatant, Spawner }

	/// <summary>
	/// None is 0, so the default is None; EachChange is 3.
	/// </summary>
	public enum MarkNewContentType { None, FirstAdd, EachAdd, EachChange }

	public enum MecanimDurationType { Fixed, AnimationClip }

	public enum MecanimParameterType { Bool, Int, Float, Trigger }

	public enum MecanimPlayMode { None, Play, CrossFade }

	public enum MecanimRotationType { FullDegree, Direction4, Direction8 }

	public enum MenuBoxDisplay { Same, One, Multi, Sequence }

	public enum MenuCombatantScope { Current, Battle, Group, NonBattle, BattleReserve, GroupBattleSorted }

	public enum MenuDetailsBoxMode { None, Use, Info, HUD }

	public enum MenuStatus { Opening, Opened, Closing, Closed }

	public enum MenuTypeDisplay { None, GUIBox, Merged, Tabs }

	public enum MouseControlMoveType { CharacterController, EventMover, NavMeshAgent }

	public enum MouseTouch { Start, Move, End, Hold }

	public enum MoveAIMode { Idle, Waypoint, Follow, GiveWay, Hunt, Flee, CautionHunt, CautionFlee, Protect }

	/// <summary>
	/// Shares names with MoveAIMode but not positions: Auto is 0 here, so Idle is 1 and Hunt is 2,
	/// while MoveAIMode has Idle 0 and Follow 2. Casting MoveAIUseMode.Hunt through int to
	/// MoveAIMode gives Follow.
	/// </summary>
	public enum MoveAIUseMode { Auto, Idle, Hunt, Flee, Caution, Protect }

	public enum MoveAnimationMode { None, Idle, Walk, Run, Sprint, Jump, Fall, Land, ActionChooseIdle, ActionWaitIdle, ActionCastIdle, TurnEndedIdle }

	public enum MoveComponentType { Default, NavMeshAgent, Custom }

	public enum MoveConditionType { Level, ClassLevel, GroupSize, Status }

	public enum MoveDetectionType { Sight, Movement, CombatantTrigger }

	public enum MoveRangeType { Current, Max, All }

	public enum MoveSpeedType { Walk, Run, Sprint, Value }

	public enum MultiFloatValueUse { First, Lowest, Highest, Average, Add, Sub, Multiply, Divide }

	public enum MusicPlaySimpleType { Play, FadeIn, FadeTo }

	/// <summary>
	/// Differs from MusicPlaySimpleType by Stop at position 1, which pushes FadeIn to 2. Casting
	/// MusicPlaySimpleType.FadeIn (1) through int to this enum gives Stop.
	/// </summary>
	public enum MusicPlayType { Play, Stop, FadeIn, FadeOut, FadeTo }

	public enum NextBattleActionChange { Add, Set, First }

	public enum NoneExperienceMaxType { NextLevel, CurrentLevel, MaxValue }

	/// <summary>
	/// Add is 0 and the default; Queue is 2.
	/// </summary>
	public enum NotificationQueueType { Add, Replace, Queue }

	/// <summary>
	/// Nine members; Value is 0 and the default, and DeltaTime is 8.
	/// </summary>
	public enum NumberValueType { Value, GameVariable, PlayerPrefs, Formula, GameTime, TimeOfDay, DateAndTime, Random, DeltaTime }

	public enum Orientation { None, Front, Back, Left, Right }

	public enum ParameterType { String, Bool, Int, Float, Vector2, Vector3 }

	public enum PhaseTurnStartType { None, PhaseStart, PhaseEnd }

	public enum PlayerControlType { None, Button, Mouse, TopDown2D }

	public enum PlayerSpawnTarget { SpawnPoint, Position, Object, LastPosition }

	public enum PortraitBoxPosition { Behind, Within, InFront }

	public enum PortraitScaleType { None, Horizontal, Vertical }

	public enum QuantityInputType { HorizontalButtons, VerticalButtons, BothButtons }

	public enum QuantitySelectionMode { Remove, Drop, Give, Buy, Sell }

	public enum QuantityType { Default, One, All, Select }

	/// <summary>
	/// Repeats QuestStatusType's four members at the same positions, Inactive 0 to Failed 3, and
	/// adds NotAdded as 4, which has no QuestStatusType counterpart.
	/// </summary>
	public enum QuestCheckType { Inactive, Active, Finished, Failed, NotAdded }

	public enum QuestRemoveType { Quest, QuestType, All, SelectedData }

	public enum QuestStatusType { Inactive, Active, Finished, Failed }

	public enum RaycastType { Only3D, Only2D, First3D, First2D }

	public enum ReflectionClassOrigin { Component, Static, SelectedData }

	public enum RequirementTargetType { None, User, Target }

	public enum ResearchDisplayType { Researchable, LimitFail, CostsFail, RequirementsFail, InResearch, Complete }

	public enum ResearchItemDuration { None, Manual, Time }

	public enum ResearchItemState { Unresearched, InResearch, Researched, Complete }

	public enum ResearchSelection { All, ResearchType, ResearchTree, ResearchItem }

	public enum ResearchTreeStateCheck { Known, Unknown, Complete }

	/// <summary>
	/// None is 0, so an unset Rounding is None; Round is 3.
	/// </summary>
	public enum Rounding { None, Ceil, Floor, Round }

	/// <summary>
	/// Custom sits at 2 between the two file entries, so FileDataPath is 3, not 2.
	/// </summary>
	public enum SaveGameType { PlayerPrefs, FilePersistentDataPath, Custom, FileDataPath }

	public enum SaveOption { DoNotSave, Game, Save }

	public enum SavePointType { SavePoint, AutoSave, RetryPoint }

	public enum SceneChangeClear { None, Current, Next, Both }

	public enum SceneConnectionSearch { One, Multi, All }

	public enum SceneIDChangeType { Item, Battle }

	/// <summary>
	/// Passed as the loadType argument of SceneChangeInfoNotify; All is 0 and LoadGame is 4.
	/// </summary>
	public enum SceneLoadType { All, SceneChange, Battle, NewGame, LoadGame }

	public enum SceneTargetType { SpawnID, Position, ScenePosition, Variable }

	public enum SelectCombatantType { Combatant, GroupTarget, IndividualTarget, LastTarget, AttackedBy, KilledBy, Linked }

	public enum SelectedDataOrigin { Local, Global, Object, ObjectID }

	/// <summary>
	/// None is 0 and the default; All is 2.
	/// </summary>
	public enum Selector { None, Select, All }

	public enum SetCellCombatantType { Combatant, Guest, Move, Remove }

	public enum ShopMode { Buy, Sell, Exit }

	public enum ShortcutAbilityLinkType { BaseAttack, CounterAttack }

	public enum ShortcutHUDClickUseType { None, Use, Assign }

	public enum ShortcutInnerAssignType { None, Keep, Remove, Swap }

	public enum ShortcutListChange { Next, Previous, DefinedIndex }

	public enum ShortcutRequirementType { None, Ability, Item, Weapon, Armor, Currency }

	/// <summary>
	/// Empty is 0 while None sits at 10, so a default-initialised ShortcutType is Empty, not None.
	/// </summary>
	public enum ShortcutType { Empty, Item, Weapon, Armor, Money, Ability, Attack, CounterAttack, Defend, Escape, None, GridMove, GridOrientation, GridExamine }

	public enum SimpleChangeType { Add, Remove }

	public enum SimpleOperator { Add, Sub, Set }

	public enum StatDevType { None, Curve, Formula, Percent }

	/// <summary>
	/// Twenty-three members that are not grouped by kind. Custom is 12, the AI and crafting
	/// creation entries follow at 13 to 15, and the gained entries run from TotalGained 16 to
	/// SingleGainedCraftingRecipes 22.
	/// </summary>
	public enum StatisticType
	{
		TotalKilled,
		SingleKilled,
		TotalUsed,
		SingleUsed,
		TotalCreated,
		SingleCreatedItem,
		SingleCreatedWeapon,
		SingleCreatedArmor,
		TotalBattles,
		WonBattles,
		LostBattles,
		EscapedBattles,
		Custom,
		/// <summary>
		/// Numbered 13 because it follows Custom; moving it beside SingleCreatedArmor would
		/// renumber every member after it.
		/// </summary>
		SingleCreatedAIBehaviour,
		SingleCreatedAIRuleset,
		SingleCreatedCraftingRecipes,
		TotalGained,
		SingleGainedItem,
		SingleGainedWeapon,
		SingleGainedArmor,
		SingleGainedAIBehaviour,
		SingleGainedAIRuleset,
		SingleGainedCraftingRecipes
	}

	public enum StatusConditionExecution { Cast, Turn, Time }

	public enum StatusConditionSetOn { Apply, Remove, TurnStart, TurnEnd, Time }

	public enum StatusOrigin { User, Target, Player, Selected }

	public enum StatusRequirementType { Status, Requirements, Template }

	/// <summary>
	/// None is first, so an unset StatusValueDeathType holds None.
	/// </summary>
	public enum StatusValueDeathType { None, OnMinimum, OnMaximum }

	public enum StatusValueDistributionPointsType { Value, Experience, Item }

	/// <summary>
	/// The three preview entries come last, PreviewValue 5 to PreviewMinValue 7.
	/// </summary>
	public enum StatusValueGetValue { CurrentValue, BaseValue, MinValue, MaxValue, DisplayValue, PreviewValue, PreviewMaxValue, PreviewMinValue }

	public enum StatusValueInputType { StatusValue, Accept, Cancel }

	public enum StatusValueListType { No, All, StatusType, StatusValueType, Defined }

	public enum StatusValueNotificationType { NormalSet, NormalAdd, CriticalSet, CriticalAdd, Blocked }

	public enum StatusValueOrigin { Base, Current, Maximum }

	public enum StatusValueType { Normal, Consumable, Experience }

	public enum StoreGridCellType { BattleRangeTemplate, Custom, Path }

	public enum StringValueType { Value, GameVariable, PlayerPrefs, SceneName }

	public enum TabsPosition { Top, Bottom }

	public enum TargetRange { None, Single, Group }

	public enum TargetRayOrigin { User, Screen }

	public enum TargetSelectionSortType { None, Distance, ScreenPosition }

	public enum TargetType { Self, Ally, Enemy, All }

	public enum ToggleType { Toggle, On, Off }

	public enum TransformVectorOrigin { Position, Rotation, Scale }

	public enum TurnBasedMode { Classic, Active, MultiTurns }

	public enum UIContentOrigin { Player, Member, FindObject, GameObject }

	public enum UINumberOrigin { StatusValue, AttackAttribute, DefenceAttribute }

	public enum UIVariableOrigin { Global, ContentObject, Object }

	public enum UnmarkNewContentType { None, View, Selection }

	public enum UpgradeDisplayType { Upgradeable, CostsFail, RequirementsFail, NoUpgrade }

	public enum UseBlockScope { Single, Type, RootType, All }

	public enum UseBlockType { Ability, Item }

	/// <summary>
	/// No is 0 and thus the default; OnSelection is 3.
	/// </summary>
	public enum UseCostAutoConsumeType { No, WithoutTargets, Always, OnSelection }

	public enum UseCountResetType { All, BattleStart, BattleEnd, TurnStart, TurnEnd }

	public enum UseRangeOriginType { Attack, CounterAttack, Ability, ClassAbility, Item, ShortcutSlot, BattleRangeTemplate, Custom }

	public enum UseRangeVariableOrigin { Global, User, Local }

	public enum UseTimebarAction { ActionBorder, MaxTimebar, EndTurn }

	/// <summary>
	/// None is last (3) rather than first, so a default-initialised UseableIn is Field;
	/// IShortcut.IsUseable takes this type.
	/// </summary>
	public enum UseableIn { Field, Battle, Both, None }

	public enum UserVariableOrigin { Global, Object, Both }

	/// <summary>
	/// Ten members: the six plain comparisons take 0 to 5, then RangeInclusive 6 to
	/// NotApproximately 9.
	/// </summary>
	public enum ValueCheckType { IsEqual, NotEqual, IsLess, IsLessEqual, IsGreater, IsGreaterEqual, RangeInclusive, RangeExclusive, Approximately, NotApproximately }

	public enum ValueOrigin { Value, Status, Formula, Random }

	/// <summary>
	/// Percent is 0, so a default ValueSetter is Percent, not Value.
	/// </summary>
	public enum ValueSetter { Percent, Value }

	public enum VariableOrigin { Local, Global, Object, Selected }

	public enum Vector3Operator { Add, Sub, Set, Cross, Min, Max, Scale, Project, Reflect }

	public enum Vector3ValueType { Value, GameVariable, ScenePosition, PlayerPosition, Random }

	/// <summary>
	/// There is no None member, so the default is RendererIsVisible (0).
	/// </summary>
	public enum VisibilityCheckType { RendererIsVisible, CameraViewport, FrustumPlanes }

	public enum WeightedGroupType { Smallest, Largest }
}
