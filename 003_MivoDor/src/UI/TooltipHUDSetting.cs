/*
 * Configures a tooltip HUD: which kinds of hovered content it appears for, plus its title, layout,
 * display conditions, background image and tooltip elements. IsVisible passes only if the game
 * state check, the variable condition and CheckTooltip all pass, with CheckTooltip reading the
 * current content from ORK.GUI.Tooltip. CheckTooltip first unwraps preview, shop-wrapper and
 * ability-link shortcuts, then tests the remaining object's runtime type against the flag enabled
 * for that type. Scene objects go through CheckSceneObject, which also applies the list of allowed
 * type IDs. SetData loads the base data, then reads image settings and the element array from
 * extra keys when they are present.
 */
using MivoDor.Behaviours;
using MivoDor.UI;
using UnityEngine;
using MivoDor;
using MivoDor.AI;

namespace MivoDor.UI
{
	/// <summary>
	/// A HUD setting that is matched only for HUDType.Tooltip; the shown instance members hold no
	/// per-frame state, so each visibility check uses only the flags and the current tooltip
	/// content.
	/// </summary>
	public class TooltipHUDSetting : BaseHUDSetting
	{
		#region Variables

		[ORKEditorHelp("Display Empty Elements",
			"Empty HUD elements will be displayed.\n" +
			"If disabled, empty HUD elements will be hidden."),
		 ORKEditorInfo("Tooltip Settings",
			"Define the settings for this 'Tooltip' HUD.")]
		public bool emptyElements = false;

		[ORKEditorHelp("Hide Empty HUD",
			"Hide this HUD if it doesn't have anything to display.")]
		public bool hideEmptyHUD = false;

		/// <summary>
		/// ORKEditorLimit keeps this at 0 or above in the editor, and 0 is the default.
		/// </summary>
		[ORKEditorHelp("Min. Update Timeout (s)",
			"The time in seconds that'll at least be between 2 HUD udpates.\n" +
			"Use this setting to improve performance when a HUD is often udpated, " +
			"e.g. use 0.1 when displaying running reuse time with the '%r1' text code."),
		 ORKEditorLimit(0f, false)]
		public float minUpdateTimeout = 0;
	
		/// <summary>
		/// When true, GetLayout calls layout.GetScreen() without a null check, so layout must be
		/// set whenever this flag is on.
		/// </summary>
		[ORKEditorHelp("Use GUI Layout",
			"Uses a defined GUI layout to place the GUI box, " +
			"ignores the position and anchor of the used GUI box."),
		 ORKEditorInfo(separator = true)]
		public bool useLayout = false;

		[ORKEditorLayout("useLayout", true, endCheckGroup = true, autoInit = true)]
		public GUILayoutSelection layout;

		/// <summary>
		/// Each tooltip flag below turns on exactly one branch of CheckTooltip. Item, weapon,
		/// armor, money and ability start enabled; the rest start disabled.
		/// </summary>
		[ORKEditorHelp("Item",
			"Display this tooltip HUD for items.\n" +
			"The HUD will be displayed if the cursor is positioned over a menu " +
			"item or shortcut that represents an item."),
		 ORKEditorInfo(separator = true, labelText = "Inventory Tooltips")]
		public bool tooltipItem = true;
		/// <summary>
		/// Weapon and armor both match EquipShortcut and differ only by the EquipSet that IsType is
		/// asked about, so one shortcut can pass through either flag.
		/// </summary>
		[ORKEditorHelp("Weapon",
			"Display this tooltip HUD for weapons.\n" +
			"The HUD will be displayed if the cursor is positioned over a menu " +
			"item or shortcut that represents a weapon.")]
		public bool tooltipWeapon = true;
		[ORKEditorHelp("Armor",
			"Display this tooltip HUD for armors.\n" +
			"The HUD will be displayed if the cursor is positioned over a menu " +
			"item or shortcut that represents an armor.")]
		public bool tooltipArmor = true;
		/// <summary>
		/// Matches content that is itself an EquipmentPart, not a shortcut.
		/// </summary>
		[ORKEditorHelp("Equipment Part",
			"Display this tooltip HUD for equipment parts.\n" +
			"The HUD will be displayed if the cursor is positioned over a menu " +
			"item or HUD element that represents an empty equipment part.")]
		public bool tooltipEquipmentParts = false;
		[ORKEditorHelp("Money",
			"Display this tooltip HUD for money.\n" +
			"The HUD will be displayed if the cursor is positioned over a menu " +
			"item or shortcut that represents money.")]
		public bool tooltipMoney = true;
		[ORKEditorHelp("Crafting Recipe",
			"Display this tooltip HUD for crafting recipes.\n" +
			"The HUD will be displayed if the cursor is positioned over a menu " +
			"item or shortcut that represents a crafting recipe.")]
		public bool tooltipCraftingRecipe = false;
		[ORKEditorHelp("AI Behaviour",
			"Display this tooltip HUD for AI behaviours.\n" +
			"The HUD will be displayed if the cursor is positioned over a menu " +
			"item or shortcut that represents an AI behaviour.")]
		public bool tooltipAIBehaviour = false;
		[ORKEditorHelp("AI Ruleset",
			"Display this tooltip HUD for AI rulesets.\n" +
			"The HUD will be displayed if the cursor is positioned over a menu " +
			"item or shortcut that represents an AI ruleset.")]
		public bool tooltipAIRuleset = false;

