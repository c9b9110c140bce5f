using UnityEngine;
using MivoDor.UI;

namespace MivoDor
{
	/// <summary>
	/// The inventory settings: group or individual inventories, space and quantity limits, add
	/// types, dropping, item use delay, quantity texts and notifications.
	/// </summary>
	public class InventorySettings : BaseSettings
	{
		/// <summary>
		/// Whether the members of a group share one inventory.
		/// </summary>
		[ORKEditorHelp("Group Inventory", "The members of a group share the group's inventory.\n" +
			"If disabled, each combatant has an own inventory.", "")]
		[ORKEditorInfo("Base Settings", "Define the base settings of inventories.", "")]
		public bool groupInventory = true;

		/// <summary>
		/// Whether the item use delays the user's next action.
		/// </summary>
		[ORKEditorHelp("Use Delay", "Using an item delays the user's next action (outside of battles).", "")]
		public bool useDelay = false;

		/// <summary>
		/// The delay time.
		/// </summary>
		[ORKEditorInfo(labelText = "Delay Time (s)")]
		[ORKEditorLayout("useDelay", true, endCheckGroup = true, autoInit = true)]
		public FloatValue delayTime;

		/// <summary>
		/// How items are added.
		/// </summary>
		[ORKEditorHelp("Item Add Type", "Select how items are added to an inventory:\n" +
			"- Add: Each item is added as a new entry.\n" +
			"- Auto Stack: Items are stacked with existing entries.\n" +
			"- Auto Split: Items are split into single entries.", "")]
		[ORKEditorInfo(separator = true)]
		public InventoryAddType itemAddType = InventoryAddType.AutoStack;

		/// <summary>
		/// How weapons are added.
		/// </summary>
		[ORKEditorHelp("Weapon Add Type", "Select how weapons are added to an inventory.", "")]
		public InventoryAddType weaponAddType = InventoryAddType.AutoStack;

		/// <summary>
		/// How armors are added.
		/// </summary>
		[ORKEditorHelp("Armor Add Type", "Select how armors are added to an inventory.", "")]
		[ORKEditorInfo(endFoldout = true)]
		public InventoryAddType armorAddType = InventoryAddType.AutoStack;

		/// <summary>
		/// Whether the quantity of an item in an inventory is limited.
		/// </summary>
		[ORKEditorHelp("Limit Quantity", "The quantity of an item or equipment in an inventory is limited.", "")]
		[ORKEditorInfo("Quantity Limits", "Limit the quantity of items and equipment.", "")]
		public bool limitQuantity = false;

		/// <summary>
		/// The quantity limit.
		/// </summary>
		[ORKEditorHelp("Quantity Limit", "The maximum quantity of an item or equipment in an inventory.", "")]
		[ORKEditorLimit(1, false)]
		[ORKEditorLayout("limitQuantity", true, endCheckGroup = true)]
		public int quantityLimit = 99;

		/// <summary>
		/// Whether the quantity of one stack is limited.
		/// </summary>
		[ORKEditorHelp("Limit Stack Quantity", "The quantity of one stack of an item or equipment is limited.", "")]
		public bool limitStackQuantity = false;

		/// <summary>
		/// The stack quantity limit.
		/// </summary>
		[ORKEditorHelp("Stack Quantity Limit", "The maximum quantity of one stack.", "")]
		[ORKEditorLimit(1, false)]
		[ORKEditorInfo(endFoldout = true)]
		[ORKEditorLayout("limitStackQuantity", true, endCheckGroup = true)]
		public int stackQuantityLimit = 99;

		/// <summary>
		/// Whether the inventory space is limited.
		/// </summary>
		[ORKEditorHelp("Limit Space", "The space of inventories is limited (the limit is defined by the combatants).", "")]
		[ORKEditorInfo("Space Limit", "Limit the space of inventories.", "")]
		public bool limit = false;

		/// <summary>
		/// Whether items are blocked when the inventory is full.
		/// </summary>
		[ORKEditorHelp("Block Adding", "Items can't be added to a full inventory.", "")]
		[ORKEditorLayout("limit", true)]
		public bool blockAdd = true;

