/*
 * Holds the settings of one currency: its item type, drop and quantity-limit options, number
 * format, scene prefab, notification and console-text overrides, and portraits. Each override
 * field sits behind a bool toggle, and the editor attributes tie each toggle to the fields it
 * reveals. SetData lets the base class load first and then maps older stored keys onto the current
 * fields. At run time, GetQuantityLimit gives the cap for a combatant, with -1 meaning no cap.
 * FormatQuantity gives display text, and GetPortrait returns a portrait with its prefab filled in
 * from the prefab settings.
 */
using System;
using UnityEngine;

namespace MivoDor
{
	public class Currency : BaseLanguageData, IContent, IPortraitContent
	{
		#region Attributes
		[ORKEditorHelp("Item Type", "Select the item type of this currency.", "")]
		public int itemType = 0;
		
		[ORKEditorHelp("Dropable", "This currency can be dropped into the game world.", "")]
		[ORKEditorInfo(separator = true)]
		public bool dropable = false;

		[ORKEditorHelp("Quantity Limit", "Limit the quantity of this currency.\nIf disabled, there is no quantity limit for this currency.", "")]
		[ORKEditorInfo(separator = true)]
		public bool limitQuantity;
		[ORKEditorHelp("Only Player", "Only the player's currency is limited.", "")]
		[ORKEditorLayout("limitQuantity", true)]
		public bool limitQuantityOnlyPlayer;
		/// <summary>
		/// Formula or value evaluated against the combatant passed to GetQuantityLimit; the result
		/// is truncated to an int there.
		/// </summary>
		[ORKEditorInfo("Maximum Quantity", "The maximum quantity of this currency that can be in the inventory.\nUsing a formula will use the group leader in case 'Group' inventory is used.", "", endFoldout = true)]
		[ORKEditorLayout(endCheckGroup = true, autoInit = true)]
		public FloatValue quantityLimit;

		[ORKEditorHelp("Own Number Format", "This currency overrides the default number formats defined in the text display settings.", "")]
		[ORKEditorInfo(separator = true)]
		public bool ownNumberFormat;
		/// <summary>
		/// A numeric format string handed to int.ToString by FormatQuantity, only while
		/// ownNumberFormat is true.
		/// </summary>
		[ORKEditorHelp("Quantity Format", "The format used to display the quantity of this currency.", "")]
		[ORKEditorInfo(expandWidth = true, endFoldout = true)]
		[ORKEditorLayout("ownNumberFormat", true, endCheckGroup = true)]
		public string quantityFormat = "0";

		[ORKEditorInfo("Prefab Settings", "Define the prefab used to display this currency in a scene.\nOptionally use conditional prefabs to display different prefabs based on variable conditions.", "", endFoldout = true)]
		public ItemPrefabSettings prefabSettings = new ItemPrefabSettings();
		
		[ORKEditorHelp("Own Notifications", "This currency overrides the default currency notifications.", "")]
		[ORKEditorInfo("Notification Settings", "Currencies can override the default currency notifications.", "")]
		public bool ownNotifications = false;
		[ORKEditorInfo("Currency Added", "This notification will be displayed when this currency is added to the player's inventory.", "", endFoldout = true, label = new string[] { "%n = item name, %sn = item short name,  %d = item description, %i = item icon, % = quantity", "%un = user name, %usn = user short name, %ud = user description, %ui = user icon" })]
		[ORKEditorLayout("ownNotifications", true, autoInit = true)]
		public InventoryNotification addedNotification;
		[ORKEditorInfo("Currency Removed", "This notification will be displayed when this currency is removed from the player's inventory.", "", endFoldout = true, label = new string[] { "%n = item name, %sn = item short name,  %d = item description, %i = item icon, % = quantity", "%un = user name, %usn = user short name, %ud = user description, %ui = user icon" }, endFolds = 2)]
		[ORKEditorLayout(endCheckGroup = true, autoInit = true)]
		public InventoryNotification removedNotification;
		
		[ORKEditorHelp("Own Add Text", "This currency overrides the default console add currency text.", "")]
		[ORKEditorInfo("Console Texts", "A currency can override the default console inventory texts.", "")]
		public bool ownConsoleAdd = false;
		[ORKEditorInfo("Add Text", "The text displayed for adding this currency to the inventory.", "", endFoldout = true)]
		[ORKEditorLayout("ownConsoleAdd", true, endCheckGroup = true, autoInit = true)]
		public ConsoleTextInventory consoleAdd;

		[ORKEditorHelp("Own Remove Text", "This currency overrides the default console remove currency text.", "")]
		[ORKEditorInfo(separator = true)]
		public bool ownConsoleRemove = false;
		[ORKEditorInfo("Remove Text", "The text displayed for removing this currency from the inventory.", "", endFoldout = true)]
		[ORKEditorLayout("ownConsoleRemove", true, endCheckGroup = true, autoInit = true)]
		public ConsoleTextInventory consoleRemove;

		[ORKEditorHelp("Own Set Text", "This currency overrides the default console set currency text.", "")]
		[ORKEditorInfo(separator = true)]
		public bool ownConsoleSet = false;
		[ORKEditorInfo("Set Text", "The text displayed for setting this currency to a quantity.", "", endFoldout = true, endFolds = 2)]
		[ORKEditorLayout("ownConsoleSet", true, endCheckGroup = true, autoInit = true)]
		public ConsoleTextInventory consoleSet;