		[ORKEditorHelp("Status Value",
			"Display this tooltip HUD for status values.\n" +
			"The HUD will be displayed if the cursor is positioned over a status value (e.g. in a HUD)."),
		 ORKEditorInfo(separator = true, labelText = "Status Tooltips")]
		public bool tooltipStatusValue = false;
		[ORKEditorHelp("Status Value Upgrade",
			"Display this tooltip HUD for status value upgrades.\n" +
			"The HUD will be displayed if the cursor is positioned over a choice " +
			"that represents a status value ugprade.")]
		public bool tooltipStatusValueUpgrade = false;
		[ORKEditorHelp("Attack Attribute",
			"Display this tooltip HUD for attack attributes values.\n" +
			"The HUD will be displayed if the cursor is positioned over an attack attribute (e.g. in a HUD).")]
		public bool tooltipAttackAttribute = false;
		[ORKEditorHelp("Defence Attribute",
			"Display this tooltip HUD for defence attributes values.\n" +
			"The HUD will be displayed if the cursor is positioned over a defence attribute (e.g. in a HUD).")]
		public bool tooltipDefenceAttribute = false;
		[ORKEditorHelp("Status Effect",
			"Display this tooltip HUD for status effects (from HUDs).\n" +
			"The HUD will be displayed if the cursor is positioned over a status effect in a HUD.")]
		public bool tooltipStatusEffects = false;

		/// <summary>
		/// Matches both a Combatant object and a CombatantShortcut.
		/// </summary>
		[ORKEditorHelp("Combatant",
			"Display this tooltip HUD for combatants.\n" +
			"The HUD will be displayed if the cursor is positioned over a game object with a combatant component."),
		 ORKEditorInfo(separator = true, labelText = "Combatant Tooltips")]
		public bool tooltipCombatant = false;
		[ORKEditorHelp("Faction",
			"Display this tooltip HUD for factions.\n" +
			"The HUD will be displayed if the cursor is positioned over a faction in a HUD.")]
		public bool tooltipFaction = false;
		[ORKEditorHelp("Faction Benefit",
			"Display this tooltip HUD for faction benefits.\n" +
			"The HUD will be displayed if the cursor is positioned over a faction benefit in a HUD.")]
		public bool tooltipFactionBenefit = false;
		[ORKEditorHelp("Research Item",
			"Display this tooltip HUD for research items.\n" +
			"The HUD will be displayed if the cursor is positioned over a research item (e.g. in a menu screen).")]
		public bool tooltipResearchItem = false;

