using UnityEngine;

namespace MivoDor.AI
{
	/// <summary>
	/// An AI behaviour: collected like an item and equipped on a combatant's AI behaviour slots.
	/// An equipped AI behaviour lets the combatant's battle AI use its battle AIs to find an action.
	/// </summary>
	public class AIBehaviour : BaseLanguageData
	{
		[ORKEditorHelp("AI Type", "Select the AI type of this AI behaviour.", "")]
		[ORKEditorInfo(ORKDataType.AIType, separator = true, labelText = "Base Settings")]
		public int typeID = 0;

		[ORKEditorHelp("Item Type", "Select the item type this AI behaviour is sorted into in the inventory.", "")]
		[ORKEditorInfo(ORKDataType.ItemType)]
		public int itemType = 0;

		[ORKEditorHelp("Use Quantity", "The AI behaviour is stacked in the inventory and can be equipped as often as its quantity.\n" +
			"If disabled, the AI behaviour can only be in the inventory once.", "")]
		public bool useQuantity = true;

		[ORKEditorHelp("Own Number Format", "Use an own number format for the quantity.", "")]
		public bool ownNumberFormat = false;

		[ORKEditorHelp("Quantity Format", "The number format of the quantity.", "")]
		[ORKEditorLayout("ownNumberFormat", true, endCheckGroup = true)]
		public string quantityFormat = "0";

		[ORKEditorInfo(separator = true, labelText = "Price Settings")]
		public PriceSettings price = new PriceSettings();

		[ORKEditorHelp("Sympathy Change", "Additional to the faction's take item sympathy change, this value will be added to the change when the AI behaviour is taken from a faction.\nUse negative values to decrease sympathy, positive values to increase.", "")]
		public float sympathyChange = 0.0f;


		// AI
		[ORKEditorHelp("Battle AI", "Select the battle AI that will be used.", "")]
		[ORKEditorInfo("AI Settings", "The battle AIs are used in the order they are listed, " +
			"the first action found by a battle AI is used.", "", endFoldout = true)]
		[ORKEditorArray(false, "Add Battle AI", "Adds a battle AI.", "", "Remove", "Removes this battle AI.", "",
			isMove = true, isCopy = true)]
		public int[] battleAI = new int[0];


		// equip
		[ORKEditorHelp("Needed", "Either all or only one of the requirements must be valid to equip the AI behaviour.", "")]
		[ORKEditorInfo("Equip Requirements", "Combatants must meet these requirements to equip the AI behaviour.", "")]
		public Needed needed = Needed.All;

		[ORKEditorArray(false, "Add Requirement", "Adds a requirement.", "", "Remove", "Removes this requirement.", "",
			isMove = true, isCopy = true, foldout = true, foldoutText = new string[] {
				"Requirement", "The combatant must meet this requirement.", ""})]
		[ORKEditorInfo(endFoldout = true)]
		public StatusRequirement[] requirement = new StatusRequirement[0];


		// notifications
		[ORKEditorHelp("Own Notifications", "Use own notifications when adding or removing this AI behaviour.", "")]
		[ORKEditorInfo("Notification Settings", "Optionally use own notifications and console texts.", "")]
		public bool ownNotifications = false;

		[ORKEditorInfo(labelText = "Added Notification")]
		[ORKEditorLayout("ownNotifications", true, autoInit = true)]
		public AINotification addedNotification;

		[ORKEditorInfo(labelText = "Removed Notification")]
		[ORKEditorLayout(endCheckGroup = true, autoInit = true)]
		public AINotification removedNotification;

		[ORKEditorHelp("Own Add Text", "Use an own console text when adding this AI behaviour.", "")]
		public bool ownConsoleAdd = false;

		[ORKEditorLayout("ownConsoleAdd", true, endCheckGroup = true, autoInit = true)]
		public ConsoleTextAI consoleAdd;

		[ORKEditorHelp("Own Remove Text", "Use an own console text when removing this AI behaviour.", "")]
		public bool ownConsoleRemove = false;

		[ORKEditorInfo(endFoldout = true)]
		[ORKEditorLayout("ownConsoleRemove", true, endCheckGroup = true, autoInit = true)]
		public ConsoleTextAI consoleRemove;


		[ORKEditorInfo("Portraits", "The AI behaviour can display a portrait in menus when it's selected.", "", endFoldout = true)]
		[ORKEditorArray(false, "Add Portrait", "Adds a portrait.", "", "Remove", "Removes this portrait.", "",
			isMove = true, isCopy = true, foldout = true, foldoutText = new string[] {
				"Portrait", "Define the portrait that will be used.", ""})]
		public TypePrefabViewPortrait[] portrait = new TypePrefabViewPortrait[0];


		/// <summary>
		/// Creates an AI behaviour.
		/// </summary>
		public AIBehaviour()
		{
		}

		/// <summary>
		/// Creates an AI behaviour with a name.
		/// </summary>
		/// <param name="name">The name.</param>
		public AIBehaviour(string name) : base(name)
		{
		}


		/// <summary>
		/// Gets the item type the AI behaviour is sorted into.
		/// </summary>
		public int ItemTypeID
		{
			get { return this.itemType; }
		}

		/// <summary>
		/// Gets the AI type of the AI behaviour.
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
			return TextCode.AIBehaviourIcon + this.realID + "#";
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
				ORK.TextDisplaySettings.numberFormatting.aiBehaviourQuantityFormat);
		}

		/// <summary>
		/// Checks if a combatant can equip the AI behaviour.
		/// </summary>
		/// <param name="combatant">The combatant.</param>
		public bool CanEquip(Combatant combatant)
		{
			return combatant != null &&
				StatusRequirement.Check(combatant, this.requirement, this.needed);
		}

		/// <summary>
		/// Gets the action of the AI behaviour: the first action one of its battle AIs finds.
		/// </summary>
		/// <param name="call">The battle AI call of the combatant.</param>
		/// <returns>The action, or null if none of the battle AIs found an action.</returns>
		public BaseAction GetAction(BattleAICall call)
		{
			for(int i = 0; i < this.battleAI.Length; i++)
			{
				BaseAction action = ORK.BattleAIs.Get(this.battleAI[i]).GetAction(call);
				if(action != null)
				{
					return action;
				}
			}
			return null;
		}
	}
}