		/// <summary>
		/// Whether unequipping is blocked when the inventory is full.
		/// </summary>
		[ORKEditorHelp("Block Unequip", "Equipment can't be unequipped into a full inventory.", "")]
		[ORKEditorLayout("blockAdd", true, endCheckGroup = true)]
		public bool limitBlockUnequip = true;

		/// <summary>
		/// Whether only the group leader's limit is used.
		/// </summary>
		[ORKEditorHelp("Only Leader", "A group inventory only uses the limit of the group leader.\n" +
			"If disabled, the limits of all members are added.", "")]
		public bool limitOnlyLeader = false;

		/// <summary>
		/// The status effects cast when the inventory is filled.
		/// </summary>
		[ORKEditorArray(false, "Add Status Effect", "Adds a status effect cast when the inventory is filled to a percentage.", "",
			"Remove", "Removes this status effect.", "",
			isMove = true, isCopy = true, foldout = true,
			foldoutText = new string[] { "Full Status Effect", "The status effect cast when the inventory is filled to the percentage.", "" })]
		[ORKEditorInfo(endFoldout = true)]
		[ORKEditorLayout(endCheckGroup = true)]
		public InventoryFullCast[] fullCast = new InventoryFullCast[0];

		/// <summary>
		/// Whether dropped items use the rotation of the dropping combatant.
		/// </summary>
		[ORKEditorHelp("Use Rotation", "Dropped items use the rotation of the combatant dropping them.", "")]
		[ORKEditorInfo("Drop Settings", "Define how items are dropped.", "")]
		public bool dropUseRotation = false;

		/// <summary>
		/// The offset added to the drop position.
		/// </summary>
		[ORKEditorHelp("Drop Offset", "The offset added to the position items are dropped at.", "")]
		public Vector3 dropOffset = Vector3.zero;

		/// <summary>
		/// Whether items dropped from inventories despawn after a time.
		/// </summary>
		[ORKEditorHelp("Despawn Inventory Drops", "Items dropped from an inventory are removed after a time.", "")]
		public bool dropDespawnInventory = false;

		/// <summary>
		/// The despawn time.
		/// </summary>
		[ORKEditorInfo(labelText = "Despawn Time (s)", endFoldout = true)]
		[ORKEditorLayout("dropDespawnInventory", true, endCheckGroup = true, autoInit = true)]
		public FloatValue dropDespawnInventoryTime;

		/// <summary>
		/// How items are added to item boxes.
		/// </summary>
		[ORKEditorInfo("Item Box Settings", "Define how items are added to item boxes.", "", endFoldout = true)]
		public ItemBoxCollectionSettings itemBoxCollection = new ItemBoxCollectionSettings();

		/// <summary>
		/// The quantity texts.
		/// </summary>
		[ORKEditorInfo("Quantity Texts", "Define how quantities are displayed.", "", endFoldout = true)]
		public QuantityTextSettings quantityText = new QuantityTextSettings();

		/// <summary>
		/// The notifications.
		/// </summary>
		[ORKEditorInfo("Notifications", "Define the inventory notifications.", "", endFoldout = true)]
		public InventoryNotificationSettings notifications = new InventoryNotificationSettings();

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.InventorySettings"/> class.
		/// </summary>
		/// <param name="project">Project.</param>
		public InventorySettings(ORKProjectAsset project)
		{
			this.LoadProject(project);
		}

		/// <summary>
		/// Gets the filename.
		/// </summary>
		public override string FILENAME
		{
			get
			{
				return "inventorySettings";
			}
		}

		/// <summary>
		/// Determines whether the members of a group share one inventory.
		/// </summary>
		public bool IsGroup()
		{
			return this.groupInventory;
		}

		/// <summary>
		/// Adds the drop offset to a position.
		/// </summary>
		/// <param name="position">The position.</param>
		public void AddDropOffset(ref Vector3 position)
		{
			position += this.dropOffset;
		}
	}
}