		[ORKEditorHelp("Ability",
			"Display this tooltip HUD for abilities.\n" +
			"The HUD will be displayed if the cursor is positioned over a menu " +
			"item or shortcut that represents an ability."),
		 ORKEditorInfo(separator = true, labelText = "Action Tooltips")]
		public bool tooltipAbility = true;
		[ORKEditorHelp("Defend",
			"Display this tooltip HUD for defend shortcuts.\n" +
			"The HUD will be displayed if the cursor is positioned over a shortcut that represents the defend command.")]
		public bool tooltipDefend = false;
		[ORKEditorHelp("Escape",
			"Display this tooltip HUD for escape shortcuts.\n" +
			"The HUD will be displayed if the cursor is positioned over a shortcut that represents the escape command.")]
		public bool tooltipEscape = false;
		/// <summary>
		/// Matches NoneShortcut content.
		/// </summary>
		[ORKEditorHelp("None/End",
			"Display this tooltip HUD for none/end shortcuts.\n" +
			"The HUD will be displayed if the cursor is positioned over a shortcut that represents the none command.")]
		public bool tooltipNoneEnd = false;
		[ORKEditorHelp("Grid Move",
			"Display this tooltip HUD for grid move shortcuts.\n" +
			"The HUD will be displayed if the cursor is positioned over a shortcut that represents the grid move command.")]
		public bool tooltipGridMove = false;
		[ORKEditorHelp("Grid Orientation",
			"Display this tooltip HUD for grid orientation shortcuts.\n" +
			"The HUD will be displayed if the cursor is positioned over a shortcut that represents the grid orientation command.")]
		public bool tooltipGridOrientation = false;
		[ORKEditorHelp("Grid Examine",
			"Display this tooltip HUD for grid examine shortcuts.\n" +
			"The HUD will be displayed if the cursor is positioned over a shortcut that represents the grid examine command.")]
		public bool tooltipGridExamine = false;

		[ORKEditorHelp("Ability Type",
			"Display this tooltip HUD for ability types.\n" +
			"The HUD will be displayed if the cursor is positioned over a menu item that represents an ability type."),
		 ORKEditorInfo(separator = true, labelText = "Type Tooltips")]
		public bool tooltipAbilityType = false;
		[ORKEditorHelp("Ability Tree",
			"Display this tooltip HUD for ability trees.\n" +
			"The HUD will be displayed if the cursor is positioned over a menu item that represents an ability tree.")]
		public bool tooltipAbilityTree = false;
		[ORKEditorHelp("AI Type",
			"Display this tooltip HUD for AI types.\n" +
			"The HUD will be displayed if the cursor is positioned over a menu item that represents an AI type.")]
		public bool tooltipAIType = false;
		[ORKEditorHelp("Area Type",
			"Display this tooltip HUD for area types.\n" +
			"The HUD will be displayed if the cursor is positioned over a menu item that represents an area type.")]
		public bool tooltipAreaType = false;
		[ORKEditorHelp("Combatant Type",
			"Display this tooltip HUD for combatant types.\n" +
			"The HUD will be displayed if the cursor is positioned over a menu item that represents a combatant type.")]
		public bool tooltipCombatantType = false;
		[ORKEditorHelp("Console Type",
			"Display this tooltip HUD for console types.\n" +
			"The HUD will be displayed if the cursor is positioned over a tab " +
			"that represents a console type (i.e. in a 'Console' HUD).")]
		public bool tooltipConsoleType = false;
		[ORKEditorHelp("Crafting Type",
			"Display this tooltip HUD for crafting types.\n" +
			"The HUD will be displayed if the cursor is positioned over a menu item " +
			"that represents a crafting type.")]
		public bool tooltipCraftingType = false;
		[ORKEditorHelp("Item Type",
			"Display this tooltip HUD for item types.\n" +
			"The HUD will be displayed if the cursor is positioned over a menu item " +
			"that represents an item type.")]
		public bool tooltipItemType = false;
		[ORKEditorHelp("Log Type",
			"Display this tooltip HUD for log types.\n" +
			"The HUD will be displayed if the cursor is positioned over a menu item " +
			"that represents a log type.")]
		public bool tooltipLogType = false;
		/// <summary>
		/// Matches both LogEntry and Log content.
		/// </summary>
		[ORKEditorHelp("Log",
			"Display this tooltip HUD for logs.\n" +
			"The HUD will be displayed if the cursor is positioned over a menu item " +
			"that represents a log.")]
		public bool tooltipLog = false;
		[ORKEditorHelp("Quest Type",
			"Display this tooltip HUD for quest types.\n" +
			"The HUD will be displayed if the cursor is positioned over a menu item " +
			"that represents a quest type.")]
		public bool tooltipQuestType = false;
		[ORKEditorHelp("Research Type",
			"Display this tooltip HUD for research types.\n" +
			"The HUD will be displayed if the cursor is positioned over a menu item " +
			"that represents a research type.")]
		public bool tooltipResearchType = false;
		[ORKEditorHelp("Research Tree",
			"Display this tooltip HUD for research trees.\n" +
			"The HUD will be displayed if the cursor is positioned over a menu item " +
			"that represents a research tree.")]
		public bool tooltipResearchTree = false;

