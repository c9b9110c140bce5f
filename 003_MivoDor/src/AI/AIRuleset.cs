using UnityEngine;

namespace MivoDor.AI
{
	/// <summary>
	/// An AI ruleset: collected like an item and equipped on a combatant's AI ruleset slots.
	/// An equipped AI ruleset blocks actions for the combatant's battle AI (action types, abilities and items).
	/// </summary>
	public class AIRuleset : BaseLanguageData
	{
		[ORKEditorHelp("AI Type", "Select the AI type of this AI ruleset.", "")]
		[ORKEditorInfo(ORKDataType.AIType, separator = true, labelText = "Base Settings")]
		public int typeID = 0;

		[ORKEditorHelp("Item Type", "Select the item type this AI ruleset is sorted into in the inventory.", "")]
		[ORKEditorInfo(ORKDataType.ItemType)]
		public int itemType = 0;

		[ORKEditorHelp("Use Quantity", "The AI ruleset is stacked in the inventory and can be equipped as often as its quantity.\n" +
			"If disabled, the AI ruleset can only be in the inventory once.", "")]
		public bool useQuantity = true;

		[ORKEditorHelp("Own Number Format", "Use an own number format for the quantity.", "")]
		public bool ownNumberFormat = false;

		[ORKEditorHelp("Quantity Format", "The number format of the quantity.", "")]
		[ORKEditorLayout("ownNumberFormat", true, endCheckGroup = true)]
		public string quantityFormat = "0";

		[ORKEditorInfo(separator = true, labelText = "Price Settings")]
		public PriceSettings price = new PriceSettings();

		[ORKEditorHelp("Sympathy Change", "Additional to the faction's take item sympathy change, this value will be added to the change when the AI ruleset is taken from a faction.\nUse negative values to decrease sympathy, positive values to increase.", "")]
		public float sympathyChange = 0.0f;


		// rules
		[ORKEditorHelp("Blocked Action Type", "Select an action type the AI can't use.", "")]
		[ORKEditorInfo("Rule Settings", "The battle AI of a combatant with this AI ruleset can't use the blocked actions.", "")]
		[ORKEditorArray(false, "Add Action Type", "Adds an action type that will be blocked.", "",
			"Remove", "Removes this action type.", "", isMove = true, isCopy = true)]
		public ActionType[] blockActionType = new ActionType[0];

		[ORKEditorHelp("Blocked Ability", "Select an ability the AI can't use.", "")]
		[ORKEditorInfo(ORKDataType.Ability, separator = true)]
		[ORKEditorArray(false, "Add Ability", "Adds an ability that will be blocked.", "",
			"Remove", "Removes this ability.", "", isMove = true, isCopy = true)]
		public int[] blockAbility = new int[0];

		[ORKEditorHelp("Blocked Item", "Select an item the AI can't use.", "")]
		[ORKEditorInfo(ORKDataType.Item, separator = true, endFoldout = true)]
		[ORKEditorArray(false, "Add Item", "Adds an item that will be blocked.", "",
			"Remove", "Removes this item.", "", isMove = true, isCopy = true)]
		public int[] blockItem = new int[0];


		// equip
		[ORKEditorHelp("Needed", "Either all or only one of the requirements must be valid to equip the AI ruleset.", "")]
		[ORKEditorInfo("Equip Requirements", "Combatants must meet these requirements to equip the AI ruleset.", "")]
		public Needed needed = Needed.All;

		[ORKEditorArray(false, "Add Requirement", "Adds a requirement.", "", "Remove", "Removes this requirement.", "",
			isMove = true, isCopy = true, foldout = true, foldoutText = new string[] {
				"Requirement", "The combatant must meet this requirement.", ""})]
		[ORKEditorInfo(endFoldout = true)]
		public StatusRequirement[] requirement = new StatusRequirement[0];


		// notifications
		[ORKEditorHelp("Own Notifications", "Use own notifications when adding or removing this AI ruleset.", "")]
		[ORKEditorInfo("Notification Settings", "Optionally use own notifications and console texts.", "")]
		public bool ownNotifications = false;