		[ORKEditorInfo("Portraits", "The currency can display a portrait in menus when it's selected.", "", endFoldout = true)]
		[ORKEditorArray(false, "Add Portrait", "Adds a portrait.", "", "Remove", "Removes this portrait.", "", isMove = true, isCopy = true, foldout = true, foldoutText = new string[] { "Portrait", "Define the portrait that will be used.", "" })]
		public TypePrefabViewPortrait[] portrait = new TypePrefabViewPortrait[0];
		#endregion

		#region Properties
		#endregion

		#region Constructors
		/// <summary>
		/// Resets the same defaults the field initializers give; quantityLimit, the notifications
		/// and the console texts are not assigned here.
		/// </summary>
		public Currency()
			: base()
		{
			this.itemType = 0;
			this.dropable = false;
			this.limitQuantity = false;
			this.limitQuantityOnlyPlayer = false;
			this.ownNumberFormat = false;
			this.quantityFormat = "0";
			this.prefabSettings = new ItemPrefabSettings();
			this.ownNotifications = false;
			this.ownConsoleAdd = false;
			this.ownConsoleRemove = false;
			this.ownConsoleSet = false;
			this.portrait = new TypePrefabViewPortrait[0];
		}

		/// <summary>
		/// Same defaults as the parameterless constructor, with the name handed to the base class.
		/// </summary>
		public Currency(string name)
			: base(name)
		{
			this.itemType = 0;
			this.dropable = false;
			this.limitQuantity = false;
			this.limitQuantityOnlyPlayer = false;
			this.ownNumberFormat = false;
			this.quantityFormat = "0";
			this.prefabSettings = new ItemPrefabSettings();
			this.ownNotifications = false;
			this.ownConsoleAdd = false;
			this.ownConsoleRemove = false;
			this.ownConsoleSet = false;
			this.portrait = new TypePrefabViewPortrait[0];
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// The base class loads the data first, and the upgrade steps below then overwrite fields
		/// with values found under older keys. Only one prefab source is used: a "prefab"
		/// GameObject is checked first, so an "itemPrefab" block is read only when that key is
		/// missing.
		/// </summary>
		public override void SetData(DataObject data)
		{
			base.SetData(data);
			if (data.Contains<bool>("usePortrait"))
			{
				// The presence of the "usePortrait" flag marks the older single-portrait layout,
				// which is converted into the portrait array.
				this.portrait = TypePrefabViewPortrait.UpgradeData(data, "usePortrait", "portrait");
			}
			if (data.Contains<GameObject>("prefab"))
			{
				this.prefabSettings.prefab.Upgrade(data, "prefab", "spawnOffset");
			}
			else if (data.Contains<DataObject>("itemPrefab"))
			{
				this.prefabSettings.prefab.SetData(data.GetFile("itemPrefab"));
			}
			if (data.Contains<int>("typeID"))
			{
				// Data stored under "typeID" is copied into itemType, replacing whatever the base
				// load left there.
				data.Get("typeID", ref this.itemType);
			}
		}

		/// <summary>
		/// Returns the cap only when limiting is on and applies to this combatant. With
		/// limitQuantityOnlyPlayer set, a null or non-player combatant gets -1. Without it, the
		/// formula runs even for a null combatant. For example, a formula giving 99.7 returns 99.
		/// </summary>
		public int GetQuantityLimit(Combatant combatant)
		{
			if (this.limitQuantity && (!this.limitQuantityOnlyPlayer || (combatant != null && combatant.IsPlayerControlled())))
			{
				return (int)this.quantityLimit.GetValue(combatant);
			}
			// -1 signals that no quantity limit applies.
			return -1;
		}
		#endregion

		#region IContent
		public int TypeID
		{
			get
			{
				return this.itemType;
			}
		}
		public IContentSimple GetTypeContent()
		{
			return ORK.ItemTypes.Get(this.itemType);
		}

		public override string GetIconTextCode()
		{
			// Builds the icon text code from the currency icon prefix, the realID and a closing
			// "#"; realID 3 gives the prefix followed by "3#".
			return TextCode.CurrencyIcon + this.realID + "#";
		}

		public string GetInfo(Combatant c)
		{
			// Currencies give no extra info text, whatever the combatant.
			return "";
		}
		#endregion

		#region IPortraitContent
		public IPortrait GetPortrait(int typeID)
		{
			// Picks the portrait matching typeID from the portrait array; the prefab settings then
			// set the portrait's prefab before it is returned.
			TypePrefabViewPortrait port = TypePrefabViewPortrait.GetPortrait(typeID, this.portrait);
			this.prefabSettings.SetPortraitPrefab(port);
			return port;
		}
		#endregion
		
		public string FormatQuantity(int value)
		{
			// Uses the currency's own format only when ownNumberFormat is set, otherwise the
			// global currency quantity format; with "0", a value of 1500 becomes "1500".
			return value.ToString(this.ownNumberFormat ? this.quantityFormat : ORK.TextDisplaySettings.numberFormatting.currencyQuantityFormat);
		}
	}
}