		/// <summary>
		/// When on, the match is delegated to CheckSceneObject, which also applies the per-object
		/// noTooltip switch and the type filter below.
		/// </summary>
		[ORKEditorHelp("Scene Object",
			"Display this tooltip HUD for scene objects.\n" +
			"The HUD will be displayed if the cursor is positioned over a game object " +
			"with a scene object component."),
		 ORKEditorInfo(separator = true, labelText = "Other Tooltips")]
		public bool tooltipSceneObject = false;
		[ORKEditorHelp("Area",
			"Display this tooltip HUD for areas.\n" +
			"The HUD will be displayed if the cursor is positioned over a menu " +
			"item that represents an area.")]
		public bool tooltipArea = false;
		[ORKEditorHelp("Quest",
			"Display this tooltip HUD for quests.\n" +
			"The HUD will be displayed if the cursor is positioned over a quest in a 'Quest' HUD.")]
		public bool tooltipQuest = false;
		[ORKEditorHelp("Quest Task",
			"Display this tooltip HUD for quest tasks.\n" +
			"The HUD will be displayed if the cursor is positioned over a quest task in a 'Quest' HUD.")]
		public bool tooltipQuestTask = false;

		/// <summary>
		/// When true, CheckSceneObject accepts any scene object type and never reads
		/// tooltipSceneObjectTypeID. The editor shows it only while tooltipSceneObject is on.
		/// </summary>
		[ORKEditorHelp("All Scene Object Types",
			"All scene object types will be displayed by this HUD.\n" +
			"If disabled, only defined scene object types will be displayed."),
		 ORKEditorInfo(separator = true, labelText = "Scene Object Types"),
		 ORKEditorLayout("tooltipSceneObject", true)]
		public bool tooltipAllSceneObjectTypes = true;
		/// <summary>
		/// IDs compared with the content's IContent.TypeID when tooltipAllSceneObjectTypes is off.
		/// If the array is empty, no scene object passes. Duplicate IDs only repeat a comparison.
		/// </summary>
		[ORKEditorHelp("Scene Object Type",
			"Select the scene object type that can be displayed."),
		 ORKEditorArray(false, "Add Scene Object Type",
			"Adds a scene object type that can be dispalyed.", "",
			"Remove", "Removes this sceneObjectType.", "",
			isHorizontal = true),
		 ORKEditorLayout("tooltipAllSceneObjectTypes", false,
			 endGroups = 2, endCheckGroup = true)]
		public int[] tooltipSceneObjectTypeID = new int[0];

		[ORKEditorHelp("Show Title",
			"Display a title in the name box of the used GUI box."),
		 ORKEditorInfo(separator = true, labelText = "Title Settings")]
		public bool useTitle = false;

		/// <summary>
		/// GetTitle indexes this array with ORK.Game.Language without a bounds check, so it needs
		/// an entry at that index whenever useTitle is true.
		/// </summary>
		[ORKEditorHelp("Title", "The title of the HUD."),
		 ORKEditorInfo(endFoldout = true, expandWidth = true,
			label = new string[] {"%n = name, %sn = short name, %d == description, %i = icon"}),
		 ORKEditorArray(ORKDataType.Language),
		 ORKEditorLayout("useTitle", true, endCheckGroup = true, autoInit = true, autoLangSize = true)]
		public string[] title;
	
		/// <summary>
		/// First check in IsVisible.
		/// </summary>
		[ORKEditorInfo("Display Conditions",
			"Set when this HUD will be displayed.", "",
			"Required Game State",
			"Check for defined game states, e.g. being in battle, player controls being enabled, etc.", "",
			 endFoldout = true)]
		public GameRunningState gameState = new GameRunningState(Consider.No);
	
		/// <summary>
		/// Second check in IsVisible. It is evaluated only if the game state check passed.
		/// </summary>
		[ORKEditorInfo("Variable Conditions", 
			"Check for defined variable conditions.", 
			 endFoldout = true, endFolds = 2)]
		public VariableCondition variableCondition = new VariableCondition();
	
