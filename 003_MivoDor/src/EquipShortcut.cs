using System;
using UnityEngine;
using System.Collections.Generic;
using MivoDor.Events;
using System.Text;

namespace MivoDor
{
	/// <summary>
	/// Equipment shortcut.
	/// </summary>
	public class EquipShortcut : IInventoryShortcut, IContent, ISaveData, IPreviewable, IPortraitContent,
		IGUID, IMarkNewContent, IVariableSource, ITimestamp, IStatusChanged, IRenameable, ICallCombatantSelection,
		ILevelUpSpend, ILevelUpCostText, IKeyEventStarter
	{
		/// <summary>
		/// GUID of the equipment.
		/// </summary>
		protected string guid = "";
		/// <summary>
		/// Type of the equipment.
		/// </summary>
		protected EquipSet type = EquipSet.None;
		/// <summary>
		/// Database ID of the equipment.
		/// </summary>
		protected int id = 0;
		/// <summary>
		/// Level of the equipment.
		/// </summary>
		protected int level = 0;
		/// <summary>
		/// Quantity of the equipment.
		/// </summary>
		protected int quantity = 0;
		/// <summary>
		/// Should the equipment contribute to status value changes?
		/// </summary>
		protected bool contribute = true;
		/// <summary>
		/// The gametime of the shortcut creation.
		/// </summary>
		protected float timestamp = 0f;

		/// <summary>
		/// Instance variables.
		/// </summary>
		protected VariableHandler variableHandler;
		/// <summary>
		/// The prefab instance of the shortcut.
		/// </summary>
		protected GameObject viewerPrefabInstance;
		/// <summary>
		/// The equipment is new / was newly added.
		/// </summary>
		protected bool isNewContent = false;
		/// <summary>
		/// Shortcut name (%n for set name)
		/// </summary>
		protected string name = "";
		/// <summary>
		/// Shortcut description (%d for set description)
		/// </summary>
		protected string description = "";

		/// <summary>
		/// Current level points.
		/// </summary>
		protected int lvlPoints = 0;
		/// <summary>
		/// Status value bonus.
		/// </summary>
		protected int[] statusValue;

		/// <summary>
		/// Attack Attribute changes for next level.
		/// </summary>
		protected AttributeChange[] atkAttr;
		/// <summary>
		/// Defence Attribute changes for next level.
		/// </summary>
		protected AttributeChange[] defAttr;

		/// <summary>
		/// Current Durability.
		/// </summary>
		protected float durability = -1f;
		/// <summary>
		/// Current Max Durability.
		/// </summary>
		protected float maxDurability = 0f;

		/// <summary>
		///  Abilities learnpoints.
		/// </summary>
		protected int[] abilityLearnPoints;
		/// <summary>
		/// Equipment settings reference.
		/// </summary>
		protected Equipment equipment = null;

		/// <summary>
		/// Quantity changed handler.
		/// </summary>
		protected NotifyShortcut quantityChangedHandler = null;
		/// <summary>
		/// Occurs when quantity changed.
		/// </summary>
		public event NotifyShortcut QuantityChanged
		{
			add
			{
				this.quantityChangedHandler += value;
			}
			remove
			{
				this.quantityChangedHandler -= value;
			}
		}

		/// <summary>
		/// Empty data.
		/// </summary>
		public EquipShortcut()
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="type">Type of the equipment.</param>
		/// <param name="id">Database ID of the equipment.</param>
		/// <param name="level">Level of the equipment.</param>
		/// <param name="quantity">Quantitiy of the equipment.</param>
		public EquipShortcut(EquipSet type, int id, int level, int quantity)
		{
			this.type = type;
			this.id = id;
			this.level = level;
			this.quantity = quantity;
			// status value
			this.statusValue = new int[ORK.StatusValues.Count];
			// levelsettings
			EquipmentLevel setLevel = this.GetEquipmentLevel();
			if (setLevel != null)
			{
				this.lvlPoints = setLevel.lvlPoints;
				this.abilityLearnPoints = new int[setLevel.equipmentAbility.Length];
			}
			else
			{
				this.abilityLearnPoints = new int[0];
			}
			// bonus & variables
			if (this.Setting != null)
			{
				// status value
				if (setLevel != null && !setLevel.svBonusAddPrevious)
				{
					setLevel.GetRandomStatusValueBonus(ref this.statusValue);
				}
				else
				{
					// This loop is reached when the current level adds its bonus to the previous
					// ones, or when there is no level setting. It rolls the random bonus of every
					// level from 1 to the current level and adds them into the same arrays. For
					// example, at level 3 the bonuses of levels 1, 2 and 3 are all rolled and
					// summed.
					for (int lvl = 0; lvl < this.level; lvl++)
					{
						if (lvl < this.Setting.level.Length)
						{
							this.Setting.level[lvl].GetRandomStatusValueBonus(ref this.statusValue);
						}
					}
				}
				// attack attribute
				if (setLevel != null && !setLevel.atkAttrBonusAddPrevious)
				{
					setLevel.GetRandomAttackAttributeBonus(ref this.atkAttr);
				}
				else
				{
					for (int lvl = 0; lvl < this.level; lvl++)
					{
						if (lvl < this.Setting.level.Length)
						{
							this.Setting.level[lvl].GetRandomAttackAttributeBonus(ref this.atkAttr);
						}
					}
				}
				// defence attribute
				if (setLevel != null && !setLevel.defAttrBonusAddPrevious)
				{
					setLevel.GetRandomDefenceAttributeBonus(ref this.defAttr);
				}
				else
				{
					for (int lvl = 0; lvl < this.level; lvl++)
					{
						if (lvl < this.Setting.level.Length)
						{
							this.Setting.level[lvl].GetRandomDefenceAttributeBonus(ref this.defAttr);
						}
					}
				}

				// durability
				// init variables
				this.InitVariables();
				this.RegisterUpdateVariables();
				if (setLevel != null)
				{
					if (setLevel.useDurability && setLevel.autoInitDurability)
					{
						// Durability is set up against the active group leader, not against
						// whoever will later own or equip this piece. The max durability is worked
						// out again whenever the durability changes.
						this.InitDurability(ORK.Game.ActiveGroup.Leader);
					}
					ORKGameEvent initEvent = setLevel.initGameEvent.StoredAsset;
					// The init event is only started while the game is playing. Shortcuts created
					// in the editor skip it.
					if (initEvent != null && Application.isPlaying)
					{
						ORK.GameEventTicker.StartEvent(initEvent, null, ORK.Game.ActiveGroup.Leader,
							this.GetSelectedData(), true);
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets the GUID.
		/// </summary>
		/// <value>The GUID.</value>
		public virtual string GUID
		{
			get
			{
				return this.guid;
			}
			set
			{
				this.guid = value;
			}
		}

		/// <summary>
		/// Will create / replace the instance GUID.
		/// </summary>
		/// <param name="fromInventory">From inventory.</param>
		public virtual void NewGUID(Combatant fromInventory)
		{
			if (fromInventory != null)
			{
				if (EquipSet.Weapon == this.type)
				{
					this.guid = fromInventory.Inventory.Weapons.CreateGUID();
				}
				else if (EquipSet.Armor == this.type)
				{
					this.guid = fromInventory.Inventory.Armors.CreateGUID();
				}
			}
		}

		/// <summary>
		/// Splits the shortcut by a given quantity into a new shortcut.
		/// </summary>
		/// <returns>The new shortcut.</returns>
		/// <param name="newQuantity">Newly added quantity.</param>
		public IInventoryShortcut Split(int newQuantity)
		{
			EquipShortcut newShortcut = this.GetCopy(newQuantity) as EquipShortcut;
			// The copy already has the new quantity. Setting the base quantity afterwards fires
			// QuantityChanged only on the original shortcut.
			newShortcut.quantity = newQuantity;
			this.Quantity -= newQuantity;
			return newShortcut;
		}

		/// <summary>
		/// Gets a copy of this instance.
		/// </summary>
		/// <returns>The copy.</returns>
		/// <param name="newQuantity">New quantity of the equipment (-1 for same quantity).</param>
		public IShortcut GetCopy(int newQuantity)
		{
			EquipShortcut shortcut = new EquipShortcut();
			// The copy is made by a save/load round trip. Any state that is not saved is not
			// copied, such as the viewer prefab instance, the quantity-changed subscribers and the
			// contribute flag. The GUID is copied as it stands, so the copy shares its GUID until
			// NewGUID is called.
			shortcut.LoadGame(this.SaveGame());
			// Variables are copied explicitly, because the saved data only holds them when the
			// level's variableSave is enabled.
			if (this.variableHandler != null)
			{
				shortcut.variableHandler = new VariableHandler(false);
				shortcut.variableHandler.LoadGame(this.variableHandler.GetCopyData());
			}
			if (newQuantity >= 0)
			{
				shortcut.quantity = newQuantity;
			}
			shortcut.isNewContent = this.isNewContent;
			// Update-variable listeners are re-registered on the handler that replaced the one set
			// up by LoadGame.
			shortcut.RegisterUpdateVariables();
			return shortcut;
		}

		/// <summary>
		/// Checks if this instance equals another shortcut.
		/// </summary>
		/// <returns><c>true</c>, if the shortcut is equal, <c>false</c> otherwise.</returns>
		/// <param name="shortcut">Other shortcut.</param>
		public bool IsEqual(IShortcut shortcut)
		{
			EquipShortcut equipShortcut = shortcut as EquipShortcut;
			// Only the lengths of the learn-point arrays are compared in this condition; their
			// contents are compared in the loop below. The attack and defence attribute bonuses,
			// the max durability and the timestamp take no part in equality.
			if (equipShortcut != null && this.id == equipShortcut.id && this.type == equipShortcut.type
				&& this.level == equipShortcut.level && this.lvlPoints == equipShortcut.lvlPoints
				&& this.durability == equipShortcut.durability
				&& this.abilityLearnPoints.Length == equipShortcut.abilityLearnPoints.Length
				&& this.name == equipShortcut.name && this.description == equipShortcut.description)
			{
				// This loop assumes both status value arrays have the same length. Both are sized
				// from the status value count, both by the constructor and by LoadGame.
				for (int n = 0; n < this.statusValue.Length; n++)
				{
					if (this.statusValue[n] != equipShortcut.statusValue[n])
					{
						return false;
					}
				}
				for (int i = 0; i < this.abilityLearnPoints.Length; i++)
				{
					if (this.abilityLearnPoints[i] != equipShortcut.abilityLearnPoints[i])
					{
						return false;
					}
				}
				// A missing handler and an empty one count as equal, so a shortcut that never
				// touched its variables still stacks with one that did.
				if ((this.variableHandler == null || this.variableHandler.IsEmpty)
					&& (equipShortcut.variableHandler == null || equipShortcut.variableHandler.IsEmpty))
				{
					return true;
				}
				return this.variableHandler != null && equipShortcut.variableHandler != null
					&& this.variableHandler.IsEqual(equipShortcut.variableHandler);
			}
			return false;
		}

		/// <summary>
		/// Quantity of the equipment.
		/// </summary>
		public int Quantity
		{
			get
			{
				return this.quantity;
			}
			set
			{
				// The event only fires on a real change. Setting the same quantity notifies
				// nobody.
				if (this.quantity != value)
				{
					this.quantity = value;
					// quantity changed event
					if (this.quantityChangedHandler != null)
					{
						this.quantityChangedHandler(this);
					}
				}
			}
		}

		/// <summary>
		/// The quantity formatted with <see cref="MivoDor.ItemEquipSetting.FormatQuantity"/>.
		/// If there's no Equipment found it will be formatted by the engine settings.
		/// </summary>
		public string QuantityFormatted
		{
			get
			{
				return this.FormatQuantity(this.Quantity);
			}
		}

		/// <summary>
		/// Formats the quantity.
		/// </summary>
		/// <param name="quantity">Given quantity.</param>
		/// <returns>Formatted quantity of this shortcut.</returns>
		public string FormatQuantity(int quantity)
		{
			if (this.Setting != null)
			{
				return this.Setting.FormatQuantity(quantity);
			}
			return quantity.ToString(this.type == EquipSet.Weapon ? ORK.TextDisplaySettings.numberFormatting.weaponQuantityFormat
				: ORK.TextDisplaySettings.numberFormatting.armorQuantityFormat);
		}

		/// <summary>
		/// Buy price of the inventory item without restrictions.
		/// </summary>
		/// <param name="user">User combatant.</param>
		/// <returns>Buy price of the item.</returns>
		public int BuyPrice(Combatant user)
		{
			// ownPrice - else
			EquipmentLevel level = this.GetEquipmentLevel();
			if (level != null && level.ownPrice)
			{
				return level.price.GetBuyPrice(user, null, this.GetSelectedData());
			}
			// Without an own level price this reads the base price straight from Setting, which is
			// expected to exist here. A shortcut whose id is not found in the database has no
			// Setting.
			return this.Setting.price.GetBuyPrice(user, null, this.GetSelectedData());
		}

		/// <summary>
		/// Sell price of the inventory item without restrictions.
		/// </summary>
		/// <param name="user">User combatant.</param>
		/// <returns>Sell price of the item.</returns>
		public int SellPrice(Combatant user)
		{
			// ownPrice - else
			EquipmentLevel level = this.GetEquipmentLevel();
			if (level != null && level.ownPrice)
			{
				return level.price.GetSellPrice(user, null, this.GetSelectedData());
			}
			return this.Setting.price.GetSellPrice(user, null, this.GetSelectedData());
		}

		/// <summary>
		/// Determines whether this instance is sellable.
		/// </summary>
		/// <value><c>true</c> if this instance is sellable; otherwise, <c>false</c>.</value>
		public bool Sellable
		{
			get
			{
				// ownPrice - else
				EquipmentLevel level = this.GetEquipmentLevel();
				if (level != null && level.ownPrice)
				{
					return level.price.sellable;
				}
				return this.Setting.price.sellable;
			}
		}

		/// <summary>
		/// Current type.
		/// </summary>
		public EquipSet Type
		{
			get
			{
				return this.type;
			}
		}

		/// <summary>
		/// Current level of the equipment.
		/// </summary>
		public int Level
		{
			get
			{
				return this.level;
			}
		}

		/// <summary>
		/// The level without name formatting.
		/// </summary>
		public string LevelFormatted
		{
			get
			{
				if (this.Setting != null)
				{
					return this.Setting.FormatLevel(this.level);
				}
				return this.level.ToString(this.type == EquipSet.Weapon
					? ORK.TextDisplaySettings.numberFormatting.weaponLevelFormat
					: ORK.TextDisplaySettings.numberFormatting.armorLevelFormat);
			}
		}

		/// <summary>
		/// Formats the level points.
		/// </summary>
		/// <returns>The level points.</returns>
		/// <param name="value">Value to format.</param>
		public string FormatLevelPoints(int value)
		{
			return this.Setting != null ? this.Setting.FormatLevelPoints(value) : value.ToString();
		}

		/// <summary>
		/// Current level points.
		/// </summary>
		public int LevelPoints
		{
			get
			{
				return this.lvlPoints;
			}
			set
			{
				this.lvlPoints = value;
			}
		}

		/// <summary>
		/// Only for normal level up.
		/// </summary>
		/// <value>The current min level points.</value>
		public int MinLevelPoints
		{
			get
			{
				if (this.CanLevelUp())
				{
					// Minimum points are the entry for the current level, at index level-1. The
					// maximum is the entry for the next level, at index level. Both depend on
					// CanLevelUp to keep the index in range.
					return this.Setting.level[this.level - 1].lvlPoints;
				}
				return 0;
			}
		}

		/// <summary>
		/// Only for normal level up.
		/// </summary>
		/// <value>The current max level points.</value>
		public int MaxLevelPoints
		{
			get
			{
				if (this.CanLevelUp())
				{
					return this.Setting.level[this.level].lvlPoints;
				}
				return 0;
			}
		}

		/// <summary>
		/// Gets the equipment.
		/// </summary>
		public Equipment Setting
		{
			get
			{
				if (this.equipment == null)
				{
					if (EquipSet.Weapon == this.type)
					{
						// The equipment reference is looked up lazily by type and id, then cached.
						// A failed lookup returns null and is tried again on the next access.
						this.equipment = ORK.Weapons.Get(this.id);
					}
					else if (EquipSet.Armor == this.type)
					{
						this.equipment = ORK.Armors.Get(this.id);
					}
				}
				return equipment;
			}
		}

		/// <summary>
		/// Gets the current level setting.
		/// </summary>
		/// <returns>The current level settings</returns>
		public EquipmentLevel GetEquipmentLevel()
		{
			if (this.Setting != null)
			{
				// Getting the level settings can therefore change the stored level. Any getter
				// that goes through here, such as the prices, the name or the description, may
				// reduce a level that was loaded or set too high.
				if (this.level > this.Setting.level.Length)
				{
					this.level = this.Setting.level.Length;
				}
				// Levels are 1-based: level N reads entry N-1. A level above the number of defined
				// levels is first clamped down to the last entry, and this clamp writes back into
				// the field. A level of 0 or below is not clamped and would index out of range.
				return this.Setting.level[this.level - 1];
			}
			return null;
		}

		/// <summary>
		/// Gets the current equip requirements.
		/// </summary>
		/// <returns>Equip requirements of the current level.</returns>
		public EquipRequirements GetEquipRequirements()
		{ 
			EquipmentLevel level = this.GetEquipmentLevel();
			if (level != null && level.ownEquipRequirements)
			{
				return level.equipRequirements;
			}
			// This falls back to the base requirements and assumes Setting exists.
			return this.Setting.equipRequirements;
		}

		/// <summary>
		/// Checks the type of the equipment.
		/// </summary>
		/// <returns><c>true</c>, if the type can be two, or is the same as the given type,
		/// <c>false</c> otherwise.</returns>
		/// <param name="t">Given type to check.</param>
		public bool IsType(EquipSet t)
		{
			return this.type == t;
		}

		/// <summary>
		/// The itemtype id of the equipment.
		/// </summary>
		public int ItemTypeID
		{
			get
			{
				return this.Setting != null ? this.Setting.itemType : -1;
			}
		}

		/// <summary>
		/// Determines how new equipments will be added to the inventory.
		/// </summary>
		public InventoryAddType InventoryAddType
		{
			get
			{
				// Setting must exist here; unlike most other getters, this one has no null guard.
				if (this.Setting.overrideInventoryAddType)
				{
					return this.Setting.inventoryAddType;
				}
				else if (this.IsType(EquipSet.Weapon))
				{
					return ORK.InventorySettings.weaponAddType;
				}
				else if (this.IsType(EquipSet.Armor))
				{
					return ORK.InventorySettings.armorAddType;
				}
				return InventoryAddType.Add;
			}
		}

		/// <summary>
		/// The equipment has stack depending inventory space occupation.
		/// </summary>
		public bool InventorySpacePerStack
		{
			get
			{
				return this.Setting != null ? this.Setting.inventorySpacePerStack : false;
			}
		}

		/// <summary>
		/// Gets the occupied space of this item.
		/// </summary>
		/// <returns>The occupied space.</returns>
		/// <param name="quantity">Quantity to get the occupied space for.</param>
		public float GetOccupiedSpace(int quantity)
		{
			if (this.Setting != null)
			{
				if (this.Setting.inventorySpacePerStack)
				{
					int stackLimit = this.Setting.StackLimit;
					// When the stack limit is 0 there is no limit, so any quantity occupies a
					// single stack.
					if (stackLimit > 0 && quantity > stackLimit)
					{
						// use stack sizes
						int stackCount = quantity / stackLimit;
						quantity -= stackLimit * stackCount;
						// add additional stack
						int size = quantity > 0 ? stackCount + 1 : stackCount;
						// size * per stack
						return size * this.Setting.inventorySpace;
					}
					else
					{
						return this.Setting.inventorySpace;
					}
				}
				else
				{
					// quantity * inventory space
					return quantity * this.Setting.inventorySpace;
				}
			}
			return 0;
		}

		/// <summary>
		/// Gets the quantity of this item that fits into the available inventory space.
		/// </summary>
		/// <returns>The quantity.</returns>
		/// <param name="availableSpace">Available space.</param>
		public int GetQuantityForSpace(float availableSpace)
		{
			if (this.Setting != null && this.Setting.inventorySpace > 0f)
			{
				if (this.Setting.inventorySpacePerStack)
				{
					// stack depending
					return ((int)(availableSpace / this.Setting.inventorySpace)) * this.Setting.StackLimit;
				}
				else
				{
					// item depending
					return (int)(availableSpace / this.Setting.inventorySpace);
				}
			}
			// A result of -1 means the space does not limit the quantity, either because no
			// equipment is found or because the space per piece is zero or below.
			return -1;
		}

		/// <summary>
		/// Gets the maximum stack size (0 means any quantity is possible).
		/// </summary>
		/// <value>The maximum stack size.</value>
		public int StackLimit
		{
			get
			{
				return this.Setting != null ? this.Setting.StackLimit : 0;
			}
		}

		/// <summary>
		/// Gets the stealable flag.
		/// </summary>
		/// <value><c>True</c> if this shortcut is stealable; otherwise, <c>false</c>.</value>
		public bool Stealable
		{
			get
			{
				return this.Setting != null ? this.Setting.stealable : false;
			}
		}

		/// <summary>
		/// Equipment has contribute to changes, like status value bonuses.
		/// </summary>
		public bool Contribute
		{
			get
			{
				return this.contribute;
			}
			set
			{
				this.contribute = value;
			}
		}

		/// <summary>
		/// Time of creation (shortcut timestamp).
		/// </summary>
		public float Timestamp
		{
			get
			{
				return this.timestamp;
			}
			set
			{
				this.timestamp = value;
			}
		}

		#region SelectedDataHandler

		/// <summary>
		/// Gets SelectedDataHandler with Action object set to this instance, and no cast.
		/// </summary>
		public virtual SelectedDataHandler GetSelectedData()
		{
			return SelectedDataHelper.CreateSelectedData(SelectedDataHelper.Action, this);
		}

		/// <summary>
		/// Starts an event with the given key.
		/// </summary>
		/// <param name="eventKey">Event key.</param>
		/// <param name="eventObject">Event object.</param>
		/// <param name="startingObject">Starting object.</param>
		/// <param name="localVariables">Local variables to use.</param>
		/// <param name="finishedCallback">Callback which gets called when the event finished.</param>
		public void StartKeyEvent(string eventKey, object eventObject, object startingObject, VariableHandler localVariables,
			Notify finishedCallback)
		{
			// When no custom event matches the key, the callback is still called at once, so
			// callers waiting on it never hang.
			KeyEventSetting setting = this.Setting != null ? this.Setting.GetCustomEvent(eventKey) : null;
			if (setting != null)
			{
				setting.StartEvent(eventObject, startingObject, this.GetSelectedData(), localVariables, finishedCallback);
			}
			else if (finishedCallback != null)
			{
				finishedCallback();
			}
		}

		#endregion

		#region Variables

		/// <summary>
		/// Can use instance variables (given in the equipment).
		/// </summary>
		public bool HasVariables
		{
			get
			{
				return this.variableHandler != null;
			}
		}

		/// <summary>
		/// Gets the instance variables.
		/// </summary>
		/// <value>The variables.</value>
		public VariableHandler Variables
		{
			get
			{
				if (this.variableHandler == null)
				{
					// Reading Variables creates an empty handler on demand. After any access,
					// HasVariables is true.
					this.variableHandler = new VariableHandler(false);
				}
				return this.variableHandler;
			}
		}

		/// <summary>
		/// Initializes the instance variables.
		/// </summary>
		public void InitVariables()
		{
			EquipmentLevel setLevel = this.GetEquipmentLevel();
			if (setLevel != null)
			{
				// Here the variable changes of every level up to the current one are applied in
				// order, so later levels overwrite earlier values. Otherwise only the current
				// level's changes are applied.
				if (setLevel.variableUsePrevious)
				{
					for (int lvl = 0; lvl < this.level; lvl++)
					{
						if (lvl < this.Setting.level.Length)
						{
							if (this.Setting.level[lvl].variableSettings.variableChanges.HasChanges)
							{
								this.Setting.level[lvl].variableSettings.variableChanges.SetVariables(this.Variables, null,
									this.GetSelectedData());
							}
						}
					}
				}
				else if (setLevel.variableSettings.variableChanges.HasChanges)
				{
					setLevel.variableSettings.variableChanges.SetVariables(this.Variables, null, this.GetSelectedData());
				}
				// Update changes are applied once here as well, so they hold from the start and
				// not only after the first change of a variable.
				if (setLevel.variableSettings.HasUpdateChanges)
				{
					setLevel.variableSettings.updateVariableChanges.SetVariables(this.Variables, null, this.GetSelectedData());
				}
			}
		}

		/// <summary>
		/// Registers the update instance variables in the variable handler.
		/// </summary>
		protected void RegisterUpdateVariables()
		{
			EquipmentLevel level = this.GetEquipmentLevel();
			if (level != null && level.variableSettings.HasUpdateChanges)
			{
				this.Variables.Changed += this.UpdateVariableChanges;
			}
		}

		/// <summary>
		/// Update instance variables.
		/// </summary>
		public void UpdateVariableChanges()
		{
			EquipmentLevel level = this.GetEquipmentLevel();
			if (level != null && level.variableSettings.HasUpdateChanges)
			{
				// The handler is unsubscribed while the update changes are set, so that setting
				// variables does not fire Changed back into this method and recurse. It is
				// subscribed again afterwards.
				this.Variables.Changed -= this.UpdateVariableChanges;
				level.variableSettings.updateVariableChanges.SetVariables(this.Variables, null, this.GetSelectedData());
				this.Variables.Changed += this.UpdateVariableChanges;
			}
		}

		#endregion

		#region LevelUp/AddBonus
		/// <summary>
		/// Uses the experience.
		/// Only for weapons with <c>LevelUpType.Uses</c>.
		/// </summary>
		/// <param name="combatant">Combatant which uses the weapon.</param>
		/// <param name="points">Used experience points.</param>
		public void UsesExperience(Combatant combatant, int points)
		{
			// weapons can only change by use
			if (this.Setting != null && this.Setting is Weapon && LevelUpType.Uses == this.Setting.lvlType)
			{
				this.CheckLevelUp(combatant, points);
			}
		}

		/// <summary>
		/// Checks for a normal level up.
		/// </summary>
		/// <param name="combatant">Combatant who owns this weapon.</param>
		/// <param name="points">Additional points to add.</param>
		public void CheckLevelUp(Combatant combatant, int points)
		{
			// Points are only added while the piece is usable with respect to durability and below
			// its last level. Points earned when the piece is worn out or at its maximum level are
			// lost.
			if (this.Setting != null && DurabilityCanUse() && this.level < this.Setting.level.Length)
			{
				this.lvlPoints += points;
				// A large gain can cross several thresholds, so the loop keeps levelling until the
				// points fall short of the next level's entry. For example, with 0 points and
				// entries of 10 and 25 for the next two levels, adding 30 points raises the level
				// twice.
				while (this.level < this.Setting.level.Length && this.lvlPoints >= this.Setting.level[this.level].lvlPoints)
				{
					// Status registrations belong to the old level's settings. They are removed
					// before the level changes and registered again after it, so that listeners
					// match the new level.
					this.UnregisterStatusChanges(combatant);
					// new level
					this.level++;
					// variables
					this.InitVariables();
					this.RegisterStatusChanges(combatant);
					// call mark reset of status
					combatant.Status.MarkResetStatus();
					// level up console
					if (ORK.ConsoleSettings.displayLevelUp)
					{
						if (this.Setting.ownConsoleLevelUp)
						{
							this.Setting.consoleLevelUp.Print(combatant, this, this.LevelFormatted);
						}
						else
						{
							if (this.IsType(EquipSet.Weapon))
							{
								ORK.ConsoleSettings.levelUpWeapon.Print(combatant, this, this.LevelFormatted);
							}
							else if (this.IsType(EquipSet.Armor))
							{
								ORK.ConsoleSettings.levelUpArmor.Print(combatant, this, this.LevelFormatted);
							}
						}
					}
					// bonus
					if (this.statusValue != null)
					{
						// Each new level adds its own random bonus on top of the existing values.
						// Nothing is re-rolled.
						this.Setting.level[this.level - 1].GetRandomStatusValueBonus(ref this.statusValue);
					}
					this.Setting.level[this.level - 1].GetRandomAttackAttributeBonus(ref this.atkAttr);
					this.Setting.level[this.level - 1].GetRandomDefenceAttributeBonus(ref this.defAttr);

					// new ability learn points
					this.abilityLearnPoints = new int[this.Setting.level[this.level - 1].equipmentAbility.Length];

					// if last level, set level points to max value
					if (this.level == this.Setting.level.Length)
					{
						// set level points to max so we wont use infinity points
						this.lvlPoints = this.Setting.level[this.level - 1].lvlPoints;
					}
					// and check for additional level ups
					combatant.Equipment.FireChanged();
				}
			}
		}

		/// <summary>
		/// Determines if a normal level up is possible.
		/// </summary>
		/// <returns><c>true</c> if a normal level up is possible; otherwise, <c>false</c>.</returns>
		public bool CanLevelUp()
		{
			return this.Setting.lvlType != LevelUpType.None && this.DurabilityCanUse() && this.level < this.Setting.level.Length;
		}

		/// <summary>
		/// Determines if a level up by spending points is possible.
		/// </summary>
		/// <returns><c>true</c> if a level up by spending points is possible; otherwise, <c>false</c>.</returns>
		/// <param name="combatant">Combatant wo owns this weapon.</param>
		public bool CanLevelUpSpend(Combatant combatant)
		{
			return LevelUpType.Spend == this.Setting.lvlType && this.DurabilityCanUse()
				&& this.level < this.Setting.level.Length
				&& combatant.Status[this.Setting.expID].GetValue() >= this.Setting.level[this.level].lvlPoints - this.lvlPoints;
		}

		/// <summary>
		/// Levels up by spending experience.
		/// </summary>
		/// <param name="combatant">Combatant wo owns this weapon.</param>
		public void SpendExperience(Combatant combatant)
		{
			if (this.CanLevelUpSpend(combatant))
			{
				// subtract points
				int points = this.Setting.level[this.level].lvlPoints - this.lvlPoints;
				// The level up runs before the experience is subtracted. If the experience were
				// subtracted first, its ValueChanged could reach StatusValueChanged and start a
				// second level-up pass. The cost is calculated before CheckLevelUp changes the
				// level.
				this.CheckLevelUp(combatant, points);
				combatant.Status[this.Setting.expID].AddValueAccess(-points, false, true, true, false, false, false, null);
			}
		}

		/// <summary>
		/// Gets the costs to level up.
		/// </summary>
		/// <returns>Level up costs as string.</returns>
		/// <param name="combatant">Combatant owner of this instance.</param>
		public string GetLevelUpCostString(Combatant combatant)
		{
			if (this.CanLevelUp())
			{
				int points = this.Setting.level[this.level].lvlPoints - this.lvlPoints;
				StringBuilder sb = new StringBuilder();
				ORK.TextDisplaySettings.useCostDisplay.AddStatusValue(ref sb,
					LevelUpType.Uses == this.Setting.lvlType ? -1 : this.Setting.expID, points, false);
				return sb.ToString();
			}
			return "";
		}
		#endregion

		#region status changes

		/// <summary>
		/// Changes the status's value bonus.
		/// </summary>
		/// <param name="statusValueID">Status value to change.</param>
		/// <param name="value">Value.</param>
		/// <param name="op">Operator.</param>
		public void ChangeStatusValueBonus(int statusValueID, int value, FormulaOperator op)
		{
			// Status value ids outside the bonus array are ignored without any error.
			if (statusValueID >= 0 && statusValueID < this.statusValue.Length)
			{
				ValueHelper.UseOperator(ref this.statusValue[statusValueID], value, op);
			}
		}

		/// <summary>
		/// Gets or sets the status value bonus.
		/// </summary>
		public int[] StatusValue
		{
			get
			{
				return this.statusValue;
			}
			set
			{
				this.statusValue = value;
			}
		}

		/// <summary>
		/// Determines whether can use shortcut with the given combatant.
		/// </summary>
		/// <returns><c>true</c> if the combatant meets all requirements; otherwise, <c>false</c>.</returns>
		/// <param name="combatant">Given combatant.</param>
		public bool CanEquip(Combatant combatant)
		{
			if (this.Setting != null)
			{
				// durability
				EquipmentLevel lvl = this.GetEquipmentLevel();
				// make sure we can still use it
				if ((lvl == null || this.IsDurable)
					|| (EquipmentDurabilityType.None == lvl.durabilityType))
				{
					// equipment is durability based, can be equipped if not worn out
					// and if it meets the other equip requirements
					return this.Setting.CanEquip(this.id, combatant) && this.GetEquipRequirements().Check(combatant);
				}
			}
			return false;
		}

		/// <summary>
		/// A combatant has equipped the given weapon.
		/// </summary>
		/// <param name="combatant">Combatant who has equipped the equipment.</param>
		public void Equipped(Combatant combatant)
		{
			this.RegisterStatusChanges(combatant);
			this.SetStartEffects(combatant);

			// equip event
			if (Application.isPlaying)
			{
				EquipmentLevel level = this.GetEquipmentLevel();
				if (level != null)
				{
					ORKGameEvent equipEvent = level.equipGameEvent.StoredAsset;
					if (equipEvent != null)
					{
						ORK.GameEventTicker.StartEvent(equipEvent, null, combatant, this.GetSelectedData(), true);
					}
				}
			}
		}

		/// <summary>
		/// A combatant has unequipped the given weapon.
		/// </summary>
		/// <param name="combatant">Combatant who has unequipped the equipment.</param>
		public void Unequipped(Combatant combatant)
		{
			this.UnregisterStatusChanges(combatant);
			this.RemoveStartEffects(combatant);

			// unequip event
			if (Application.isPlaying)
			{
				EquipmentLevel level = this.GetEquipmentLevel();
				if (level != null)
				{
					ORKGameEvent equipEvent = level.unequipGameEvent.StoredAsset;
					if (equipEvent != null)
					{
						ORK.GameEventTicker.StartEvent(equipEvent, null, combatant, this.GetSelectedData(), true);
					}
				}
			}
		}

		/// <summary>
		/// Gets the current base attack for a shortcut, null if no base attack is set for in the index.
		/// </summary>
		/// <returns>The base attack shortcut.</returns>
		/// <param name="index">Index of the base attack (attack index).</param>
		public AbilityShortcut GetCurrentBaseAttack(int index)
		{
			if (this.Setting is Weapon)
			{
				Weapon w = (Weapon)this.Setting;
				if (w != null && w.ownAttack && index >= 0 && index < w.baseAttack.Length)
				{
					// get current skill
					// get shortcut
					AbilityShortcut skill = w.baseAttack[index].CreateShortcut(AbilityState.BaseAttack);
					// useable
					if (!skill.IsUseable(UseableIn.None))
					{
						return skill;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Gets all base attacks.
		/// </summary>
		/// <returns>Whether the shortcut contains base attacks.</returns>
		/// <param name="list">Returned list.</param>
		public bool GetBaseAttacks(ref List<AbilityShortcut> list)
		{
			if (this.Setting is Weapon)
			{
				Weapon w = (Weapon)this.Setting;
				if (w != null && w.ownAttack)
				{
					for (int i = 0; i < w.baseAttack.Length; i++)
					{
						// get shortcut
						AbilityShortcut skill = w.baseAttack[i].CreateShortcut(AbilityState.BaseAttack);
						// Base attacks already in the list are skipped. Even when no attacks are
						// added, the result is true as long as the weapon defines its own attacks.
						if (skill != null && !list.Contains(skill))
						{
							list.Add(skill);
						}
					}
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Gets the current counter attack shortcut.
		/// </summary>
		/// <returns>Counter attack shortcut; null if empty.</returns>
		public AbilityShortcut GetCounterAttack()
		{
			if (this.Setting is Weapon)
			{
				Weapon w = (Weapon)this.Setting;
				// A shortcut with no matching Weapon setting returns null.
				if (w.ownCounter)
				{
					return w.counterAttack.CreateShortcut(AbilityState.CounterAttack);
				}
			}
			return null;
		} 
		#endregion

		#region EquipmentAbilities
		/// <summary>
		/// Checks the abilities and sets them for the combatant.
		/// </summary>
		/// <param name="c">Combatant used to check.</param>
		public void CheckAbilities(Combatant c)
		{
			EquipmentLevel level = this.GetEquipmentLevel();
			if (level != null && DurabilityCanUse() && this.Contribute)
			{
				for (int i = 0; i < level.equipmentAbility.Length; i++)
				{
					// can the combatant use the skill
					// and is the skill not yet learned
					if (level.equipmentAbility[i].CanUseSkill(c)
						&& (level.equipmentAbility[i].learnType == LevelUpType.None
						|| this.abilityLearnPoints[i] < level.equipmentAbility[i].learnPoints))
					{
						c.Abilities.AddEquipmentAbility(this, level.equipmentAbility[i], i);
					}
					else
					{
						c.Abilities.RemoveEquipmentAbility(this, level.equipmentAbility[i]);
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets the ability learn points.
		/// </summary>
		/// <value>The ability learn points.</value>
		public int[] AbilityLearnPoints
		{
			get
			{
				return this.abilityLearnPoints;
			}
			set
			{
				this.abilityLearnPoints = value;
			}
		}
		#endregion

		#region equip bonus

		/// <summary>
		/// Gets the current equipment bonus.
		/// </summary>
		/// <param name="info">Status preview information.</param>
		public void GetBonus(ref StatusPreviewInformation info)
		{
			EquipmentLevel level = this.GetEquipmentLevel();
			if (level != null && this.DurabilityCanUse())
			{
				for (int i = 0; i < info.statusValue.Length; i++)
				{
					// This assumes the info arrays are laid out like this shortcut's own arrays.
					// Status values beyond this shortcut's array are skipped.
					if (i < this.statusValue.Length)
					{
						info.statusValue[i] += this.statusValue[i];
					}
				}
				if (this.atkAttr != null)
				{
					for (int i = 0; i < info.atkAttr.Length; i++)
					{
						for (int s = 0; s < info.atkAttr[i].bonus.Length; s++)
						{
							// Attack and defence bonuses are indexed by the info's own lengths and
							// assume the stored arrays have at least those entries.
							info.atkAttr[i].bonus[s] += this.atkAttr[i].bonus[s];
						}
					}
				}
				if (this.defAttr != null)
				{
					for (int i = 0; i < info.defAttr.Length; i++)
					{
						for (int s = 0; s < info.defAttr[i].bonus.Length; s++)
						{
							info.defAttr[i].bonus[s] += this.defAttr[i].bonus[s];
						}
					}
				}
				// add equipment bonus and variable formulas
				level.bonus.GetBonus(ref info);
	            // add equipment auto bonus
				level.autoEffects.GetBonus(ref info);
			}
		}

		/// <summary>
		/// Gets the status value bonus.
		/// </summary>
		/// <returns>User status value bonus.</returns>
		/// <param name="user">User combatant.</param>
		/// <param name="statusValueID">Status value id.</param>
		public int GetStatusValueBonus(Combatant user, int statusValueID)
		{
			// The rolled bonus always counts, even when durability stops the piece from being
			// used. Only the level's configured bonus depends on durability.
			int bonus = this.statusValue[statusValueID];
			EquipmentLevel level = this.GetEquipmentLevel();
			if (level != null && this.DurabilityCanUse())
			{
				level.bonus.GetStatusValueBonus(user, statusValueID, ref bonus);
			}
			return bonus;
		}

		/// <summary>
		/// Gets the bonus defence attribute IDs.
		/// </summary>
		/// <param name="id">Attribute ids to add.</param>
		public void GetDefenceAttributeIDs(ref int[] id)
		{
			EquipmentLevel level = this.GetEquipmentLevel();
			if (level != null && this.DurabilityCanUse())
			{
				for (int i = 0; i < level.setDefAttribute.Length; i++)
				{
					// Each configured entry overwrites the defence attribute slot given by its
					// index. Later entries take priority.
					id[level.setDefAttribute[i].index] = level.setDefAttribute[i].subIndex;
				}
			}
		}	

		/// <summary>
		/// Gets or sets the attack attribute bonus.
		/// </summary>
		/// <value>The attack attribute.</value>
		public AttributeChange[] AttackAttribute
		{
			get
			{
				return this.atkAttr;
			}
			set
			{
				this.atkAttr = value;
			}
		}

		/// <summary>
		/// Gets or sets the defence attribute bonus.
		/// </summary>
		/// <value>The defence attribute.</value>
		public AttributeChange[] DefenceAttribute
		{
			get
			{
				return this.defAttr;
			}
			set
			{
				this.defAttr = value;
			}
		}
		#endregion

		#region AutoEffects

		/// <summary>
		/// Sets the equipments start effects to the owner.
		/// </summary>
		/// <param name="owner">Owner of that equipment.</param>
		public void SetStartEffects(Combatant owner)
		{
			EquipmentLevel level = this.GetEquipmentLevel();
			// Start effects are applied only while the piece contributes and is usable. Removing
			// them only checks contribute, so worn-out pieces can still clear their effects.
			if (level != null && DurabilityCanUse() && this.Contribute)
			{
				level.autoEffects.ChangeEffects(owner, owner, this,
					level.effectUseEquipVariables ? this.Variables : null, this.Variables, this.GetSelectedData());
			}
		}

		/// <summary>
		/// Removes the equipments start effect to the owner.
		/// </summary>
		/// <param name="owner">Owner of the equipment.</param>
		public void RemoveStartEffects(Combatant owner)
		{
			EquipmentLevel level = this.GetEquipmentLevel();
			if (level != null && this.Contribute)
			{
				level.autoEffects.RemoveEffects(owner, this);
			}
		}

		/// <summary>
		/// Determines whether this instance can apply (add) the effect with the given ID.
		/// </summary>
		/// <returns><c>true</c> if this instance can add the effect with the specified ID; otherwise, <c>false</c>.</returns>
		/// <param name="owner">Equipment owner.</param>
		/// <param name="effectID">Effect ID.</param>
		public bool CanApplyEffect(Combatant owner, int effectID)
		{
			EquipmentLevel level = this.GetEquipmentLevel();
			// check only if we're not on an empty slot (means its removed)
			if (level != null && DurabilityCanUse() && this.Contribute)
			{
				if (!level.autoEffects.CanApplyEffect(owner, effectID, level.effectUseEquipVariables ? this.Variables : null))
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Determines whether this instance can remove the effect with the given ID.
		/// </summary>
		/// <returns><c>true</c> if this instance can remove the specified effect with the ID; otherwise, <c>false</c>.</returns>
		/// <param name="owner">Equipment owner.</param>
		/// <param name="effectID">Effect ID.</param>
		public bool CanRemoveEffect(Combatant owner, int effectID)
		{
			EquipmentLevel level = this.GetEquipmentLevel();
			// check only if we're not on an empty slot (means its removed)
			if (level != null && DurabilityCanUse() && this.Contribute)
			{
				if (!level.autoEffects.CanRemoveEffect(owner, effectID, level.effectUseEquipVariables ? this.Variables : null))
				{
					return false;
				}
			}
			return true;
		}

		#endregion

		#region Durability

		/// <summary>
		/// Sets the durability.
		/// Should only be used to set up the shortcut.
		/// </summary>
		/// <param name="durability">Current durability.</param>
		/// <param name="maxDurability">Maximal durability.</param>
		public void SetDurability(float durability, float maxDurability)
		{
			this.durability = durability;
			this.maxDurability = maxDurability;
			if (this.durability > this.maxDurability)
			{
				this.durability = this.maxDurability;
			}
		}

		/// <summary>
		/// Gets a value indicating whether this instance uses durability.
		/// </summary>
		public bool UseDurability
		{
			get
			{
				// A durability of -1, or anything below 0, means this piece does not use
				// durability at all.
				return this.durability >= 0;
			}
		}

		/// <summary>
		/// Determines whether this equipment is durable.
		/// </summary>
		/// <value><c>true</c> if this instance is durable; otherwise, <c>false</c>.</value>
		public bool IsDurable
		{
			get
			{
				// Only the exact value -1 counts as "no durability" here, while UseDurability
				// accepts any negative value. A value of 0 means the piece is worn out.
				if (this.durability == -1 || this.durability > 0)
				{
					return true;
				}
				return false;
			}
		}

		/// <summary>
		/// Gets the durability.
		/// </summary>
		public float Durability
		{
			get
			{
				return this.durability;
			}
		}

		/// <summary>
		/// Gets the maximal durability.
		/// </summary>
		public float MaxDurability
		{
			get
			{
				return this.maxDurability;
			}
		}

		/// <summary>
		/// Determines whether this equipment can be used due to it's durability.
		/// False means there's durability issue and it can't be used.
		/// </summary>
		/// <returns><c>true</c> if this instance durability can use; otherwise, <c>false</c>.</returns>
		public bool DurabilityCanUse()
		{
			if (!this.IsDurable)
			{
				EquipmentLevel level = this.GetEquipmentLevel();
				// A worn-out piece stays usable when its durability type is None.
				if (level != null && EquipmentDurabilityType.None == level.durabilityType)
				{
					return true;
				}
			}
			return this.IsDurable;
		}

		/// <summary>
		/// Gets the maximum durability for the given user.
		/// Also sets the maxDurability variable.
		/// </summary>
		/// <returns>Maximum durability.</returns>
		/// <param name="combatant">User combatant.</param>
		public float GetMaxDurability(Combatant combatant)
		{
			EquipmentLevel level = this.GetEquipmentLevel();
			if (level != null && level.useDurability)
			{
				this.maxDurability = level.maxDurability.GetValue(combatant, combatant, null, this.GetSelectedData());
			}
			return this.maxDurability;
		}

		/// <summary>
		/// Inits the durability for the given user.
		/// </summary>
		/// <param name="combatant">USer combatant.</param>
		public void InitDurability(Combatant combatant)
		{
			EquipmentLevel level = this.GetEquipmentLevel();
			if (level != null && level.useDurability)
			{
				this.maxDurability = level.maxDurability.GetValue(combatant, combatant, null, this.GetSelectedData());
				// An existing durability is kept and only clamped to the new maximum. -1 means it
				// has not been set yet, so it starts full.
				if (this.durability == -1 || this.durability > this.maxDurability)
				{
					this.durability = this.maxDurability;
				}
			}
			else
			{
				this.durability = -1;
			}
		}

		/// <summary>
		/// Resets the durability for the given user.
		/// </summary>
		/// <param name="combatant">User combatant.</param>
		public void ResetDurability(Combatant combatant)
		{
			EquipmentLevel level = this.GetEquipmentLevel();
			if (level != null && level.useDurability)
			{
				this.maxDurability = level.maxDurability.GetValue(combatant, combatant, null, this.GetSelectedData());
				this.durability = this.maxDurability;
			}
			else
			{
				this.durability = -1;
			}
		}

		/// <summary>
		/// Changes the durability for the given user.
		/// If goes down zero, the equipment will be outworn.
		/// </summary>
		/// <param name="combatant">User combatant.</param>
		/// <param name="value">The formula value.</param>
		/// <param name="op">The formula operator.</param>
		public void ChangeDurability(Combatant combatant, float value, SimpleOperator op)
		{
			EquipmentLevel level = this.GetEquipmentLevel();
			if (level != null && level.useDurability)
			{
				float previousValue = this.durability;
				// The maximum is worked out again after the change, because the formula may depend
				// on the new state.
				ValueHelper.UseSimpleOperator(ref this.durability, value, op);
				// update max durability
				this.maxDurability = level.maxDurability.GetValue(
					combatant, combatant, null, this.GetSelectedData());
				if (this.durability <= 0)
				{
					this.durability = 0;
				}
				// get updated add value
				float addu = this.durability - previousValue;
				if (addu < 0)
				{
					// decrease
					if (ORK.ConsoleSettings.displayInventory)
					{
						if (this.Setting.ownConsoleDecrDurab)
						{
							this.Setting.consoleDecreaseDurability.Print(combatant, this, addu);
						}
						else if (EquipSet.Weapon == this.type)
						{
							ORK.ConsoleSettings.durabilityDecreaseWeapon.Print(combatant, this, addu);
						}
						else if (EquipSet.Armor == this.type)
						{
							ORK.ConsoleSettings.durabilityDecreaseArmor.Print(combatant, this, addu);
						}
					}
					if (this.Setting.ownNotifications && this.Setting.decrDurabNotification != null)
					{
						this.Setting.decrDurabNotification.Show(combatant, this, addu);
					}
					else if (EquipSet.Weapon == this.type)
					{
						ORK.InventorySettings.notifications.weaponDecreaseDurability.Show(combatant, this, addu);
					}
					else if (EquipSet.Armor == this.type)
					{
						ORK.InventorySettings.notifications.armorDecreaseDurability.Show(combatant, this, addu);
					}
				}
				else if (addu > 0)
				{
					// increase
					if (ORK.ConsoleSettings.displayInventory)
					{
						if (this.Setting.ownConsoleIncrDurab)
						{
							this.Setting.consoleIncreaseDurability.Print(combatant, this, addu);
						}
						else if (EquipSet.Weapon == this.type)
						{
							ORK.ConsoleSettings.durabilityIncreaseWeapon.Print(combatant, this, addu);
						}
						else if (EquipSet.Armor == this.type)
						{
							ORK.ConsoleSettings.durabilityIncreaseArmor.Print(combatant, this, addu);
						}
					}
					if (this.Setting.ownNotifications && this.Setting.incrDurabNotification != null)
					{
						this.Setting.incrDurabNotification.Show(combatant, this, addu);
					}
					else if (EquipSet.Weapon == this.type)
					{
						ORK.InventorySettings.notifications.weaponIncreaseDurability.Show(combatant, this, addu);
					}
					else if (EquipSet.Armor == this.type)
					{
						ORK.InventorySettings.notifications.armorIncreaseDurability.Show(combatant, this, addu);
					}
				}
				// The worn-out handling runs on every change that leaves durability at 0,
				// including repeated hits on a piece that is already worn out.
				if (this.durability <= 0)
				{
					this.durability = 0;
					// outworn
					// console/notification
					if (ORK.ConsoleSettings.displayInventory)
					{
						if (this.Setting.ownConsoleOutworn)
						{
							this.Setting.consoleOutworn.Print(combatant, this, addu);
						}
						else if (EquipSet.Weapon == this.type)
						{
							ORK.ConsoleSettings.durabilityOutwornWeapon.Print(combatant, this, addu);
						}
						else if (EquipSet.Armor == this.type)
						{
							ORK.ConsoleSettings.durabilityOutwornArmor.Print(combatant, this, addu);
						}
					}
					if (this.Setting.ownNotifications && this.Setting.outwornNotification != null)
					{
						this.Setting.outwornNotification.Show(combatant, this, addu);
					}
					else if (EquipSet.Weapon == this.type)
					{
						ORK.InventorySettings.notifications.weaponOutwornDurability.Show(combatant, this, addu);
					}
					else if (EquipSet.Armor == this.type)
					{
						ORK.InventorySettings.notifications.armorOutwornDurability.Show(combatant, this, addu);
					}
					// durability type event
					if (level.durabilityType == EquipmentDurabilityType.NoBonuses)
					{
						// remove equipment auto effects & equipment abilities
						combatant.Abilities.ResetEquipmentAbilities();
						// this is needed as the static status changes are removed (maybe status resistance changes)
						this.RemoveStartEffects(combatant);
						// call mark reset of status
						combatant.Status.MarkResetStatus();
					}
					else if (EquipmentDurabilityType.Unequip == level.durabilityType)
					{
						// The unequip form with a combatant receiver and the null form are left to
						// the equipment handler to interpret. The same call with no receiver is
						// the one used for Destroy.
						combatant.Equipment.UnequipAccess(this, combatant);
					}
					else if (EquipmentDurabilityType.Destroy == level.durabilityType)
					{
						combatant.Equipment.UnequipAccess(this, null);
					}
				}
				else if (this.durability > this.maxDurability)
				{
					this.durability = this.maxDurability;
				}
			}
		}
		#endregion

		#region ICombatantTargetting

		/// <summary>
		/// Gets a list of possible targets (needs the given list filtered).
		/// </summary>
		/// <returns>The filtered list of possible targets.</returns>
		/// <param name="user">User combatant.</param>
		/// <param name="available">List of available combatants to check.
		/// Null checks for all available combatants.</param>
		public List<Combatant> GetPossibleTargets(Combatant user, List<Combatant> available)
		{
			List<Combatant> possible = new List<Combatant>();
			if (available == null)
			{
				// When no list is given, candidates come from the user's own context through the
				// combatant query.
				available = ORK.Game.Combatants.Get(user, true, null, Consider.No, Consider.Ignore, Consider.Ignore, null);
			}
			for (int i = 0; i < available.Count; i++)
			{
				if (this.CanEquip(available[i]))
				{
					possible.Add(available[i]);
				}
			}
			return possible;
		}

		/// <summary>
		/// Determines whether the user can target the given combatant.
		/// </summary>
		/// <returns><c>true</c> if the user is able to target the combatant; otherwise, <c>false</c>.</returns>
		/// <param name="user">User combatant.</param>
		/// <param name="target">Target combatant.</param>
		public bool CanTarget(Combatant user, Combatant target)
		{
			return this.CanEquip(target);
		}
		#endregion

		#region IShortcut compatibility
		public bool IsUseable(UseableIn useIn)
		{
			return true;
		}

		public bool CanUse(Combatant c, bool checkTime, bool checkUseCosts)
		{
			return this.CanEquip(c);
		}

		public bool IsDropable()
		{
			return this.Setting.dropable;
		}

		#endregion

		#region ICallCombatantSelection

		/// <summary>
		/// Calls combatant selection method, if set.
		/// </summary>
		/// <param name="parent">Menu binding parent.</param>
		/// <param name="useAction">Do the actual action or not?</param>
		public void CallCombatantSelection(MivoDor.Menu.Parts.BaseMenuPart parent, bool useAction)
		{
			if (this.Setting.ownSelection)
			{
				ORK.CombatantSelections.Get(this.Setting.selectionID).ShowUse(this, parent, useAction, false);
			}
			else
			{
				ORK.CombatantSelections.Get(ORK.GUI.Settings.comEquipID).ShowUse(this, parent, useAction, false);
			}
		}

		#endregion

		#region Use

		/// <summary>
		/// Using the inventory item shortcut.
		/// </summary>
		/// <param name="user">User combatant.</param>
		/// <param name="targets">Targets.</param>
		/// <param name="useAction">Do use action.</param>
		public bool Use(Combatant user, List<Combatant> targets, bool useAction)
		{
			// Only the first target is used. The -1 slot leaves the choice of slot to the
			// equipment handler.
			if (targets.Count > 0 && targets[0] != null && this.CanEquip(targets[0]))
			{
				targets[0].Equipment.EquipAccess(-1, this, user, targets[0], true);
				return true;
			}
			return false;
		}

		#endregion
		#region IContent

		/// <summary>
		/// Gets the equipment ID of this shortcut.
		/// </summary>
		/// <value>The database ID.</value>
		public int ID
		{
			get
			{
				// Unknown equipment reports the id -1, not its stored id.
				return this.Setting != null ? id : -1;
			}
		}

		/// <summary>
		/// Gets the type ID of this shortcut (<seealso cref="ORK.ItemTypes"/>).
		/// </summary>
		public int TypeID
		{
			get
			{
				return this.Setting != null ? this.Setting.itemType : -1;
			}
		}

		/// <summary>
		/// Gets the content of the type.
		/// </summary>
		/// <returns>The type content.</returns>
		public IContentSimple GetTypeContent()
		{
			return this.GetItemType();
		}

		/// <summary>
		/// Gets the item type.
		/// </summary>
		/// <returns>The item type.</returns>
		public ItemType GetItemType()
		{
			return this.Setting != null ? ORK.ItemTypes.Get(this.Setting.itemType) : null;
		}

		/// <summary>
		/// Gets the equipment name.
		/// </summary>
		/// <returns>Equipment name as string.</returns>
		public string GetName()
		{
			if (String.IsNullOrEmpty(name))
			{
				return this.Setting != null ? this.Setting.GetName(this.level) : "";
			}
			// In custom names, every % is replaced with the formatted level. A renamed piece
			// cannot show a literal percent sign.
			return this.name.Replace("%", this.Setting != null ? this.Setting.FormatLevel(this.level) : this.level.ToString());
		}

		/// <summary>
		/// Gets the renaming.
		/// </summary>
		/// <value>The renaming.</value>
		public string RenameableName
		{
			get
			{
				return this.name;
			}
			set
			{
				// %n is resolved against the current name at the time of renaming, so the stored
				// name holds the resolved text and not the placeholder.
				this.name = value.Replace("%n", this.GetName());
			}
		}

		/// <summary>
		/// Gets the renaming.
		/// </summary>
		/// <value>The renaming.</value>
		public string RenameableDescription
		{
			get
			{
				return this.description;
			}
			set
			{
				this.description = value.Replace("%d", this.GetDescription());
			}
		}

		/// <summary>
		/// Gets the short constraint of the equipment.
		/// </summary>
		/// <returns>Equipment short name as string.</returns>
		public string GetShortName()
		{
			return this.Setting != null ? this.Setting.GetShortName(this.level) : "";
		}

		/// <summary>
		/// Gets the equipment description.
		/// </summary>
		/// <returns>Equipment description as string.</returns>
		public string GetDescription()
		{
			// description
			string str = "";
			// level setting
			EquipmentLevel equipLevel = this.GetEquipmentLevel();
			if (String.IsNullOrEmpty(this.description))
			{
				if (equipLevel != null && equipLevel.ownDescription)
				{
					// own description
					str = equipLevel.description[ORK.Game.Language];
				}
				else
				{
					str = this.Setting != null ? this.Setting.languageInfo[ORK.Game.Language].GetDescription() : "";
				}
			}
			else
			{
				// custom set description
				str = this.description;
			}
			// bonus
			if (str.Contains("%bonus"))
			{
				StatusPreviewInformation info = new StatusPreviewInformation(null);
				this.GetBonus(ref info);
				str = info.GetBonusTexts(str);
			}
			// tags
			if (UseDurability)
			{
				// The longer tags must be replaced before their prefixes. If %md went first, it
				// would take the start of %md2 and %md1.
				str = str.Replace("%md2", this.MaxDurability.ToString("0.00"))
					.Replace("%md1", this.MaxDurability.ToString("0.0"))
					.Replace("%md", this.MaxDurability.ToString("0"))
					.Replace("%ed2", this.Durability.ToString("0.00"))
					.Replace("%ed1", this.Durability.ToString("0.0"))
					.Replace("%ed", this.Durability.ToString("0"));
			}
			else
			{
				str = str.Replace("%md2", "0.00")
					.Replace("%md1", "0.0")
					.Replace("%md", "0")
					.Replace("%ed2", "0.00")
					.Replace("%ed1", "0.0")
					.Replace("%ed", "0");
			}
			// Every remaining % becomes the level, so this must come after the %bonus and
			// durability tags have been resolved.
			str = str.Replace("%", this.Setting != null ? this.Setting.FormatLevel(this.level) : this.level.ToString());
			if (equipLevel != null && equipLevel.variableSettings.useVariableDescription)
			{
				TextHelper.ReplaceVariables(ref str, this.Variables);
			}
			return str;
		}

		/// <summary>
		/// Gets the icon text code.
		/// </summary>
		/// <returns>Icon text code.</returns>
		public string GetIconTextCode()
		{
			if (this.Setting is Weapon)
			{
				return TextCode.WeaponIcon + this.id + "#";
			}
			if (this.Setting is Armor)
			{
				return TextCode.ArmorIcon + this.id + "#";
			}
			return "";
		}

		/// <summary>
		/// Gets the equipment icon.
		/// </summary>
		/// <returns>Icon of the equipment.</returns>
		public Texture GetIcon()
		{
			return this.Setting != null ? this.Setting.GetIcon() : null;
		}

		/// <summary>
		/// Gets equipment icon and name (for menus).
		/// </summary>
		/// <returns>GUIContent with icon and name.</returns>
		public GUIContent GetContent()
		{
			GUIContent guic = this.Setting != null ? this.Setting.GetContent(this.level) : null;
			if (guic != null && !String.IsNullOrEmpty(this.name))
			{
				guic.text = this.name.Replace("%", this.Setting.FormatLevel(this.level));
			}
			return guic;
		}

		/// <summary>
		/// Gets the additional equipment info (for menus)
		/// </summary>
		/// <returns>The info.</returns>
		/// <param name="c">Combatant.</param>
		public string GetInfo(Combatant c)
		{
			return ORK.InventorySettings.quantityText.GetEquipmentText(this);
		}

		/// <summary>
		/// Gets the drag hud.
		/// </summary>
		/// <returns>The drag hud.</returns>
		/// <param name="user">User combatant.</param>
		public ShortcutHUDWrapper GetDrag(Combatant user)
		{
			return new ShortcutHUDWrapper(this, user);
		}

		/// <summary>
		/// Gets the prefab settings with instantiation settings.
		/// Only weapons have prefab settings.
		/// </summary>
		/// <returns>The prefab settings.</returns>
		public EquipmentPrefabSettings GetPrefabSettings()
		{
			if (this.Setting != null)
			{
				// Prefabs and portraits are looked up by the zero-based level index.
				return this.Setting.GetPrefabSettings(level - 1);
			}
			return null;
		}

		/// <summary>
		/// Gets or sets the viewer prefab instance.
		/// Will be set by the model viewer.
		/// </summary>
		/// <value>The viewer prefab instance.</value>
		public GameObject ViewerPrefabInstance
		{
			get
			{
				return this.viewerPrefabInstance;
			}
			set
			{
				this.viewerPrefabInstance = value;
			}
		}
		#endregion
		#region Listener
		/// <summary>
		/// Registers for all equipment status changes changes.
		/// </summary>
		/// <param name="c">Combatant.</param>
		public void RegisterStatusChanges(Combatant c)
		{
			// Listeners are only wired up where this side has status authority. Without it,
			// registration and unregistration do nothing.
			if (this.Setting != null && ORK.Access.Combatant.HasStatusAuthority)
			{
				EquipRequirements req = this.GetEquipRequirements();
				if (req.autoUnequip)
				{
					req.RegisterChanges(c, this);
				}
				if (this.Contribute)
				{
					if (LevelUpType.Auto == this.Setting.lvlType)
					{
						// With automatic levelling, every change of the experience status value
						// feeds StatusValueChanged, which runs CheckLevelUp.
						c.Status[this.Setting.expID].ValueChanged += this.StatusValueChanged;
					}
                    EquipmentLevel level = this.GetEquipmentLevel();
                    if (level != null && DurabilityCanUse())
                    {
						for (int i = 0; i < level.equipmentAbility.Length; i++)
						{
							for (int k = 0; k < level.equipmentAbility[i].statusRequirement.Length; k++)
							{
								level.equipmentAbility[i].statusRequirement[k].RegisterStatusChanges(c, this);
							}
						}
					}
					// check which abilities currently there`s for the combatant
					this.CheckAbilities(c);
				}
			}
		}

		/// <summary>
		/// Unregisters for all equipment status changes.
		/// </summary>
		/// <param name="c">Combatant.</param>
		public void UnregisterStatusChanges(Combatant c)
		{
			if (this.Setting != null && ORK.Access.Combatant.HasStatusAuthority)
			{
				EquipRequirements req = this.GetEquipRequirements();
				if (req.autoUnequip)
				{
					req.UnregisterChanges(c, this);
				}
				if (this.Contribute)
				{
					if (LevelUpType.Auto == this.Setting.lvlType)
					{
						c.Status[this.Setting.expID].ValueChanged -= this.StatusValueChanged;
					}
					EquipmentLevel level = this.GetEquipmentLevel();
					if (level != null)
					{
						for (int i = 0; i < level.equipmentAbility.Length; i++)
						{
							for (int k = 0; k < level.equipmentAbility[i].statusRequirement.Length; k++)
							{
								level.equipmentAbility[i].statusRequirement[k].UnregisterStatusChanges(c, this);
							}
							// Abilities given by this piece are removed together with their
							// listeners. Registering again re-grants them through CheckAbilities.
							c.Abilities.RemoveEquipmentAbility(this, level.equipmentAbility[i]);
						}
					}
				}
			}
		}

		/// <summary>
		/// Checks the status of the equipment and unequip it if it doesn`t meet the requirements (autoUnequip == true).
		/// </summary>
		/// <param name="combatant">Combatant.</param>
		protected void CheckStatus(Combatant combatant)
		{
			if (this.Setting != null && ORK.Access.Combatant.HasStatusAuthority)
			{
				EquipRequirements req = this.GetEquipRequirements();
				if (req.autoUnequip && !req.Check(combatant))
				{
					// unequip equipment (automatically checks and removes bonus)
					combatant.Equipment.UnequipAccess(this, combatant);
				}
				else
				{
					// abilities
					this.CheckAbilities(combatant);
				}
			}
		}

		/// <summary>
		/// Attack Attribute changed.
		/// </summary>
		public void AttackAttributeChanged(Combatant c, int id, int id2, float change)
		{
			this.CheckStatus(c);
		}

		/// <summary>
		/// Defence Attribute changed.
		/// </summary>
		public void DefenceAttributeChanged(Combatant c, int id, int id2, float change)
		{
			this.CheckStatus(c);
		}

		/// <summary>
		/// Defence Attribute id changed.
		/// </summary>
		public void DefenceAttributeIDChanged(Combatant c, int id, int id2)
		{
			this.CheckStatus(c);
		}

		/// <summary>
		/// StatusValue changed
		/// (also used for auto lvl up).
		/// </summary>
		public void StatusValueChanged(Combatant c, int id, int change)
		{
			// check for normal level up
			if (this.Setting != null && LevelUpType.Auto == this.Setting.lvlType && this.Setting.expID == id)
			{
				this.CheckLevelUp(c, change);
			}
			this.CheckStatus(c);
		}

		/// <summary>
		/// StatusEffect changed.
		/// </summary>
		public void StatusEffectChanged(Combatant c, StatusEffect effect)
		{
			this.CheckStatus(c);
		}

		/// <summary>
		/// Level changed.
		/// </summary>
		public void LevelChanged(Combatant c, int id)
		{
			this.CheckStatus(c);
		}

		/// <summary>
		/// ClassLevel changed.
		/// </summary>
		public void ClassLevelChanged(Combatant c, int id)
		{
			this.CheckStatus(c);
		}

		/// <summary>
		/// ActiveClass changed.
		/// </summary>
		public void ClassChanged(Combatant c, int id)
		{
			this.CheckStatus(c);
		}

		/// <summary>
		/// Combatant abilities changed.
		/// </summary>
		public void AbilitiesChanged(Combatant c)
		{
			this.CheckStatus(c);
		}

		/// <summary>
		/// Combatant equipment changed.
		/// </summary>
		public void EquipmentChanged(Combatant c)
		{
			this.CheckStatus(c);
		}

		/// <summary>
		/// CombatantGroup changed.
		/// </summary>
		/// <param name="combatant">Combatant.</param>
		public void CombatantGroupChanged(Combatant combatant)
		{
			this.CheckStatus(combatant);
		}

		/// <summary>
		/// Inventory changed.
		/// </summary>
		/// <param name="combatant">Combatant.</param>
		public void CombatantInventoryChanged(Combatant combatant)
		{
			this.CheckStatus(combatant);
		}

		/// <summary>
		/// BattleState changed.
		/// </summary>
		/// <param name="combatant">Combatant.</param>
		public void CombatantBattleStateChanged(Combatant combatant)
		{
			this.CheckStatus(combatant);
		}

		/// <summary>
		/// ActionState changed.
		/// </summary>
		/// <param name="combatant">Combatant.</param>
		public void CombatantActionStateChanged(Combatant combatant)
		{
			this.CheckStatus(combatant);
		}

		/// <summary>
		/// CastState changed.
		/// </summary>
		/// <param name="combatant">Combatant.</param>
		public void CombatantCastingStateChanged(Combatant combatant)
		{
			this.CheckStatus(combatant);
		}

		/// <summary>
		/// ChooseState changed.
		/// </summary>
		/// <param name="combatant">Combatant.</param>
		public void CombatantChoosingStateChanged(Combatant combatant)
		{
			this.CheckStatus(combatant);
		}

		/// <summary>
		/// CombatTurnState changed.
		/// </summary>
		/// <param name="combatant">Combatant.</param>
		public void CombatantTurnStateChanged(Combatant combatant)
		{
			this.CheckStatus(combatant);
		}

		/// <summary>
		/// Move range changed.
		/// </summary>
		/// <param name="combatant">Combatant.</param>
		public void CombatantGridMoveRangeChanged(Combatant combatant)
		{
			this.CheckStatus(combatant);
		}

		/// <summary>
		/// Research changed.
		/// </summary>
		/// <param name="combatant">Combatant.</param>
		public void CombatantResearchChanged(Combatant combatant)
		{
			this.CheckStatus(combatant);
		}

		/// <summary>
		/// ai changed.
		/// </summary>
		/// <param name="combatant">Combatant.</param>
		public void CombatantAIChanged(Combatant combatant)
		{
			this.CheckStatus(combatant);
		}

		/// <summary>
		/// actionbar changed.
		/// </summary>
		public void CombatantActionBarChanged(Combatant combatant)
		{
			this.CheckStatus(combatant);
		}

		/// <summary>
		/// Death state chanted.
		/// </summary>
		public void CombatantDeathStateChanged(Combatant combatant)
		{
			this.CheckStatus(combatant);
		}
		#endregion
		#region Portait

		/// <summary>
		/// Gets the portrait.
		/// </summary>
		/// <param name="typeID">Portrait type id.</param>
		public IPortrait GetPortrait(int typeID)
		{
			if (this.Setting != null)
			{
				return this.Setting.GetPortrait(this, typeID, level - 1);
			}
			return null;
		}
		#endregion

		#region MarkNewContent
		/// <summary>
		/// Unmarks the given ID (not used by equipment).
		/// </summary>
		/// <param name="id">Unmark ID.</param>
		public void UnmarkID(int id)
		{
		}

		/// <summary>
		/// Gets a value indicating whether this instance is new content.
		/// </summary>
		/// <value><c>true</c> if this instance is new content; otherwise, <c>false</c>.</value>
		public bool IsNewContent
		{
			get
			{
				return isNewContent;
			}
			set
			{
				if (this.isNewContent != value)
				{
					this.isNewContent = value;
				}
			}
		}

		/// <summary>
		/// Marks the first add.
		/// </summary>
		/// <returns><c>true</c>, if first add was marked, <c>false</c> otherwise.</returns>
		public bool MarkFirstAdd()
		{
			if (EquipSet.Weapon == this.type)
			{
				return MarkNewContent.Weapon.MarkFirstAdd(this);
			}
			else if (EquipSet.Armor == this.type)
			{
				return MarkNewContent.Armor.MarkFirstAdd(this);
			}
			return false;
		}

		/// <summary>
		/// Marks the each add.
		/// </summary>
		/// <returns><c>true</c>, if each add was marked, <c>false</c> otherwise.</returns>
		public bool MarkEachAdd()
		{
			if (EquipSet.Weapon == this.type)
			{
				return MarkNewContent.Weapon.MarkEachAdd(this);
			}
			else if (EquipSet.Armor == this.type)
			{
				return MarkNewContent.Armor.MarkEachAdd(this);
			}
			return false;
		}

		/// <summary>
		/// Marks the each change.
		/// </summary>
		/// <returns><c>true</c>, if each change was marked, <c>false</c> otherwise.</returns>
		public bool MarkEachChange()
		{
			if (EquipSet.Weapon == this.type)
			{
				return MarkNewContent.Weapon.MarkEachChange(this);
			}
			else if (EquipSet.Armor == this.type)
			{
				return MarkNewContent.Armor.MarkEachChange(this);
			}
			return false;
		}

		/// <summary>
		/// Called when the item is viewed in the inventory menu.
		/// </summary>
		/// <param name="owner">Inventory owner.</param>
		/// <param name="unmarkID">Unmark ID.</param>
		public bool UnmarkView(Combatant owner, int unmarkID)
		{
			if (EquipSet.Weapon == this.type)
			{
				if (MarkNewContent.Weapon.UnmarkView(this, unmarkID))
				{
					owner.Inventory.Weapons.MarkDataChanged(false);
					return true;
				}
			}
			else if (EquipSet.Armor == this.type)
			{
				if (MarkNewContent.Armor.UnmarkView(this, unmarkID))
				{
					owner.Inventory.Armors.MarkDataChanged(false);
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Called when the item is selected.
		/// </summary>
		/// <param name="owner">Inventory owner.</param>
		/// <param name="unmarkID">Unmark ID.</param>
		public bool UnmarkSelection(Combatant owner, int unmarkID)
		{
			if (EquipSet.Weapon == this.type)
			{
				if (MarkNewContent.Weapon.UnmarkSelection(this, unmarkID))
				{
					owner.Inventory.Weapons.MarkDataChanged(true);
					return true;
				}
			}
			else if (EquipSet.Armor == this.type)
			{
				if (MarkNewContent.Armor.UnmarkSelection(this, unmarkID))
				{
					owner.Inventory.Armors.MarkDataChanged(true);
					return true;
				}
			}
			return false;
		}
		#endregion

		#region IPreviewable

		/// <summary>
		/// Gets the preview.
		/// </summary>
		/// <returns>The preview.</returns>
		/// <param name="combatant">Combatant.</param>
		/// <param name="selectedPreview">Selected preview.</param>
		public StatusPreview GetPreview(Combatant combatant, PreviewSelection selectedPreview)
		{
			return combatant.Status.GetPreviewChanges(combatant.Status.GetStatusChanges(
				combatant.Equipment.GetFakeEquip(-1, this)));
		}

		#endregion

		#region SaveData

		/// <summary>
		/// Saves the game.
		/// </summary>
		/// <returns>The game.</returns>
		public DataObject SaveGame()
		{
			DataObject dopart = new DataObject();
			// equip type
			dopart.SetEnum("type", this.type);

			// GUID
			dopart.Set("guid", this.guid);

			// id
			dopart.Set("id", this.id);
			// level
			dopart.Set("level", this.level);
			// quantity
			dopart.Set("quantity", this.quantity);
			// lvl points
			dopart.Set("lvlPoints", this.lvlPoints);

			// durability
			dopart.Set("durability", this.durability);
			dopart.Set("maxDurability", this.maxDurability);

			// custom name/description
			dopart.Set("name", this.name);
			dopart.Set("description", this.description);

			// timestamp
			dopart.Set("timestamp", this.timestamp);

			// status value bonus
			if (this.statusValue != null)
			{
				dopart.Set("statusValue", this.statusValue);
			}

			// atk attributes
			if (this.atkAttr != null)
			{
				DataObject[] dopartlist = new DataObject[this.atkAttr.Length];
				for (int i = 0; i < this.atkAttr.Length; i++)
				{
					dopartlist[i] = this.atkAttr[i].SaveGame();
				}
				dopart.Set("atkAttr", dopartlist);
			}
			// defence attributes
			if (this.defAttr != null)
			{
				DataObject[] dopartlist = new DataObject[this.defAttr.Length];
				for (int i = 0; i < this.defAttr.Length; i++)
				{
					dopartlist[i] = this.defAttr[i].SaveGame();
				}
				dopart.Set("defAttr", dopartlist);
			}

			// skillbar
			if (this.abilityLearnPoints != null)
			{
				dopart.Set("abilityLearnPoints", this.abilityLearnPoints);
			}

			// mark new content
			dopart.Set("isNewContent", this.isNewContent);
			dopart.Set(DataSerializer.TYPE, this.GetType().Name);

			// variables
			EquipmentLevel level = this.GetEquipmentLevel();
			if (level != null && level.variableSettings.variableSave)
			{
				if (this.variableHandler != null)
				{
					dopart.Set("variables", this.variableHandler.SaveGame());
				}
			}
			// done
			return dopart;
		}

		/// <summary>
		/// Loads the game.
		/// </summary>
		/// <param name="data">Data.</param>
		public void LoadGame(DataObject data)
		{
			if (data != null)
			{
				// equip type
				data.Get("type", ref this.type);

				// guid
				data.Get("guid", ref this.guid);

				// id
				data.Get("id", ref this.id);
				// level
				data.Get("level", ref this.level);
				// quantity
				data.Get("quantity", ref this.quantity);

				//lvl points
				data.Get("lvlPoints", ref this.lvlPoints);

				// durability
				data.Get("durability", ref this.durability);
				data.Get("maxDurability", ref this.maxDurability);

				// mark new content
				data.Get("isNewContent", ref this.isNewContent);

				// custom name/description
				data.Get("name", ref this.name);
				data.Get("description", ref this.description);

				// timestamp
				data.Get("timestamp", ref this.timestamp);

				// status value bonus
				this.statusValue = new int[ORK.StatusValues.Count];
				int[] statusValueBonus;
				// Saved bonuses are mapped onto the current status value count. Extra entries are
				// dropped and missing ones stay 0, so the data survives a change in the number of
				// status values.
				if (data.Get("statusValue", out statusValueBonus) && statusValueBonus != null)
				{
					for (int i = 0; i < statusValueBonus.Length; i++)
					{
						if (i < this.statusValue.Length)
						{
							this.statusValue[i] = statusValueBonus[i];
						}
					}
				}

				// atk attributes
				if (data.ContainsArray<DataObject>("atkAttr"))
				{
					this.atkAttr = AttributeChange.CreateAttackAttribute();
					DataObject[] atkAttrs = data.GetFileArray("atkAttr");
					if (atkAttrs != null)
					{
						for (int i = 0; i < atkAttrs.Length; i++)
						{
							if (i < this.atkAttr.Length)
							{
								this.atkAttr[i].LoadGame(atkAttrs[i]);
							}
						}
					}
				}
				// defence attributes
				if (data.ContainsArray<DataObject>("defAttr"))
				{
					// Defence attributes are built with the defence-attribute factory.
					this.defAttr = AttributeChange.CreateDefenceAttribute();
					DataObject[] defAttrs = data.GetFileArray("defAttr");
					if (defAttrs != null)
					{
						for (int i = 0; i < defAttrs.Length; i++)
						{
							if (i < this.defAttr.Length)
							{
								this.defAttr[i].LoadGame(defAttrs[i]);
							}
						}
					}
				}

				// skillbar
				EquipmentLevel level = this.GetEquipmentLevel();
				if (level != null)
				{
					this.abilityLearnPoints = new int[level.equipmentAbility.Length];
					int[] equipmentAbilityLearnPoints = null;
					if (data.Get("abilityLearnPoints", out equipmentAbilityLearnPoints))
					{
						Array.Copy(equipmentAbilityLearnPoints, this.abilityLearnPoints,
							Mathf.Min(equipmentAbilityLearnPoints.Length, this.abilityLearnPoints.Length));
					}
				}
				else
				{
					this.abilityLearnPoints = new int[0];
				}
				// variables
				// level = GetEquipmentLevel() from before
				if (level != null)
				{
					if (level.variableSettings.variableSave)
					{
						DataObject dopart = data.GetFile("variables");
						if (dopart != null)
						{
							this.variableHandler = new VariableHandler(false);
							this.variableHandler.LoadGame(dopart);
							// Saved variables are kept as loaded unless the level asks to reapply
							// its changes on load.
							if (level.variableSettings.variableUseWhenLoading)
							{
								this.InitVariables();
							}
						}
						else
						{
							this.InitVariables();
						}
					}
					else
					{
						this.InitVariables();
					}
					this.RegisterUpdateVariables();
				}
			}
		}

		#endregion
	}
}