		[ORKEditorInfo(labelText = "Added Notification")]
		[ORKEditorLayout("ownNotifications", true, autoInit = true)]
		public AINotification addedNotification;

		[ORKEditorInfo(labelText = "Removed Notification")]
		[ORKEditorLayout(endCheckGroup = true, autoInit = true)]
		public AINotification removedNotification;

		[ORKEditorHelp("Own Add Text", "Use an own console text when adding this AI ruleset.", "")]
		public bool ownConsoleAdd = false;

		[ORKEditorLayout("ownConsoleAdd", true, endCheckGroup = true, autoInit = true)]
		public ConsoleTextAI consoleAdd;

		[ORKEditorHelp("Own Remove Text", "Use an own console text when removing this AI ruleset.", "")]
		public bool ownConsoleRemove = false;

		[ORKEditorInfo(endFoldout = true)]
		[ORKEditorLayout("ownConsoleRemove", true, endCheckGroup = true, autoInit = true)]
		public ConsoleTextAI consoleRemove;


		[ORKEditorInfo("Portraits", "The AI ruleset can display a portrait in menus when it's selected.", "", endFoldout = true)]
		[ORKEditorArray(false, "Add Portrait", "Adds a portrait.", "", "Remove", "Removes this portrait.", "",
			isMove = true, isCopy = true, foldout = true, foldoutText = new string[] {
				"Portrait", "Define the portrait that will be used.", ""})]
		public TypePrefabViewPortrait[] portrait = new TypePrefabViewPortrait[0];


		/// <summary>
		/// Creates an AI ruleset.
		/// </summary>
		public AIRuleset()
		{
		}

		/// <summary>
		/// Creates an AI ruleset with a name.
		/// </summary>
		/// <param name="name">The name.</param>
		public AIRuleset(string name) : base(name)
		{
		}


		/// <summary>
		/// Gets the item type the AI ruleset is sorted into.
		/// </summary>
		public int ItemTypeID
		{
			get { return this.itemType; }
		}

		/// <summary>
		/// Gets the AI type of the AI ruleset.
		/// </summary>
		public IContentSimple GetTypeContent()
		{
			return ORK.AITypes.Get(this.typeID);
		}

		/// <summary>
		/// Gets the text code of the icon.
		/// </summary>
		public override string GetIconTextCode()
		{
			return TextCode.AIRulesetIcon + this.realID + "#";
		}

		/// <summary>
		/// Gets a portrait of a portrait type.
		/// </summary>
		/// <param name="typeID">The portrait type.</param>
		public IPortrait GetPortrait(int typeID)
		{
			return TypePrefabViewPortrait.GetPortrait(typeID, this.portrait);
		}

		/// <summary>
		/// Formats a quantity.
		/// </summary>
		/// <param name="value">The quantity.</param>
		public string FormatQuantity(int value)
		{
			return value.ToString(this.ownNumberFormat ? this.quantityFormat :
				ORK.TextDisplaySettings.numberFormatting.aiRulesetQuantityFormat);
		}

		/// <summary>
		/// Checks if a combatant can equip the AI ruleset.
		/// </summary>
		/// <param name="combatant">The combatant.</param>
		public bool CanEquip(Combatant combatant)
		{
			return combatant != null &&
				StatusRequirement.Check(combatant, this.requirement, this.needed);
		}

		/// <summary>
		/// Checks if the battle AI can use an action: the action's type, ability or item isn't blocked.
		/// </summary>
		/// <param name="action">The action.</param>
		public bool CanUseAction(BaseAction action)
		{
			if(action == null)
			{
				return false;
			}
			for(int i = 0; i < this.blockActionType.Length; i++)
			{
				if(action.IsType(this.blockActionType[i]))
				{
					return false;
				}
			}
			AbilityShortcut ability = action.Shortcut as AbilityShortcut;
			if(ability != null && System.Array.IndexOf(this.blockAbility, ability.ID) >= 0)
			{
				return false;
			}
			ItemShortcut item = action.Shortcut as ItemShortcut;
			if(item != null && System.Array.IndexOf(this.blockItem, item.ID) >= 0)
			{
				return false;
			}
			return true;
		}
	}
}