		/// <summary>
		/// Filled by SetData from the top-level data when the showBackground key exists.
		/// </summary>
		public HUDImageSettings image = new HUDImageSettings();

		/// <summary>
		/// Replaced as a whole by SetData when the data holds a tooltipElement array.
		/// </summary>
		[ORKEditorArray(false, "Add Tooltip Element", "Adds a tooltip element to this HUD.", "",
			 "Remove", "Removes this tooltip element.", "",
			 foldout = true, isMove = true, isCopy = true,
			 foldoutText = new string[]{"Tooltip Element",
				"Set the position, size, content and background image of this element.\n"+
				"The coordinates X=0, Y=0 are located at the upper left corner of the GUI box this HUD uses.",
				""})]
		public HUDTooltip[] element = new HUDTooltip[0];

		#endregion
	
		/// <summary>
		/// Re-assigns the same defaults as the field initializers after base() has run. Layout and
		/// title are not assigned here.
		/// </summary>
		public TooltipHUDSetting()
			: base()
		{
			this.emptyElements = false;
			this.hideEmptyHUD = false;
			this.minUpdateTimeout = 0;
			this.useLayout = false;
			this.tooltipItem = true;
			this.tooltipWeapon = true;
			this.tooltipArmor = true;
			this.tooltipEquipmentParts = false;
			this.tooltipMoney = true;
			this.tooltipCraftingRecipe = false;
			this.tooltipAIBehaviour = false;
			this.tooltipAIRuleset = false;
			this.tooltipStatusValue = false;
			this.tooltipStatusValueUpgrade = false;
			this.tooltipAttackAttribute = false;
			this.tooltipDefenceAttribute = false;
			this.tooltipStatusEffects = false;
			this.tooltipCombatant = false;
			this.tooltipFaction = false;
			this.tooltipFactionBenefit = false;
			this.tooltipResearchItem = false;
			this.tooltipAbility = true;
			this.tooltipDefend = false;
			this.tooltipEscape = false;
			this.tooltipNoneEnd = false;
			this.tooltipGridMove = false;
			this.tooltipGridOrientation = false;
			this.tooltipGridExamine = false;
			this.tooltipAbilityType = false;
			this.tooltipAbilityTree = false;
			this.tooltipAIType = false;
			this.tooltipAreaType = false;
			this.tooltipCombatantType = false;
			this.tooltipConsoleType = false;
			this.tooltipCraftingType = false;
			this.tooltipItemType = false;
			this.tooltipLogType = false;
			this.tooltipLog = false;
			this.tooltipQuestType = false;
			this.tooltipResearchType = false;
			this.tooltipResearchTree = false;
			this.tooltipSceneObject = false;
			this.tooltipArea = false;
			this.tooltipQuest = false;
			this.tooltipQuestTask = false;
			this.tooltipAllSceneObjectTypes = true;
			this.tooltipSceneObjectTypeID = new int[0];
			this.useTitle = false;
			this.gameState = new GameRunningState(Consider.No);
			this.variableCondition = new VariableCondition();
			this.image = new HUDImageSettings();
			this.element = new HUDTooltip[0];
		}

		/// <summary>
		/// Runs the default constructor first, so any key missing from data keeps the default set
		/// there.
		/// </summary>
		public TooltipHUDSetting(DataObject data)
			: this()
		{
			this.SetData(data);
		}

		/// <summary>
		/// base.SetData runs first; the two blocks below then overwrite image and element only when
		/// their keys exist.
		/// </summary>
		public override void SetData(DataObject data)
		{
			base.SetData(data);
			// Image settings are read from the same data object, not from a nested one, whenever a
			// showBackground bool is stored.
			if (data.Contains<bool>("showBackground") == true)
			{
				// old image
				this.image.SetData(data);
			}

			// A stored tooltipElement array rebuilds element with one new HUDTooltip per entry.
			// For example, three stored entries give a length-3 array, each filled by its own
			// SetData. If GetFileArray returns null, the current elements are kept.
			if (data.ContainsArray<DataObject>("tooltipElement") == true)
			{
				DataObject[] dom = data.GetFileArray("tooltipElement");
				if (dom != null)
				{
					this.element = new HUDTooltip[dom.Length];
					for (int i = 0; i < this.element.Length; ++i)
					{
						this.element[i] = new HUDTooltip();
						this.element[i].SetData(dom[i]);
					}
				}
			}
		}

