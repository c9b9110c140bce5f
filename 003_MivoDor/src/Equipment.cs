using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MivoDor
{
	using System.Linq;
	
	/// <summary>
	/// Equipment. This is the base class of <see cref="Weapon"/> and <see cref="Armor"/>.
	/// </summary>
	public class Equipment : BaseLanguageData
	{
		[ORKEditorInfo(title="Equipment Added",
			description="This notification will be displayed when this equipment is added to the player's inventory.", 
			defaultText="",
			label = new string[]
			{
				"%n = item name, %sn = item short name,  %d = item description, %i = item icon, % = quantity", 
				"%un = user name, %usn = user short name, %ud = user description, %ui = user icon"
			},
			endFoldout = true)]
		[ORKEditorLayout("ownNotifications", true, autoInit = true)]
		public InventoryNotification addedNotification;
		[ORKEditorInfo(title="Equipment Removed",
			description="This notification will be displayed when this equipment is removed from the player's inventory.", 
			defaultText="",
			label = new string[]
			{
				"%n = item name, %sn = item short name,  %d = item description, %i = item icon, % = quantity", 
				"%un = user name, %usn = user short name, %ud = user description, %ui = user icon"
			},
			endFoldout = true)]
		[ORKEditorLayout(autoInit = true)]
		public InventoryNotification removedNotification;
		[ORKEditorInfo(title="Durability Increased",
			description="This notification will be displayed when this equipment's durability increased.", 
			defaultText="",
			label = new string[]
			{
				"%n = equip name, %d = equip description, %i = equip icon", 
				"%un = user name, %ud = user description, %ui = user icon", 
				"% = durability (0), %1 = durability (0.0), %2 = durability (0.00)", 
				"%m = max durability (0), %m1 = max durability (0.0), %m2 = max durability (0.00)",
				"%c = change (0), %c1 = change (0.0), %c2 = change (0.00)"
			},
			endFoldout = true)]
		[ORKEditorLayout(autoInit = true)]
		public DurabilityNotification incrDurabNotification;
		[ORKEditorInfo(title="Durability Decreased",
			description="This notification will be displayed when this equipment's durability decreased.", 
			defaultText="",
			label = new string[]
			{
				"%n = equip name, %d = equip description, %i = equip icon", 
				"%un = user name, %ud = user description, %ui = user icon", 
				"% = durability (0), %1 = durability (0.0), %2 = durability (0.00)", 
				"%m = max durability (0), %m1 = max durability (0.0), %m2 = max durability (0.00)",
				"%c = change (0), %c1 = change (0.0), %c2 = change (0.00)"
			}, 
			endFoldout = true)]
		[ORKEditorLayout(autoInit = true)]
		public DurabilityNotification decrDurabNotification;
		[ORKEditorInfo(title="Durability Outworn",
			description="This notification will be displayed when this equipment is outworn (i.e. durability dropped to 0).", 
			defaultText="",
			label = new string[]
			{
				"%n = equip name, %d = equip description, %i = equip icon", 
				"%un = user name, %ud = user description, %ui = user icon", 
				"% = durability (0), %1 = durability (0.0), %2 = durability (0.00)", 
				"%m = max durability (0), %m1 = max durability (0.0), %m2 = max durability (0.00)",
				"%c = change (0), %c1 = change (0.0), %c2 = change (0.00)"
			},
			endFoldout = true, 
			endFolds = 2)]
		[ORKEditorLayout(endCheckGroup = true, autoInit = true)]
		public DurabilityNotification outwornNotification;
		
		[ORKEditorInfo(title="Level Up Text",
			description="The text displayed for leveling up this equipment.", 
			defaultText="",
			endFoldout = true)]
		[ORKEditorLayout("ownConsoleLevelUp", true, endCheckGroup = true, autoInit = true)]
		public ConsoleTextLevelUp consoleLevelUp;
		[ORKEditorInfo(title="Add Text",
			description="The text displayed for adding this equipment to the inventory.", 
			defaultText="",
			endFoldout = true)]
		[ORKEditorLayout("ownConsoleAdd", true, endCheckGroup = true, autoInit = true)]
		public ConsoleTextInventory consoleAdd;
		[ORKEditorInfo(title="Remove Text",
			description="The text displayed for removing this equipment from the inventory.", 
			defaultText="",
			endFoldout = true)]
		[ORKEditorLayout("ownConsoleRemove", true, endCheckGroup = true, autoInit = true)]
		public ConsoleTextInventory consoleRemove;
		[ORKEditorInfo(title="+Durability Text",
			description="The text displayed for this equipment's durability increasing.", 
			defaultText="",
			endFoldout = true)]
		[ORKEditorLayout("ownConsoleIncrDurab", true, endCheckGroup = true, autoInit = true)]
		public ConsoleTextDurability consoleIncreaseDurability;
		[ORKEditorInfo(title="-Durability Text",
			description="The text displayed for this equipment's durability decreasing.", 
			defaultText="",
			endFoldout = true)]
		[ORKEditorLayout("ownConsoleDecrDurab", true, endCheckGroup = true, autoInit = true)]
		public ConsoleTextDurability consoleDecreaseDurability;
		[ORKEditorInfo(title="Outworn Text",
			description="The text displayed for this equipment's durability reaching 0.", 
			defaultText="",
			endFoldout = true,
			endFolds = 2)]
		[ORKEditorLayout("ownConsoleOutworn", true, endCheckGroup = true, autoInit = true)]
		public ConsoleTextDurability consoleOutworn;
		
		/// <summary>
		/// The equipment's item type.
		/// </summary>
		[ORKEditorHelp("Item Type", "Select the item type of this equipment.\nThe item type is used to separate equipments in the menu system (inventory menu part) and in shops.", "")]
		public int itemType;
		
		/// <summary>
		/// Is the equipment dropable, i.e. can be removed from the inventory.
		/// </summary>
		[ORKEditorHelp("Dropable", "The equipment can be removed or dropped from the inventory.", "")]
		[ORKEditorInfo(separator = true, labelText = "Item Settings")]
		public bool dropable;
		
		/// <summary>
		/// Is the equipment stealable.
		/// </summary>
		[ORKEditorHelp("Stealable", "The equipment can be stolen from the inventory.", "")]
		public bool stealable;
		
		/// <summary>
		/// The sympathy change for dropping or stealing the equipment.
		/// </summary>
		[ORKEditorHelp("Sympathy Change", "Additional to the faction's take item sympathy change, this value will be added to the change.\nUse negative values to decrease sympathy, positive values to increase.", "")]
		[ORKEditorInfo(separator = true)]
		public float sympathyChange;
		
		/// <summary>
		/// Is the equipment a one time equip, i.e. the equipment is destroyed/removed when unequipped.
		/// </summary>
		[ORKEditorHelp("One Time Equip", "This equipment can only be equipped once.\nWhen unequipped, the equipment is destroyed and not returned to the inventory.", "")]
		[ORKEditorInfo(separator = true, labelText = "Inventory Settings")]
		public bool oneTimeEquip;
		
		/// <summary>
		/// The inventory space for each equipment that is stored in the inventory.
		/// </summary>
		[ORKEditorHelp("Inventory Space", "Set the space this equipment will occupy in the inventory.", "")]
		public float inventorySpace;
		
		/// <summary>
		/// The inventory space is for a single stack and not per item.
		/// </summary>
		[ORKEditorHelp("Per Stack", "The inventory space is occupied per stack instead of per item.", "")]
		[ORKEditorInfo(indent = true)]
		public bool inventorySpacePerStack;
		
		/// <summary>
		/// Allow the equipment quantity limit to be overriden.
		/// </summary>
		[ORKEditorHelp("Override Quantity Limit", "Override default the quantity limit settings (Inventory Settings).\nIf disabled, the default quantity limit settings are used.", "")]
		[ORKEditorInfo(separator = true)]
		public bool ownLimitQuantity;
		
		/// <summary>
		/// Should the stack have a maximum quantity.
		/// </summary>
		[ORKEditorHelp("Quantity Limit", "Limit the quantity of this equipment.\nIf disabled, there is no quantity limit for this equipment.", "")]
		[ORKEditorLayout("ownLimitQuantity", true)]
		public bool limitQuantity;
		/// <summary>
		/// The quantity limit.
		/// </summary>
		[ORKEditorHelp("Maximum Quantity", "The maximum quantity of this equipment that can be in the inventory.", "")]
		[ORKEditorLimit(1)]
		[ORKEditorLayout("limitQuantity", true, endCheckGroup = true, endGroups = 2)]
		public int quantityLimit;
		
		/// <summary>
		/// Allow the equipment stack quantity limit to be overriden.
		/// </summary>
		[ORKEditorHelp("Override Stack Limit", "Override default the stack limit settings (Inventory Settings).\nIf disabled, the default stack limit settings are used.", "")]
		[ORKEditorInfo(separator = true)]
		public bool ownStackLimitQuantity;
		
		/// <summary>
		/// Should the stack have a maximum quantity of this equipment.
		/// </summary>
		[ORKEditorHelp("Stack Limit", "Limit stacks of this equipment to a maximum amount that can be stored in the stack.\nExceeding equipment will be added to a new/other stack.", "")]
		[ORKEditorLayout("ownStackLimitQuantity", true)]
		public bool limitStackQuantity;
		/// <summary>
		/// The quantity limit.
		/// </summary>
		[ORKEditorHelp("Maximum Quantity", "The maximum quantity of this equipment that can be stored in a single stack.", "")]
		[ORKEditorLimit(1)]
		[ORKEditorLayout("limitStackQuantity", true, endCheckGroup = true, endGroups = 2)]
		public int stackQuantityLimit;
		
		/// <summary>
		/// Overrides the add inventory type settings of the inventory settings.
		/// </summary>
		[ORKEditorHelp("Own Add Type", "Override the add weapons/armors type setting of the inventory settings.", "")]
		[ORKEditorInfo(separator = true)]
		public bool overrideInventoryAddType;
		
		/// <summary>
		/// Define how to add a weapon/armor to the inventory.
		/// </summary>
		[ORKEditorHelp("Add Inventory Type", "Select how this weapon/armor is added to the inventory:\n- Add: Just adds the weapon/armor as it is to the inventory (using the same quantity).\n- Auto Stack: Automatically stacks this weapon/armor, i.e. weapons/armors that are equal will be grouped together.\n- Auto Split: Automatically splits this weapon/armor, i.e. adding multiple weapons/armors will split them into single weapons/armors in the inventory.", "")]
		[ORKEditorLayout("overrideInventoryAddType", true, endCheckGroup = true)]
		public InventoryAddType inventoryAddType;
		
		/// <summary>
		/// Should a custom selection be used in menus.
		/// </summary>
		[ORKEditorHelp("Own Com. Selection", "Define a combatant selection that will be used.\nIf disabled, the default combatant selection (menu user) will be used.", "")]
		[ORKEditorInfo(separator = true, labelText = "Menu Target Selection")]
		public bool ownSelection;
		
		/// <summary>
		/// The selection ID.
		/// </summary>
		[ORKEditorHelp("Combatant Selection", "Select the combatant selection that will be used.", "")]
		[ORKEditorInfo(ORKDataType.CombatantSelections)]
		[ORKEditorLayout("ownSelection", true, endCheckGroup = true)]
		public int selectionID;

		/// <summary>
		/// Use unique number format for this equipment.
		/// </summary>
		[ORKEditorHelp("Own Number Format", "This equipment overrides the default number formats defined in the text display settings.", "")]
		[ORKEditorInfo(separator = true)]
		public bool ownNumberFormat;
		/// <summary>
		/// The format for displaying a level of this equipment.
		/// </summary>
		[ORKEditorHelp("Level Format", "The format used to display the level of this equipment.", "")]
		[ORKEditorInfo(expandWidth = true)]
		[ORKEditorLayout("ownNumberFormat", true)]
		public string levelFormat;
		/// <summary>
		/// The format for displaying the quantity of this equipment.
		/// </summary>
		[ORKEditorHelp("Quantity Format", "The format used to display the quantity of this equipment.", "")]
		[ORKEditorInfo(expandWidth = true, endFoldout = true)]
		[ORKEditorLayout(endCheckGroup = true)]
		public string quantityFormat;
		
		[ORKEditorInfo(title="Prefab Settings",
			description="Define the prefab used to display this equipment in a scene.\nOptionally use conditional prefabs to display different prefabs based on variable conditions.",
			defaultText="",
			endFoldout = true)]
		public EquipmentPrefabSettings prefabSettings;
		
		[ORKEditorInfo(title="Price Settings",
			description="Set the prices for buying and selling this equipment.",
			defaultText="",
			endFoldout = true)]
		public PriceSettings price;
		
		[ORKEditorInfo(title="Equip Requirements",
			description="Define status requirements that must be valid to enable a combatant to equip this equipment.",
			defaultText="",
			endFoldout = true)]
		public EquipRequirements equipRequirements;
		
		[ORKEditorInfo(title="Equipment Settings",
			description="Base settings of this equipment.",
			defaultText="",
			warning="A new equipment must be enabled in a combatant's class (or the combatant itself) to be equipable.")]
		[ORKEditorArray(false, 
			"Add Part Set", "Add a set of equipment parts.", "",
			"Remove", "Removes this equipment part set.", "",
			isMove = true, isCopy = true,
			noRemoveCount = 1,
			foldout = true, 
			foldoutText = new string[]
			{
				"Equipment Part Set",
				"Defines a set of equipment parts this equipment will occupy or block.",
				""
			})]
		public EquipableOn[] partSet;
		
		/// <summary>
		/// The type of leveling up.
		/// </summary>
		[ORKEditorHelp("Level Up Type", "Select how this equipment will level up:\n- None: No level up.\n- Auto: Automatically level up when the wearer receives experience points.\n- Spend: Level up when the player spends experience points on it.\n- Uses: Automatically level up when using a base attack (only for weapons).", "")]
		[ORKEditorInfo(separator = true, labelText = "Level Up Settings", isEnumToolbar = true, toolbarWidth=75f)]
		public LevelUpType lvlType;
		
		/// <summary>
		/// The value of experience.
		/// </summary>
		[ORKEditorHelp("Experience", "Select the EXPERIENCE type status value used to level up this equipment.", "")]
		public int expID;

		/// <summary>
		/// Use unique notifications for this equipment.
		/// </summary>
		[ORKEditorHelp("Own Notifications", "This equipment overrides the default equipment notifications.", "")]
		[ORKEditorInfo(title="Notification Settings", description="Equipments can override the default equipment notifications.", defaultText="")]
		public bool ownNotifications;

		/// <summary>
		/// Use unique console texts for this equipment.
		/// </summary>
		[ORKEditorHelp("Own Level Up Text", "This equipment overrides the default console level up text.", "")]
		[ORKEditorInfo(title="Console Texts", description="An equipment can override the default console texts.", defaultText="")]
		public bool ownConsoleLevelUp;

		/// <summary>
		/// Use unique console texts for this equipment.
		/// </summary>
		[ORKEditorHelp("Own Add Text", "This equipment overrides the default console inventory add text.", "")]
		[ORKEditorInfo(separator = true)]
		public bool ownConsoleAdd;
		/// <summary>
		/// Use unique console texts for this equipment.
		/// </summary>
		[ORKEditorHelp("Own Remove Text", "This equipment overrides the default console inventory remove text.", "")]
		[ORKEditorInfo(separator = true)]
		public bool ownConsoleRemove;

		/// <summary>
		/// Use unique console texts for this equipment.
		/// </summary>
		[ORKEditorHelp("Own +Durability Text", "This equipment overrides the default console increase durability text.", "")]
		[ORKEditorInfo(separator = true)]
		public bool ownConsoleIncrDurab;
		/// <summary>
		/// Use unique console texts for this equipment.
		/// </summary>
		[ORKEditorHelp("Own -Durability Text", "This equipment overrides the default console decrease durability text.", "")]
		[ORKEditorInfo(separator = true)]
		public bool ownConsoleDecrDurab;
		/// <summary>
		/// Use unique console texts for this equipment.
		/// </summary>
		[ORKEditorHelp("Own Outworn Text", "This equipment overrides the default console durability outworn text.", "")]
		[ORKEditorInfo(separator = true)]
		public bool ownConsoleOutworn;
		
		/// <summary>
		/// List of portraits.
		/// </summary>
		[ORKEditorInfo(title="Portraits",
			description="The equipment can display a portrait in menus when it's selected.",
			defaultText="",
			endFoldout = true)]
		[ORKEditorArray(false, 
			"Add Portrait", "Adds a portrait.", "",
			"Remove", "Removes this portrait.", "",
			isMove = true, isCopy = true,
		    foldout = true, 
		    foldoutText = new string[]
		    {
		        "Portrait",
		        "Define the portrait that will be used.",
		        ""
		    })]
		public TypePrefabViewPortrait[] portrait;
		
		/// <summary>
		/// List of custom events.
		/// </summary>
		[ORKEditorInfo(title="Custom Events",
			description="Custom events can be used on an instance of this equipment in other events using a 'Custom Selected Data Event' node.\nThe equipment is available as (local) selected data via the key 'action'.",
			defaultText="",
			endFoldout = true)]
		[ORKEditorArray(false,
			"Add Custom Event", "Adds a custom event.", "",
			"Remove", "Removes the game event.", "",
			isCopy = true, isMove = true,
			foldout = true, 
			foldoutText = new string[]
			{
				"Custom Event",
				"Define the game events that will be performed when using a 'Custom Selected Data Event' node with a matching key on an instance of this equipment.\nThe equipment is available as (local) selected data via the key 'action'.",
				""
			}
		)]
		public KeyEventSetting[] customEvent;
		
		[ORKEditorInfo(hide = true)]
		public EquipmentLevel[] level;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.Equipment"/> class.
		/// </summary>
		public Equipment()
		{
			// Both constructors set the same defaults, so a change to one must be repeated in the
			// other. The quantity and stack limits start at 99 but take effect only when their
			// limit and override flags are enabled.
			this.itemType = 0;
			this.dropable = false;
			this.stealable = false;
			this.sympathyChange = 0;
			
			this.oneTimeEquip = false;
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
			
			this.ownSelection = false;
			this.selectionID = 0;
			
			this.ownNumberFormat = false;
			this.levelFormat = "0";
			this.quantityFormat = "0";
			
			this.prefabSettings = new EquipmentPrefabSettings();
			this.price = new PriceSettings();
			this.equipRequirements = new EquipRequirements();
			
			// Starts with one part set and one level so that code indexing partSet[0] or level[0],
			// such as the data upgrade and the level lookup, has an entry to use.
			this.partSet = new EquipableOn[1]
			{
				new EquipableOn()
			};
			
			this.lvlType = LevelUpType.None;
			this.expID = 0;

			this.ownNotifications = false;

			this.ownConsoleLevelUp = false;
			this.ownConsoleAdd = false;
			this.ownConsoleRemove = false;
			this.ownConsoleIncrDurab = false;
			this.ownConsoleDecrDurab = false;
			this.ownConsoleOutworn = false;

			this.portrait = new TypePrefabViewPortrait[0];
			this.customEvent = new KeyEventSetting[0];
			this.level = new EquipmentLevel[1]
			{
				new EquipmentLevel()
			};
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.Equipment"/> class.
		/// </summary>
		/// <param name="name">The item name.</param>
		public Equipment(string name) : base(name)
		{
			this.itemType = 0;
			this.dropable = false;
			this.stealable = false;
			this.sympathyChange = 0;
			
			this.oneTimeEquip = false;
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

			this.ownSelection = false;
			this.selectionID = 0;

			this.ownNumberFormat = false;
			this.levelFormat = "0";
			this.quantityFormat = "0";

			this.prefabSettings = new EquipmentPrefabSettings();
			this.price = new PriceSettings();
			this.equipRequirements = new EquipRequirements();
			
			this.partSet = new EquipableOn[1]
			{
				new EquipableOn()
			};
			
			this.lvlType = LevelUpType.None;
			this.expID = 0;

			this.ownNotifications = false;
			
			this.ownConsoleLevelUp = false;
			this.ownConsoleAdd = false;
			this.ownConsoleRemove = false;
			this.ownConsoleIncrDurab = false;
			this.ownConsoleDecrDurab = false;
			this.ownConsoleOutworn = false;
			
			this.portrait = new TypePrefabViewPortrait[0];

			this.customEvent = new KeyEventSetting[0];
			this.level = new EquipmentLevel[1]
			{
				new EquipmentLevel()
			};
		}

		public override void SetData(DataObject data)
		{
			base.SetData(data);
			
			// Upgrades old saved data that only had an auto stack flag. An old override with
			// autoStack false keeps the constructor default Add, and autoStack true maps to
			// AutoStack. The old format has no way to express AutoSplit.
			if(data.Contains<bool>("overrideAutoStack"))
			{
				data.Get("overrideAutoStack", ref this.overrideInventoryAddType);
				if(this.overrideInventoryAddType)
				{
					bool autoStack=false;
					data.Get("autoStack", ref autoStack);
					if(autoStack)
					{
						this.inventoryAddType = InventoryAddType.AutoStack;
					}
				}
			}
			
			// Old data kept the requirement fields on the equipment itself, and "autoUnequip"
			// marks that format. The requirements are rebuilt from the whole data object so that
			// none of the defaults or earlier values leak through.
			if(data.Contains<bool>("autoUnequip"))
			{
				equipRequirements = new EquipRequirements();
				equipRequirements.SetData(data);
			}
			// Converts the old single portrait flag and field into the portrait array. This
			// replaces any array that base.SetData has already loaded.
			if(data.Contains<bool>("usePortrait"))
			{
				this.portrait = TypePrefabViewPortrait.UpgradeData(data, "usePortrait", "portrait");
			}
			
			// When there is no "prefabSettings" block, the data predates it, and the prefab is
			// read from the equipment's top-level keys instead.
			if(!data.Contains<DataObject>("prefabSettings"))
			{
				prefabSettings.prefab.SetData(data);
			}
			
			// update old data
			if(data.ContainsArray<bool>("equipPart"))
			{
				// Old data stored equip parts directly on the equipment. They go into the first
				// part set, which exists because the constructors always create one part set and
				// the editor keeps at least one (noRemoveCount = 1).
				partSet[0].SetData(data);
			}
		}

		/// <summary>
		/// Gets the quantity limit based on the inventory settings and custom settings.
		/// </summary>
		/// <value>The quantity limit.</value>
		public int QuantityLimit
		{
			get
			{
				if (this.ownLimitQuantity)
				{
					// An override with its limit switched off returns -1 even when the inventory
					// settings set a limit, so the override can remove a global cap as well as
					// change it. -1 is the "no limit" value here, so callers must test for it
					// before comparing against a quantity.
					return this.limitQuantity ? this.quantityLimit : -1;
				}
				// Without an override the global inventory settings decide, and -1 again means
				// unlimited. Example: global limit on with 50 gives 50, global limit off gives -1.
				return ORK.InventorySettings.limitQuantity ? ORK.InventorySettings.quantityLimit : -1;
			}
		}

		/// <summary>
		/// Gets the stack limit based on the inventory settings and custom settings.
		/// </summary>
		/// <value>The stack limit.</value>
		public int StackLimit
		{
			get
			{
				if(this.ownStackLimitQuantity)
				{
					// Same rule as QuantityLimit: an enabled override with the stack limit off
					// gives -1 and ignores a global stack limit.
					return this.limitStackQuantity ? this.stackQuantityLimit : -1;
				}
				return ORK.InventorySettings.limitStackQuantity ? ORK.InventorySettings.stackQuantityLimit : -1;
			}
		}

		/// <summary>
		/// Gets the custom game event info with the key.
		/// </summary>
		/// <returns>The info.</returns>
		/// <param name="eventKey">Event key.</param>
		public KeyEventSetting GetCustomEvent(string eventKey)
		{
			// A linear search that returns the first event whose key matches exactly, so duplicate
			// keys hide every later entry. It returns null when no key matches.
			for(int i=0; i<this.customEvent.Length; ++i)
			{
				if(this.customEvent[i].eventKey==eventKey)
				{
					return this.customEvent[i];
				}
			}
			return null;
		}
		
		/// <summary>
		/// Gets the name of the specified level.
		/// </summary>
		/// <returns>The name.</returns>
		/// <param name="lvl">The level.</param>
		public string GetName(int lvl)
		{
			// Every "%" in the name is replaced with the formatted level, so a name "Sword +%" at
			// level 3 becomes "Sword +3". A name without "%" is returned unchanged.
			return this.GetName().Replace("%", this.FormatLevel(lvl));
		}
		/// <summary>
		/// Gets the short name of the specified level.
		/// </summary>
		/// <returns>The name.</returns>
		/// <param name="lvl">The level.</param>
		public string GetShortName(int lvl)
		{
			return this.GetShortName().Replace("%",this.FormatLevel(lvl));
		}

		/// <summary>
		/// Gets the content of the specified level.
		/// </summary>
		/// <returns>The content.</returns>
		/// <param name="lvl">The level.</param>
		public GUIContent GetContent(int lvl)
		{
			// The base content supplies the icon and other parts, and only the text is swapped for
			// the level-substituted name. The short name is not used here.
			GUIContent content = base.GetContent();
			content.text = this.GetName().Replace("%", this.FormatLevel(lvl));
			return content;
		}
		
		/// <summary>
		/// Gets the prefab settings.
		/// </summary>
		/// <returns>The prefab settings.</returns>
		/// <param name="lvl">The level.</param>
		public EquipmentPrefabSettings GetPrefabSettings(int lvl)
		{
			// A level outside the level array falls back to the base prefab settings instead of
			// throwing. Index 0 is valid because the constructors always create one level entry.
			if(lvl>=0 && lvl<this.level.Length)
			{
				if(this.level[lvl].ownPrefab)
				{
					return this.level[lvl].prefabSettings;
				}
			}
			return this.prefabSettings;
		}

		/// <summary>
		/// Determines whether this equipment is equipable on the specified part ID and combatant and the output equip part set.
		/// </summary>
		/// <returns><c>true</c> if this equipment is equipable on the specified part ID and combatant and the output equip part set; otherwise, <c>false</c>.</returns>
		/// <param name="partID">Part ID.</param>
		/// <param name="combatant">Combatant.</param>
		/// <param name="equipPartSet">Equip part set.</param>
		public bool IsEquipableOn(int partID, Combatant combatant, out EquipableOn equipPartSet, ref int partSetIndex)
		{
			// Part sets are tried in array order, and the first one that accepts wins, so the
			// order of part sets decides which one is reported. On failure partSetIndex is reset
			// to 0 and the out value is null, so callers must check the return value first.
			for(int i=0; i<this.partSet.Length; ++i)
			{
				if(this.partSet[i].IsEquipableOn(partID, combatant))
				{
					partSetIndex=i;
					equipPartSet=this.partSet[i];
					return true;
				}
			}
			partSetIndex=0;
			equipPartSet=null;
			return false;
		}

		/// <summary>
		/// Determines whether this equipment is equipable on the specified equip parts.
		/// </summary>
		/// <returns><c>true</c> if this equipment is equipable on the specified equip parts.; otherwise, <c>false</c>.</returns>
		/// <param name="ep">Equip parts.</param>
		public bool IsEquipable(bool[] ep)
		{
			for(int i=0; i<this.partSet.Length; ++i)
			{
				if(this.partSet[i].IsEquipable(ep))
				{
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// Determines whether this equipment is equipable on the specified part ID.
		/// </summary>
		/// <returns><c>true</c> if this equipment is equipable on the specified part ID; otherwise, <c>false</c>.</returns>
		/// <param name="partID">Part ID.</param>
		public bool IsEquipableOn(int partID)
		{
			for(int i=0; i<this.partSet.Length; ++i)
			{
				if(this.partSet[i].IsEquipableOn(partID))
				{
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// Determines whether a combatant can equip this equipment on the specified equip ID.
		/// </summary>
		/// <returns><c>true</c> if the combatant can equip this equipment on the specified equip ID; otherwise, <c>false</c>.</returns>
		/// <param name="eID">Equip ID.</param>
		/// <param name="combatant">The combatant.</param>
		public bool CanEquip(int eID, Combatant combatant)
		{
			// The subclass check runs before any part set is looked at. Here it always allows
			// equipping, so only the part sets decide.
			if(this.CanCombatantEquip(eID, combatant))
			{
				for(int i=0; i<this.partSet.Length; ++i)
				{
					if(this.partSet[i].CanEquip(combatant))
					{
						return true;
					}
				}
			}
			return false;
		}
		
		/// <summary>
		/// Can the combatant equip this on the eID.
		/// This will not check if the equip is allready equipped in the same slot.
		/// </summary>
		/// <returns><c>true</c>, if combatant can equip, <c>false</c> otherwise.</returns>
		/// <param name="eID">Equip ID.</param>
		/// <param name="combatant">Combatant.</param>
		public virtual bool CanCombatantEquip(int eID, Combatant combatant)
		{
			return true;
		}

		/// <summary>
		/// Gets the portrait from the list.
		/// </summary>
		/// <returns>The portrait.</returns>
		public IPortrait GetPortrait(IVariableSource variableSource, int typeID, int lvl)
		{
			// The chosen portrait's prefab is set from the prefab settings of the given level, so
			// different levels can show different portrait prefabs. The first overload also lets
			// variable conditions take part in choosing the prefab.
			TypePrefabViewPortrait prefab = TypePrefabViewPortrait.GetPortrait(typeID, this.portrait);
			this.GetPrefabSettings(lvl).SetPortraitPrefab(prefab, variableSource);
			return prefab;
		}
		/// <summary>
		/// Gets the portrait from the list.
		/// </summary>
		/// <returns>The portrait.</returns>
		public IPortrait GetPortrait(int typeID, int lvl)
		{
			TypePrefabViewPortrait prefab = TypePrefabViewPortrait.GetPortrait(typeID, this.portrait);
			this.GetPrefabSettings(lvl).SetPortraitPrefab(prefab, null);
			return prefab;
		}
		
		/// <summary>
		/// Formats the level.
		/// </summary>
		/// <returns>The level.</returns>
		/// <param name="value">Value.</param>
		public virtual string FormatLevel(int value)
		{
			// The base class ignores levelFormat and quantityFormat and returns the plain number.
			// Subclasses override these methods to apply formats.
			return value.ToString();
		}
		/// <summary>
		/// Formats the quantity.
		/// </summary>
		/// <returns>The quantity.</returns>
		/// <param name="value">Value.</param>
		public virtual string FormatQuantity(int value)
		{
			return value.ToString();
		}
		/// <summary>
		/// Formats the level points.
		/// </summary>
		/// <returns>The level points.</returns>
		/// <param name="value">Value.</param>
		public string FormatLevelPoints(int value)
		{
			// Level points are formatted with the experience status value only for the Auto and
			// Spend level up types, since those are the types that use expID. None and Uses fall
			// back to the plain number.
			if(LevelUpType.Auto==this.lvlType || LevelUpType.Spend==this.lvlType)
			{
				return ORK.StatusValues.Get(this.expID).FormatValue(value);
			}
			return value.ToString();
		}
	}

	/// <summary>
	/// Equipment ability learn settings for status.
	/// </summary>
	public class EquipmentAbility : BaseData
	{
		public AbilitySelection ability;
		
		/// <summary>
		/// Sets the data, upgrading old ability settings.
		/// </summary>
		/// <param name="data"></param>
		public override void SetData (DataObject data)
		{
			base.SetData (data);

			// Upgrades old data that stored the ability ID and level as plain fields, copying them
			// into the ability selection created by the constructor.
			if(data.Contains<int>("abilityID"))
			{
				// old ability id / level
				data.Get("abilityID", ref this.ability.abilityID);
				data.Get("abilityLevel", ref this.ability.level);
			}
		}

		
		/// <summary>
		/// The learn type.
		/// </summary>
		[ORKEditorHelp("Learn Ability Type", "Select how this equipment ability can be learned by the wearer:\n- None: The ability can't be learned.\n- Auto: Automatically learns the ability when the wearer receives experience points.\n- Spend: Learn the ability when the player spends experience points on it.\n- Uses: Automatically learn the ability when using it.", "")]
		[ORKEditorInfo(separator = true, labelText = "Learn Ability", isEnumToolbar = true, toolbarWidth = 75f)]
		public LevelUpType learnType;
		
		/// <summary>
		/// The exp value for learning Experience level ups.
		/// </summary>
		[ORKEditorHelp("Experience", "Select the EXPERIENCE type status value used to learn this ability.", "")]
		[ORKEditorInfo(ORKDataType.StatusValue, "type", StatusValueType.Experience, true)]
		public int expID;

		/// <summary>
		/// The learn points.
		/// </summary>
		[ORKEditorHelp("Learn Points", "Points needed to learn this ability.", "")]
		[ORKEditorLayout("learnType", LevelUpType.None, elseCheckGroup = true, endCheckGroup = true)]
		public int learnPoints;
		
		/// <summary>
		/// Determines if all requirements must be valid or one to be able to use the skill.
		/// </summary>
		[ORKEditorHelp("Needed", "Either all or only one requirement must be valid to enable the use of this ability.", "")]
		[ORKEditorInfo(separator = true, labelText = "Status Requirements", isEnumToolbar = true, toolbarWidth = 75f)]
		public Needed needed;
		
		/// <summary>
		/// Requirements for having it in the slot.
		/// </summary>
		[ORKEditorArray(false, 
			"Add Status Requirement", "Add a status requirement.", "",
			"Remove", "Remove the status requirement", "",
			isCopy = true, isMove = true,
		    foldout = true, 
		    foldoutText = new string[]
		    {
		        "Status Requirement",
		        "Define the status requirement that must be valid.",
		        ""
		    })]
		public StatusRequirement[] statusRequirement;
		
		public EquipmentAbility()
		{
			this.ability = new AbilitySelection();
			this.learnType = LevelUpType.None;
			this.expID = 0;
			this.learnPoints = 0;
			this.needed = Needed.All;
			this.statusRequirement = new StatusRequirement[0];
		}

		/// <summary>
		/// Determines if the combatant can use the skill.
		/// </summary>
		/// <returns><c>true</c> if the combatant can use the skill; otherwise, <c>false</c>.</returns>
		public bool CanUseSkill(Combatant combatant)
		{
			// Whether all requirements or just one must pass depends on needed. The result for an
			// empty requirement list is decided by StatusRequirement.Check.
			return StatusRequirement.Check(combatant, this.statusRequirement, this.needed);
		}
		
		/// <summary>
		/// Let the combatant learn the skill.
		/// </summary>
		/// <param name="combatant">The combatant.</param>
		public void Learn(Combatant combatant)
		{
			this.ability.Learn(combatant, false, true, true);
		}
	}
}