		/// <summary>
		/// Only HUDType.Tooltip matches.
		/// </summary>
		public override bool IsType(HUDType type)
		{
			return (type == HUDType.Tooltip);
		}

		/// <summary>
		/// Returns null when no GUI layout is used.
		/// </summary>
		public override GUIBaseLayout GetLayout()
		{
			if (this.useLayout == true)
			{
				return this.layout.GetScreen();
			}
			return null;
		}

		/// <summary>
		/// The created content receives both the generic HUD setting and this tooltip setting.
		/// </summary>
		public override GUIBoxContent CreateContent(HUDSetting hud)
		{
			return new TooltipHUDContent(hud, this);
		}

		/// <summary>
		/// With useTitle off, the result is the empty string. Otherwise the language entry has its
		/// codes replaced in the order %n, %sn, %d, %i. For example, "%n (%sn)" for a content named
		/// Potion with short name Pot gives "Potion (Pot)". A null content removes the codes
		/// instead, giving " ()".
		/// </summary>
		public override string GetTitle(IContentSimple content)
		{
			if (this.useTitle == true)
			{
				if (content != null)
				{
					return this.title[ORK.Game.Language]
						.Replace("%n", content.GetName())
						.Replace("%sn", content.GetShortName())
						.Replace("%d", content.GetDescription())
						.Replace("%i", content.GetIconTextCode());
				}
				else
				{
					return this.title[ORK.Game.Language]
						.Replace("%n", "")
						.Replace("%sn", "")
						.Replace("%d", "")
						.Replace("%i", "");
				}
			}
			return "";
		}

		public override bool HideEmptyHUD()
		{
			return this.hideEmptyHUD;
		}

		#region Static

		/// <summary>
		/// The instance argument is not read. Because &amp;&amp; short-circuits, CheckTooltip runs
		/// only after both the game state and the variable condition pass.
		/// </summary>
		public override bool IsVisible(HUDInstance instance)
		{
			return (this.gameState.Check() == true &&
				this.variableCondition.CheckVariables() == true &&
				this.CheckTooltip(ORK.GUI.Tooltip.TooltipContent));
		}

		/// <summary>
		/// Works on a local copy of the reference: unwrapping replaces content step by step, and
		/// the flag tests apply only to the final unwrapped object.
		/// </summary>
		public bool CheckTooltip(IContentSimple content)
		{
			// A preview counts only when it is marked as a tooltip, and then its inner Content is
			// tested. Any other preview becomes null, so the method returns false.
			if (content is PreviewSelection)
			{
				// use preview
				PreviewSelection preview = (PreviewSelection)content;
				if (preview.IsTooltip == true)
				{
					content = ((PreviewSelection)content).Content;
				}
				else
				{
					content = null;
				}
			}
			// The unwrapping runs in a fixed order: preview, then shop wrapper, then ability link,
			// each at most once. A preview holding a shop wrapper that holds an ability link is
			// fully unwrapped, but a shop wrapper inside an ability link is not.
			if (content is ShopWrapperShortcut)
			{
				// get wrapped shortcut
				content = ((ShopWrapperShortcut)content).Shortcut;
			}
			if (content is AbilityLinkShortcut)
			{
				// get linked shortcut
				content = ((AbilityLinkShortcut)content).Shortcut;
			}

			// Null content gives false. Otherwise the result is true if any enabled flag matches
			// the runtime type, and evaluation stops at the first match. For example, a weapon
			// EquipShortcut with tooltipWeapon off and tooltipArmor on fails
			// IsType(EquipSet.Armor), so it is rejected unless another enabled branch matches it.
			return
				(content != null && 
					(
						(this.tooltipItem == true &&
							content is ItemShortcut) ||
						(this.tooltipWeapon == true &&
							content is EquipShortcut &&
							((EquipShortcut)content).IsType(EquipSet.Weapon)) ||
						(this.tooltipArmor == true &&
							content is EquipShortcut &&
							((EquipShortcut)content).IsType(EquipSet.Armor)) ||
						(this.tooltipEquipmentParts == true &&
							content is EquipmentPart) ||
						(this.tooltipMoney == true &&
							content is MoneyShortcut) ||
						(this.tooltipAbility == true &&
							(content is AbilityShortcut ||
							content is ShopAbilityShortcut  ||
							content is AbilityLeafShortcut)) ||
						(this.tooltipCombatant == true &&
							(content is Combatant ||
							content is CombatantShortcut)) ||
						(this.tooltipSceneObject == true &&
							this.CheckSceneObject(content)) ||
						(this.tooltipStatusEffects == true &&
							content is StatusEffect) ||
						(this.tooltipArea == true &&
							content is Area) ||
						(this.tooltipQuest == true &&
							(content is Quest ||
							content is QuestShortcut)) ||
						(this.tooltipQuestTask == true &&
							content is QuestTask) ||
						(this.tooltipAIBehaviour == true &&
							content is AIBehaviourShortcut) ||
						(this.tooltipAIRuleset == true &&
							content is AIRulesetShortcut) ||
						(this.tooltipCraftingRecipe == true &&
							content is CraftingRecipeShortcut) ||
						(this.tooltipDefend == true &&
							content is DefendShortcut) ||
						(this.tooltipEscape == true &&
							content is EscapeShortcut) ||
						(this.tooltipNoneEnd == true &&
							content is NoneShortcut) ||
						(this.tooltipGridMove == true &&
							content is GridMoveShortcut) ||
						(this.tooltipGridOrientation == true &&
							content is GridOrientationShortcut) ||
						(this.tooltipGridExamine == true &&
							content is GridExamineShortcut) ||
						(this.tooltipAbilityType == true &&
							content is AbilityType) ||
						(this.tooltipAbilityTree == true &&
							content is AbilityTree) ||
						(this.tooltipAIType == true &&
							content is MivoDor.AI.AIType) ||
						(this.tooltipAreaType == true &&
							content is AreaType) ||
						(this.tooltipCombatantType == true &&
							content is CombatantType) ||
						(this.tooltipConsoleType == true &&
							content is ConsoleType) ||
						(this.tooltipCraftingType == true &&
							content is CraftingType) ||
						(this.tooltipItemType == true &&
							content is ItemType) ||
						(this.tooltipLogType == true &&
							content is LogType) ||
						(this.tooltipLog == true &&
							(content is LogEntry ||
							content is Log)) ||
						(this.tooltipQuestType == true &&
							content is QuestType) ||
						(this.tooltipResearchType == true &&
							content is ResearchType) ||
						(this.tooltipResearchTree == true &&
							content is ResearchTree) ||
						(this.tooltipStatusValue == true &&
							content is StatusValueSetting) ||
						(this.tooltipStatusValueUpgrade == true &&
							content is StatusValueLeafShortcut) ||
						(this.tooltipAttackAttribute == true &&
							(content is AttackAttributeSetting ||
							content is AttackSubAttribute)) ||
						(this.tooltipDefenceAttribute == true &&
							(content is DefenceAttributeSetting ||
							content is DefenceSubAttribute)) ||
						(this.tooltipFaction == true &&
							content is FactionSetting) ||
						(this.tooltipFactionBenefit == true &&
							content is FactionBenefit) ||
						(this.tooltipResearchItem == true &&
							content is ResearchItem)
						));
					
		}

		/// <summary>
		/// A SceneObject counts only if its noTooltip field is false, and a SceneObjectComponent
		/// only if its NoTooltip property is false. Any other content, or a scene object that opts
		/// out, returns false.
		/// </summary>
		public bool CheckSceneObject(IContentSimple content)
		{
			if ((content is SceneObject &&
					((SceneObject)content).noTooltip == false)
				||
				(content is SceneObjectComponent &&
					((SceneObjectComponent)content).NoTooltip == false))
			{
				if (this.tooltipAllSceneObjectTypes == true)
				{
					return true;
				}
			
				// The explicit cast requires both accepted scene object types to implement
				// IContent; otherwise it would throw at this point.
				IContent c = (IContent)content;
				// Linear scan over the allowed IDs. For example, with IDs {2, 5} and a TypeID of
				// 5, the match is found at i = 1 and the method returns true.
				for (int i = 0; i < this.tooltipSceneObjectTypeID.Length; ++i)
				{
					if (this.tooltipSceneObjectTypeID[i] == c.TypeID)
					{
						return true;
					}
				}
			}
			return false;
		}

		#endregion
	}
}
