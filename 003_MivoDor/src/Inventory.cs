using System;
using System.Collections.Generic;
using UnityEngine;

namespace MivoDor
{
	public class Inventory : ISaveData, IInventoryExchange
	{
		private IItemBoxInventory itemBox = null;

		private Combatant owner = null;
		private Group group = null;
		private ItemInventory items = null;
		private WeaponInventory weapons = null;
		private ArmorInventory armors = null;
		private CraftingInventory crafting = null;
		private AIBehaviourInventory aiBehaviours = null;
		private AIRulesetInventory aiRulesets = null;
		
		private Notify changedHandler = null;
		private InventoryChanged contentChangedHandler = null;

		private float lastTimestamp = -1;
		private bool useAddType = true;

		///<summary>
		///Event, that gets fired, when the inventory changed.
		///</summary>
		public event Notify Changed
		{
			add
			{
				changedHandler += value;
			}
			remove
			{
				changedHandler -= value;
			}
		}

		///<summary>
		///Event, that gets fired, when the inventory has changed some content.
		///</summary>
		public event InventoryChanged ContentChanged
		{
			add
			{
				contentChangedHandler += value;
			}
			remove
			{
				contentChangedHandler -= value;
			}
		}

		private Dictionary<int, int> money = new Dictionary<int, int>();

		// occupied space
		private float occupiedSpace = 0;
		// max space
		private float totalSpace = 0;

		public bool showNotifications = false;
		
		///<summary>
		///Constructor.
		///</summary>
		public Inventory()
		{
			
		}
		
		///<summary>
		///Constructor.
		///</summary>
		///<param name='itemBox'>
		///Item box for this inventory.
		///</param>
		public Inventory(IItemBoxInventory itemBox)
		{
			this.itemBox = itemBox;
			// Called with a space of 0 only to set totalSpace, and the fullness effects for an
			// owner, from the current limit.
			CheckSpace(0, false);
		}
		
		///<summary>
		///Constructor.
		///</summary>
		///<param name='combatant'>
		///Combatant, that owns this invetory.
		///</param>
		public Inventory(Combatant combatant)
		{
			this.owner = combatant;
			CheckSpace(0, false);
		}
		
		///<summary>
		///Constructor.
		///</summary>
		///<param name='g'>
		///Group, that uses this inventory instance.
		///</param>
		public Inventory(Group g)
		{
			this.group = g;
			CheckSpace(0, false);
		}
		
		///<summary>
		///Clears this inventory.
		///</summary>
		public void Clear()
		{
			lastTimestamp = -1;
			money.Clear();
			
			// The fields are checked directly, so Clear never creates sub-inventories that were
			// not already there.
			if(items != null)
			{
				Items.Clear();
			}
			
			if(weapons != null)
			{
				Weapons.Clear();
			}
			
			if(armors != null)
			{
				Armors.Clear();
			}
			
			if(crafting != null)
			{
				crafting.Clear();
			}

			if(aiBehaviours != null)
			{
				aiBehaviours.Clear();
			}

			if(aiRulesets != null)
			{
				aiRulesets.Clear();
			}

			occupiedSpace = 0;
			totalSpace = 0;
		}
		
		///<summary>
		///Gets or sets if the add type is used.
		///</summary>
		public bool UseAddType
		{
			get
			{
				return this.useAddType;
			}
			set
			{
				this.useAddType = value;
			}
		}

		///<summary>
		///The total count of all items in the inventory.
		///</summary>
		public int Count
		{
			get
			{
				int count = 0;
				
				if(items != null)
				{
					count += this.Items.Count;
				}
				
				if(weapons != null)
				{
					count += this.Weapons.Count;
				}
				
				if(armors != null)
				{
					count += this.Armors.Count;
				}
				
				if(crafting != null)
				{
					count += this.Crafting.Count;
				}

				if(aiBehaviours != null)
				{
					count += this.AIBehaviours.Count;
				}

				if(aiRulesets != null)
				{
					count += this.AIRulesets.Count;
				}

				return count;
			}
		}
		
		///<summary>
		///Gets or sets the last timestamp.
		///</summary>
		public float LastTimestamp
		{
			get
			{
				return this.lastTimestamp;
			}
			set
			{
				this.lastTimestamp = value;
			}
		}

		///<summary>
		///Sets the timestamp for the shortcut.
		///</summary>
		///<param name='shortcut'>
		///The shortcut to set.
		///</param>
		public void SetTimestamp(ITimestamp shortcut)
		{
			// add one time-value, so entries, that are new added, are after older entries.
			float addedTime = ORK.Game.GameTime;
			if(addedTime <= this.lastTimestamp)
			{
				// Spreads entries added within the same game time apart by 0.01, so each new
				// timestamp stays strictly above the last. Example: if lastTimestamp is 12.5 and
				// GameTime is 12.5, the entry gets 12.51.
				addedTime = this.lastTimestamp + 0.01f;
			}
			this.lastTimestamp = addedTime;
			shortcut.Timestamp = addedTime;
		}

		///<summary>
		///Gets the Content owning this inventory.
		///</summary>
		///<returns>
		///The Content, or null.
		///</returns>
		public IContentSimple GetContent()
		{
			if(itemBox != null)
			{
				return this.itemBox.Content;
			}
			else if(owner != null)
			{
				return this.owner;
			}
			else if(group != null)
			{
				// A group inventory is reported as owned by the group's leader, which can be null.
				return this.group.Leader;
			}
			
			return null;
		}
		
		///<summary>
		///Gets the Combatant owning this inventory.
		///</summary>
		///<returns>
		///The Combatant, or null.
		///</returns>
		public Combatant GetOwner()
		{
			if(owner != null)
			{
				return this.owner;
			}
			else if(group != null)
			{
				return this.group.Leader;
			}
			
			return null;
		}

		///<summary>
		///Gets the Combatant owning this inventory.
		///</summary>
		public Combatant Owner
		{
			get
			{
				return this.owner;
			}
		}

		///<summary>
		///Gets the Group owning this inventory.
		///</summary>
		public Group Group
		{
			get
			{
				return this.group;
			}
		}

		///<summary>
		///Gets if the inventory has any owners.
		///</summary>
		public bool HasOwners
		{
			get
			{
				return this.owner != null || this.group != null;
			}
		}

		///<summary>
		///Determines if this inventory is part of the player's possessions.
		///</summary>
		///<returns>
		///True, if player owned.
		///</returns>
		public bool IsPlayerOwned()
		{
			return (this.owner != null && this.owner.Group == ORK.Game.ActiveGroup) 
				|| (this.group != null && this.group == ORK.Game.ActiveGroup);
		}

		private bool markFireChanged = false;

		/// <summary>
		/// Fires the changed event.
		/// </summary>
		public void FireChanged()
		{
			// The events fire once per marked change. For inventories with owners this call is
			// made from elsewhere, which lets several changes collect before the events go out.
			if(this.markFireChanged)
			{
				this.markFireChanged = false;
				if(changedHandler != null)
				{
					changedHandler();
				}
				
				if(this.owner != null)
				{
					this.owner.FireInventoryChanged();
				}
				else if(this.group != null)
				{
					List<Combatant> combatants = this.group.GetGroup();
					for(int i = 0; i < combatants.Count; i++)
					{
						combatants[i].FireInventoryChanged();
					}
				}
			}
		}
		
		///<summary>
		///Checks the data collections of the inventory for changed data.
		///</summary>
		///<param name='checkItems'>
		///Check items.
		///</param>
		///<param name='checkWeapons'>
		///Check weapons.
		///</param>
		///<param name='checkArmors'>
		///Check armors.
		///</param>
		///<param name='checkAIBehaviours'>
		///Check AIBehaviours.
		///</param>
		///<param name='checkAIRulesets'>
		///Check AIRulesets.
		///</param>
		///<param name='checkCraftingRecipes'>
		///Check crafting recipes.
		///</param>
		public void CheckDataChanged(bool checkItems, bool checkWeapons, bool checkArmors, 
			bool checkAIBehaviours, bool checkAIRulesets, bool checkCraftingRecipes)
		{
			if(checkItems)
			{
				this.Items.CheckDataChanged();
			}
			
			if(checkWeapons)
			{
				this.Weapons.CheckDataChanged();
			}
			
			if(checkArmors)
			{
				this.Armors.CheckDataChanged();
			}

			if(checkAIBehaviours)
			{
				this.AIBehaviours.CheckDataChanged();
			}

			if(checkAIRulesets)
			{
				this.AIRulesets.CheckDataChanged();
			}
			
			if(checkCraftingRecipes)
			{
				this.Crafting.CheckDataChanged();
			}
		}

		/// <summary>
		/// Marks the inventory for fire changed.
		/// </summary>
		public void MarkFireChanged()
		{
			this.markFireChanged = true;
			// Inventories without a combatant or group are never refreshed from elsewhere, so the
			// events fire at once.
			if(!this.HasOwners)
			{
				this.FireChanged();
			}
		}

		/// <summary>
		/// Fires the changed.
		/// </summary>
		/// <param name="type">Type.</param>
		/// <param name="id">Identifier.</param>
		/// <param name="level">Level.</param>
		/// <param name="quantity">Quantity.</param>
		/// <param name="shortcut">Shortcut.</param>
		/// <param name="showNotification">If set to <c>true</c> show notification.</param>
		/// <param name="showConsole">If set to <c>true</c> show console.</param>
		public void FireChanged(ItemDropType type, int id, int level, int quantity, 
			IInventoryShortcut shortcut, bool showNotification, bool showConsole)
		{
			if(this.contentChangedHandler != null)
			{
				this.contentChangedHandler(this, type, id, level, quantity, shortcut, 
					showNotification, showConsole);
			}
			// The content event always fires at once. The general changed event fires later for
			// inventories with owners.
			this.markFireChanged = true;
			if(!this.HasOwners)
			{
				this.FireChanged();
			}
		}

		/// <summary>
		/// Automatically adds the shortcut to the shortcut collection of owner and group.
		/// </summary>
		/// <param name="shortcut">Shortcut.</param>
		public void AutoAddShortcut(IShortcut shortcut)
		{
			if(owner != null)
			{
				owner.Shortcuts.AutoAdd(owner, shortcut);
				owner.Group.Shortcuts.AutoAdd(owner, shortcut);
			}
			else if(group != null)
			{
				List<Combatant> combatants = group.GetGroup();
				for(int i = 0; i < combatants.Count; i++)
				{
					combatants[i].Shortcuts.AutoAdd(combatants[i], shortcut);
					combatants[i].Group.Shortcuts.AutoAdd(combatants[i], shortcut);
				}
			}
		}
		
		///<summary>
		///collection for items.
		///</summary>
		public ItemInventory Items
		{
			get
			{
				if(items == null)
				{
					items = new ItemInventory(this);
				}
				return items;
			}
		}
		
		///<summary>
		///collection for weapons.
		///</summary>
		public WeaponInventory Weapons
		{
			get
			{
				if(weapons == null)
				{
					weapons = new WeaponInventory(this);
				}
				return weapons;
			}
		}
		
		///<summary>
		///collection for armors.
		///</summary>
		public ArmorInventory Armors
		{
			get
			{
				if(armors == null)
				{
					armors = new ArmorInventory(this);
				}
				return armors;
			}
		}
		
		///<summary>
		///collection for crafting recipes.
		///</summary>
		public CraftingInventory Crafting
		{
			get
			{
				if(crafting == null)
				{
					crafting = new CraftingInventory(this);
				}
				return crafting;
			}
		}

		///<summary>
		///collection for AIBehaviours.
		///</summary>
		public AIBehaviourInventory AIBehaviours
		{
			get
			{
				if(aiBehaviours == null)
				{
					aiBehaviours = new AIBehaviourInventory(this);
				}
				return aiBehaviours;
			}
		}

		///<summary>
		///collection for AIRulesets.
		///</summary>
		public AIRulesetInventory AIRulesets
		{
			get
			{
				if(aiRulesets == null)
				{
					aiRulesets = new AIRulesetInventory(this);
				}
				return aiRulesets;
			}
		}

		///<summary>
		///Gets the count of all currency values.
		///</summary>
		public int MoneyCount
		{
			get
			{
				int count = 0;
				foreach(KeyValuePair<int, int> pair in this.money)
				{
					count += pair.Value;
				}
				return count;
			}
		}
		
		///<summary>
		///Returns true, if the whole inventory is empty.
		///</summary>
		public bool IsEmpty
		{
			get
			{
				// Reading these properties creates empty sub-inventories that were not there
				// before.
				return this.Items.IsEmpty && this.Weapons.IsEmpty && this.Armors.IsEmpty 
					&& this.AIBehaviours.IsEmpty && this.AIRulesets.IsEmpty 
					&& this.Crafting.IsEmpty && this.MoneyCount == 0;
			}
		}

		///<summary>
		///Gets the occupied space.
		///</summary>
		public float Space
		{
			get
			{
				return this.occupiedSpace;
			}
		}

		///<summary>
		///Gets the total space.
		///</summary>
		public float TotalSpace
		{
			get
			{
				return this.totalSpace;
			}
		}

		///<summary>
		///Gets true, if the inventory is full.
		///</summary>
		public bool Full
		{
			get
			{
				// Also true when both values are 0, as after Clear or when no limit is set.
				return this.occupiedSpace >= this.totalSpace;
			}
		}

		///<summary>
		///Gets if the inventory has any limits.
		///</summary>
		public bool HasLimit
		{
			get
			{
				// The global limit applies only to inventories with a combatant or group. Item
				// boxes use their own setting.
				return (ORK.InventorySettings.limit && this.HasOwners) 
					|| (this.itemBox != null && this.itemBox.UseSpaceLimit);
			}
		}

		///<summary>
		///Determines if the given item can be collected.
		///</summary>
		///<param name='item'>
		///The item to collect(MoneyShortcut, ItemShortcut or EquipShortcut).
		///</param>
		///<param name='quantity'>
		///The quantity of the item.
		///</param>
		public bool CanCollect(IShortcut item, int quantity)
		{
			if(item != null)
			{
				// -1 means the shortcut's own quantity is used.
				if(quantity == -1)
				{
					quantity = item.Quantity;
				}
				
				if(item is ShopWrapperShortcut)
				{
					item = ((ShopWrapperShortcut)item).Shortcut;
				}
				
				if(item is AIBehaviourShortcut || item is AIRulesetShortcut || item is CraftingRecipeShortcut)
				{
					return true;
				}
				else if(item is MoneyShortcut)
				{
					return this.GetAllowedQuantity(item, quantity) >= quantity;
				}
				else if(item is ItemShortcut)
				{
					// Both the space check and the quantity limit must pass. CheckSpace is called
					// with add false, so it only tests and does not reserve the space.
					return this.CheckSpace(((ItemShortcut)item).GetOccupiedSpace(quantity), false) 
						&& this.GetAllowedQuantity(item, quantity) >= quantity;
				}
				else if(item is EquipShortcut)
				{
					EquipShortcut equipShortcut = (EquipShortcut)item;
					if(equipShortcut.IsType(EquipSet.Weapon))
					{
						return this.CheckSpace(equipShortcut.GetOccupiedSpace(quantity), false) 
							&& this.GetAllowedQuantity(item, quantity) >= quantity;
					}
					else if(((EquipShortcut)item).IsType(EquipSet.Armor))
					{
						return this.CheckSpace(equipShortcut.GetOccupiedSpace(quantity), false) 
							&& this.GetAllowedQuantity(item, quantity) >= quantity;
					}
				}
			}
			
			return false;
		}
		
		///<summary>
		///Checks the quantity of the shortcut for inventory limitations.
		///</summary>
		///<param name='shortcut'>
		///The item.
		///</param>
		public void CheckQuantity(IShortcut shortcut)
		{
			if(shortcut != null)
			{
				int allowedCount = this.GetAllowedCount(shortcut);
				// A negative allowedCount means no limit, so the quantity is only cut when a real
				// limit is below it.
				if(allowedCount >= 0 && shortcut.Quantity > allowedCount)
				{
					shortcut.Quantity = allowedCount;
				}
			}
		}

		///<summary>
		///Gets the allowed amount of the item.
		///</summary>
		///<param name='shortcut'>
		///Shortcut.
		///</param>
		///<param name='quantity'>
		///Quantity.
		///</param>
		public int GetAllowedQuantity(IShortcut shortcut, int quantity)
		{
			if(quantity == -1 && shortcut != null)
			{
				quantity = shortcut.Quantity;
			}

			int allowedCount = GetAllowedCount(shortcut);
			if(allowedCount >= 0 && quantity > allowedCount)
			{
				return allowedCount;
			}
			return quantity;
		}

		///<summary>
		///Increases the occupied space.
		///</summary>
		///<param name='shortcut'>
		///The item.
		///</param>
		public void AddOccupiedSpace(IInventoryShortcut shortcut)
		{
			this.occupiedSpace += shortcut.GetOccupiedSpace(shortcut.Quantity);
		}
		
		/// <summary>
		/// Determines if the maximum of the inventory space can be exceeded by the given space.
		/// </summary>
		/// <returns>
		/// True, if space left.
		/// </returns>
		/// <param name='space'>
		/// The space.
		/// </param>
		/// <param name='add'>
		/// If the space should be added to the inventory.
		/// </param>
		public bool CheckSpace(float space, bool add)
		{
			bool allowed = true;
			if(this.HasLimit)
			{
				// totalSpace is worked out again on every call, because the owner's limit or the
				// group's membership can change between calls.
				this.totalSpace = 0;
				if(this.owner != null)
				{
					this.totalSpace = this.owner.GetInventoryLimit();
					if(this.occupiedSpace + space > this.totalSpace)
					{
						// An add that overflows the limit is refused only when blockAdd is set.
						// Removals (space <= 0) always pass, so space can still be freed when the
						// inventory is over its limit.
						allowed = (space <= 0 || !ORK.InventorySettings.blockAdd);
					}
					
					if(allowed && add)
					{
						this.occupiedSpace += space;
						this.owner.UI.MarkChangeInventory();
					}
					
					if(ORK.InventorySettings.fullCast.Length != 0)
					{
						// This divides by totalSpace, which is 0 when the owner reports no limit.
						// The float division then gives Infinity or NaN rather than an exception.
						float fullPercent = this.occupiedSpace/this.totalSpace * 100;
						bool matched = false;
						// Goes from the last threshold to the first. The first threshold reached
						// gets its effect added and every other threshold's effect is removed, so
						// only one fullness effect is active at a time. Example: with thresholds
						// at 50 and 80 percent and fullPercent at 85, the 80 effect is added and
						// the 50 effect is removed.
						for(int i = ORK.InventorySettings.fullCast.Length - 1; i >= 0; i--)
						{
							if(!matched && fullPercent >= ORK.InventorySettings.fullCast[i].percent)
							{
								matched = true;
								this.owner.Status.Effects.Add(ORK.InventorySettings.fullCast[i].effectID, 
									this.owner, null, false, false, this);
							}
							else
							{
								this.owner.Status.Effects.Remove(ORK.InventorySettings.fullCast[i].effectID, 
									false, false, this);
							}
						}
					}
				}
				else if(this.group != null)
				{
					List<Combatant> combatants = this.group.GetGroup();
					// With limitOnlyLeader set, only the leader's limit counts. Otherwise the
					// limits of all members are added up. Example: members with limits 20 and 30
					// give a totalSpace of 50.
					if(ORK.InventorySettings.limitOnlyLeader)
					{
						if(this.group.Leader != null)
						{
							this.totalSpace = this.group.Leader.GetInventoryLimit();
						}
					}
					else
					{
						for(int i = 0; i < combatants.Count; i++)
						{
							if(combatants[i] != null)
							{
								this.totalSpace += combatants[i].GetInventoryLimit();
							}
						}
					}
					
					if(this.occupiedSpace + space > this.totalSpace)
					{
						allowed = (space <= 0 || !ORK.InventorySettings.blockAdd);
					}
					
					if(allowed && add)
					{
						this.occupiedSpace += space;
						for(int i = 0; i < combatants.Count; i++)
						{
							if(combatants[i] != null)
							{
								combatants[i].UI.MarkChangeInventory();
							}
						}
					}
					
					if(ORK.InventorySettings.fullCast.Length != 0)
					{
						float fullPercent = this.occupiedSpace/this.totalSpace * 100;
						bool matched = false;
						for(int i = ORK.InventorySettings.fullCast.Length - 1; i >= 0; i--)
						{
							// addEffect is decided once per threshold, before the member loop, so
							// every member gets the same effect set. matched is only set after all
							// members have been updated.
							bool addEffect = !matched && fullPercent >= ORK.InventorySettings.fullCast[i].percent;
							for(int j = 0; j < combatants.Count; j++)
							{
								if(combatants[j] != null)
								{
									if(addEffect)
									{
										combatants[j].Status.Effects.Add(ORK.InventorySettings.fullCast[i].effectID, 
											combatants[j], null, false, false, this);
									}
									else
									{
										combatants[j].Status.Effects.Remove(ORK.InventorySettings.fullCast[i].effectID, 
											false, false, this);
									}
								}
							}
							if(addEffect)
							{
								matched = true;
							}
						}
					}
				}
				else if(this.itemBox != null)
				{
					this.totalSpace = this.itemBox.GetInventoryLimit();
					if(this.occupiedSpace + space > this.totalSpace)
					{
						// Item boxes ignore blockAdd. An add that overflows an item box is always
						// refused, and only removals pass.
						allowed = (space <= 0);
					}
					
					if(allowed && add)
					{
						this.occupiedSpace += space;
					}
				}
			}
			else if(add)
			{
				this.occupiedSpace += space;
			}
			
			return allowed;
		}

		///<summary>
		///Returns the shortcut of the given type and GUID.
		///</summary>
		///<param name='type'>
		///Type of the inventory shortcut.
		///</param>
		///<param name='guid'>
		///GUID the item.
		///</param>
		public IShortcut Get(ItemDropType type, string guid)
		{
			if(type == ItemDropType.Item)
			{
				return this.Items.Get(guid);
			}
			else if(ItemDropType.Weapon == type)
			{
				return this.Weapons.Get(guid);
			}
			else if(ItemDropType.Armor == type)
			{
				return this.Armors.Get(guid);
			}
			else if(ItemDropType.CraftingRecipe == type)
			{
				return this.Crafting.Get(guid);
			}
			else if(ItemDropType.AIBehaviour == type)
			{
				return this.AIBehaviours.Get(guid);
			}
			else if(ItemDropType.AIRuleset == type)
			{
				return this.AIRulesets.Get(guid);
			}
			
			return null;
		}
		
		///<summary>
		///Gets a list of all items in the inventory.
		///</summary>
		///<param name='addMoney'>
		///Adds the money shortcuts.
		///</param>
		///<param name='addEmptyMoney'>
		///Adds empty money shortcuts.
		///</param>
		///<param name='addItems'>
		///Adds items.
		///</param>
		///<param name='addWeapons'>
		///Adds weapons.
		///</param>
		///<param name='addCraftingRecipes'>
		///Adds crafting recipes.
		///</param>
		///<param name='typeID'>
		///ItemType ID.
		///</param>
		///<param name='checkParent'>
		///Check parent type.
		///</param>
		///<param name='list'>
		///List of shortcuts.
		///</param>
		public void GetAll(bool addMoney, bool addEmptyMoney, bool addItems, 
			bool addWeapons, bool addArmor, bool addAIBehaviours, bool addAIRulesets, bool addCraftingRecipes, 
			int typeID, bool checkParent, ref List<IShortcut> list)
		{
			if(addMoney)
			{
				foreach(KeyValuePair<int, int> pair in this.money)
				{
					if((addEmptyMoney || pair.Value > 0) 
							&& (typeID == -1 || ORK.Currencies.Get(pair.Key).itemType == typeID 
								|| (checkParent && ORK.ItemTypes.Get(ORK.Currencies.Get(pair.Key).itemType)
										.IsSubTypeOf(typeID))))
					{
						list.Add(new MoneyShortcut(pair.Key, pair.Value));
					}
				}
			}
			
			if(addItems)
			{
				this.Items.GetByItemType(typeID, checkParent, ref list);
			}
			
			if(addWeapons)
			{
				this.Weapons.GetByItemType(typeID, checkParent, ref list);
			}
			
			if(addArmor)
			{
				this.Armors.GetByItemType(typeID, checkParent, ref list);
			}

			if(addAIBehaviours)
			{
				this.AIBehaviours.GetByItemType(typeID, checkParent, ref list);
			}

			if(addAIRulesets)
			{
				this.AIRulesets.GetByItemType(typeID, checkParent, ref list);
			}
			
			if(addCraftingRecipes)
			{
				this.Crafting.GetByItemType(typeID, checkParent, ref list);
			}
		}
		
		///<summary>
		///Gets a list of all inventory shortcuts in the inventory.
		///</summary>
		///<param name='addMoney'>
		///Adds the money shortcuts.
		///</param>
		///<param name='addEmptyMoney'>
		///Adds empty money shortcuts.
		///</param>
		///<param name='addItems'>
		///Adds items.
		///</param>
		///<param name='addWeapons'>
		///Adds weapons.
		///</param>
		///<param name='addCraftingRecipes'>
		///Adds crafting recipes.
		///</param>
		///<param name='typeID'>
		///ItemType ID.
		///</param>
		///<param name='checkParent'>
		///Check parent type.
		///</param>
		///<param name='list'>
		///List of shortcuts.
		///</param>
		public void GetAll(bool addMoney, bool addEmptyMoney, bool addItems, bool addWeapons, 
			bool addArmors, bool addAIBehaviours, bool addAIRulesets, bool addCraftingRecipes,
			int typeID, bool checkParent, ref List<IInventoryShortcut> list)
		{
			if(addMoney)
			{
				foreach(KeyValuePair<int, int> pair in this.money)
				{
					if((addEmptyMoney || pair.Value > 0) 
							&& (typeID == -1 || ORK.Currencies.Get(pair.Key).itemType == typeID 
								|| (checkParent && ORK.ItemTypes.Get(ORK.Currencies.Get(pair.Key).itemType)
										.IsSubTypeOf(typeID))))
					{
						list.Add(new MoneyShortcut(pair.Key, pair.Value));
					}
				}
			}
			
			if(addItems)
			{
				this.Items.GetByItemType(typeID, checkParent, ref list);
			}
			
			if(addWeapons)
			{
				this.Weapons.GetByItemType(typeID, checkParent, ref list);
			}
			
			if(addArmors)
			{
				this.Armors.GetByItemType(typeID, checkParent, ref list);
			}

			if(addAIBehaviours)
			{
				this.AIBehaviours.GetByItemType(typeID, checkParent, ref list);
			}

			if(addAIRulesets)
			{
				this.AIRulesets.GetByItemType(typeID, checkParent, ref list);
			}
			
			if(addCraftingRecipes)
			{
				this.Crafting.GetByItemType(typeID, checkParent, ref list);
			}
		}

		///<summary>
		///Adds the inventory content to the inventory.
		///</summary>
		///<param name='inventory'>
		///The other inventory.
		///</param>
		public void Add(Inventory inventory)
		{
			if(inventory != null)
			{
				foreach(KeyValuePair<int, int> pair in inventory.money)
				{
					// Money comes in through the access layer without notifications or console
					// output, but still follows the currency limits, so anything above a limit is
					// lost.
					this.AddMoneyAccess(pair.Key, pair.Value, false, false);
				}
				
				if(inventory.items != null)
				{
					this.Items.Add(inventory.items);
				}
				
				if(inventory.weapons != null)
				{
					this.Weapons.Add(inventory.weapons);
				}
				
				if(inventory.armors != null)
				{
					this.Armors.Add(inventory.armors);
				}

				if(inventory.aiBehaviours != null)
				{
					this.AIBehaviours.Add(inventory.aiBehaviours);
				}

				if(inventory.aiRulesets != null)
				{
					this.AIRulesets.Add(inventory.aiRulesets);
				}
				
				if(inventory.crafting != null)
				{
					this.Crafting.Add(inventory.crafting);
				}

				// The source inventory is always emptied afterwards, even when the limits on this
				// side did not take everything.
				inventory.Clear();
			}
		}
		
		///<summary>
		///Adds ItemGian to the inventory.
		///</summary>
		///<param name='list'>
		///List of gained items.
		///</param>
		///<param name='showNotification'>
		///Show notification.
		///</param>
		///<param name='showConsole'>
		///Show console.
		///</param>
		public void Add(ItemGain[] list, bool showNotification, bool showConsole)
		{
			for(int i = 0; i < list.Length; i++)
			{
				list[i].Add(this, true, showNotification, showConsole);
			}
		}

		///<summary>
		///Add the items in the list to the inventory.
		///</summary>
		///<param name='list'>
		///List of shortcuts(MoneyShortcut, ItemShortcut or WeaponShortcut).
		///</param>
		///<param name='showNotification'>
		///Show notification.
		///</param>
		///<param name='showConsole'>
		///Show console.
		///</param>
		public void Add(List<IShortcut> list, bool showNotification, bool showConsole)
		{
			for(int i = 0; i < list.Count; i++)
			{
				this.AddAccess(list[i], showNotification, showConsole, true);
			}
		}

		/// <summary>
		/// Adds the shortcut to the inventory.
		/// </summary>
		/// <param name="item">The Shortcut.</param>
		/// <param name="showNotification">If set to <c>true</c> show notification.</param>
		/// <param name="showConsole">If set to <c>true</c> show console.</param>
		/// <param name="markNewContent">If set to <c>true</c> mark new content.</param>
		public bool AddAccess(IShortcut item, bool showNotification, bool showConsole, 
			bool markNewContent)
		{
			return ORK.Access.Inventory.Add(this, item, showNotification, showConsole, 
				markNewContent);
		}
		
		///<summary>
		///Adds one item to the inventory.
		///</summary>
		///<param name='item'>
		///The Shortcut.
		///</param>
		///<param name='showNotification'>
		///Show notification.
		///</param>
		///<param name='showConsole'>
		///Show console.
		///</param>
		public bool Add(IShortcut item, bool showNotification, bool showConsole, 
			bool markNewContent)
		{
			if(item is ShopWrapperShortcut)
			{
				item = ((ShopWrapperShortcut)item).Shortcut;
			}
			if(item is MoneyShortcut)
			{
				this.AddMoney(item.ID, item.Quantity, showNotification, showConsole);
				return true;
			}
			else if(item is ItemShortcut)
			{
				return this.Items.Add((ItemShortcut)item, showNotification, showConsole, 
					markNewContent);
			}
			else if(item is EquipShortcut)
			{
				EquipShortcut equipShortcut = (EquipShortcut)item;
				if(equipShortcut.IsType(EquipSet.Weapon))
				{
					return this.Weapons.Add(equipShortcut, showNotification, showConsole, 
						markNewContent);
				}
				else if(equipShortcut.IsType(EquipSet.Armor))
				{
					return this.Armors.Add(equipShortcut, showNotification, showConsole, 
						markNewContent);
				}
			}
			else if(item is AIBehaviourShortcut)
			{
				this.AIBehaviours.Add((AIBehaviourShortcut)item, showNotification, showConsole, 
					markNewContent);
				return true;
			}
			else if(item is AIRulesetShortcut)
			{
				this.AIRulesets.Add((AIRulesetShortcut)item, showNotification, showConsole, 
					markNewContent);
				return true;
			}
			else if(item is CraftingRecipeShortcut)
			{
				this.Crafting.Add((CraftingRecipeShortcut)item, showNotification, showConsole, 
					markNewContent);
				return true;
			}
			
			return false;
		}
		
		///<summary>
		///Removes the items in the list from the inventory.
		///</summary>
		///<param name='list'>
		///List of shortcuts(MoneyShortcut, ItemShortcut or WeaponShortcut).
		///</param>
		///<param name='showNotification'>
		///Show notification.
		///</param>
		///<param name='showConsole'>
		///Show console.
		///</param>
		public void Remove(List<IShortcut> list, bool showNotification, bool showConsole)
		{
			for(int i = 0; i < list.Count; i++)
			{
				this.RemoveAccess(list[i], -1, showNotification, showConsole);
			}
		}
		
		/// <summary>
		/// Removes the shortcut from the inventory.
		/// </summary>
		/// <param name="item">The Shortcut.</param>
		/// <param name="quantity">The quantity of the item.</param>
		/// <param name="showNotification">If set to <c>true</c> show notification.</param>
		/// <param name="showConsole">If set to <c>true</c> show console.</param>
		public void RemoveAccess(IShortcut item, int quantity, bool showNotification, bool showConsole)
		{
			ORK.Access.Inventory.Remove(this, item, quantity, showNotification, showConsole);
		}

		///<summary>
		///Removes on item from the inventory.
		///</summary>
		///<param name='item'>
		///The Shortcut.
		///</param>
		///<param name='quantity'>
		///The quantity of the item.
		///</param>
		///<param name='showNotification'>
		///Show notification.
		///</param>
		///<param name='showConsole'>
		///Show console.
		///</param>
		public void Remove(IShortcut item, int quantity, bool showNotification, bool showConsole)
		{
			if(item is ShopWrapperShortcut)
			{
				item = ((ShopWrapperShortcut)item).Shortcut;
			}
			
			if(quantity == -1)
			{
				quantity = item.Quantity;
			}
			
			if(item is MoneyShortcut)
			{
				this.SubMoney(item.ID, quantity, showNotification, showConsole);
			}
			else if(item is ItemShortcut)
			{
				this.Items.Remove((ItemShortcut)item, quantity, showNotification, showConsole);
			}
			else if(item is EquipShortcut)
			{
				EquipShortcut equipShortcut = (EquipShortcut)item;
				if(equipShortcut.IsType(EquipSet.Weapon))
				{
					this.Weapons.Remove(equipShortcut, quantity, showNotification, showConsole);
				}
				else if(equipShortcut.IsType(EquipSet.Armor))
				{
					this.Armors.Remove(equipShortcut, quantity, showNotification, showConsole);
				}
			}
			else if(item is AIBehaviourShortcut)
			{
				this.AIBehaviours.Remove((AIBehaviourShortcut)item, quantity, showNotification, 
					showConsole);
			}
			else if(item is AIRulesetShortcut)
			{
				this.AIRulesets.Remove((AIRulesetShortcut)item, quantity, showNotification, 
					showConsole);
			}
			else if(item is CraftingRecipeShortcut)
			{
				this.Crafting.Remove((CraftingRecipeShortcut)item, quantity, showNotification, 
					showConsole);
			}
		}
		
		///<summary>
		///Drops the items that are removed from the inventory.
		///</summary>
		///<param name='list'>
		///List of shortcuts(MoneyShortcut, ItemShortcut or WeaponShortcut).
		///</param>
		///<param name='showNotification'>
		///Show notification.
		///</param>
		///<param name='showConsole'>
		///Show console.
		///</param>
		public void Drop(List<IShortcut> list, bool showNotification, bool showConsole)
		{
			for(int i = 0; i < list.Count; i++)
			{
				this.DropAccess(list[i], -1, showNotification, showConsole);
			}
		}

		/// <summary>
		/// Drops the shortcut that is removed from the inventory.
		/// </summary>
		/// <param name="item">The Shortcut.</param>
		/// <param name="quantity">The quantity of the item.</param>
		/// <param name="showNotification">If set to <c>true</c> show notification.</param>
		/// <param name="showConsole">If set to <c>true</c> show console.</param>
		public void DropAccess(IShortcut item, int quantity, bool showNotification, 
			bool showConsole)
		{
			ORK.Access.Inventory.Drop(this, item, quantity, showNotification, showConsole);
		}

		///<summary>
		///Drops the item that is removed from the inventory.
		///</summary>
		///<param name='item'>
		///ItemShortcut or WeaponShortcut that get dropped.
		///</param>
		///<param name='quantity'>
		///The quantity of the dropped item.
		///</param>
		///<param name='showNotification'>
		///Show notification.
		///</param>
		///<param name='showConsole'>
		///Show console.
		///</param>
		public void Drop(IShortcut item, int quantity, bool showNotification, bool showConsole)
		{
			// item.Quantity is read here before the null check below, so a null item with a
			// quantity of -1 throws.
			if(quantity == -1)
			{
				quantity = item.Quantity;
			}
			if(item != null)
			{
				if(this.owner != null)
				{
					// An owner's inventory removes the items first and only drops a copy if the
					// owner has a GameObject. Without one, the items are removed and nothing is
					// dropped in the scene.
					int heldBefore = this.GetCount(item);
					this.RemoveAccess(item, quantity, showNotification, showConsole);
					int removed = heldBefore - this.GetCount(item);
					if(removed > 0 && this.owner.GameObject != null)
					{
						ORK.Game.Scene.Drop(item.GetCopy(removed), this.owner.GameObject.transform.position, 
							(ORK.InventorySettings.dropUseRotation?this.owner.GameObject.transform.eulerAngles:Vector3.zero), 
							(ORK.InventorySettings.dropDespawnInventory ? 
								ORK.InventorySettings.dropDespawnInventoryTime.GetValue(this.owner, this.owner) : 
								-1));
					}
				}
				else if(this.group != null)
				{
					List<Combatant> combatants = this.group.GetGroup();
					for(int i = 0; i < combatants.Count; i++)
					{
						if(combatants[i] != null && combatants[i].GameObject != null)
						{
							// A group inventory checks that it holds enough before removing, so a
							// short stock drops nothing instead of creating items.
							if(this.Has(item, quantity))
							{
								this.RemoveAccess(item, quantity, showNotification, showConsole);
								ORK.Game.Scene.Drop(item.GetCopy(quantity), combatants[i].GameObject.transform.position, 
									(ORK.InventorySettings.dropUseRotation?combatants[i].GameObject.transform.eulerAngles:Vector3.zero), 
									(ORK.InventorySettings.dropDespawnInventory ? 
										ORK.InventorySettings.dropDespawnInventoryTime.GetValue(combatants[i], combatants[i]) : 
										-1));
							}
							// The drop happens only at the first member that has a GameObject. The
							// loop stops at that member even when the inventory holds too little
							// to drop.
							break;
						}
					}
				}
			}
		}

		///<summary>
		///Determines if the items of the ItemGain list are in the inventory.
		///</summary>
		///<param name='list'>
		///ItemGian list.
		///</param>
		public bool Has(ItemGain[] list)
		{
			Combatant owner = this.GetOwner();
			for(int i = 0; i < list.Length; i++)
			{
				// Entries that fail their chance roll are not required, so the result can differ
				// between calls.
				if(list[i].CheckChance(owner, owner) && !list[i].Has(this))
				{
					return false;
				}
			}
			return true;
		}
		
		///<summary>
		///Determines whether the item shortcut is in the inventory.
		///</summary>
		///<returns>
		///True, if the item is in the inventory.
		///</returns>
		///<param name='item'>
		///Shortcut(MoneyShortcut, ItemShortcut or EquipShortcut) to check.
		///</param>
		public bool Has(IShortcut item)
		{
			return this.Has(item, -1);
		}
		
		///<summary>
		///Determines whether the shortcuts are in the inventory.
		///</summary>
		///<returns>
		///True, if the shortcuts are in the inventory.
		///</returns>
		///<param name='list'>
		///List of Shortcuts(MoneyShortcut, ItemShortcut or EquipShortcut) to check.
		///</param>
		public bool Has(List<IShortcut> list)
		{
			for(int i = 0; i < list.Count; i++)
			{
				if(!this.Has(list[i], -1))
				{
					return false;
				}
			}
			return true;
		}
		
		///<summary>
		///Determines whether the item shortcut is in the inventory. (no reference)
		///</summary>
		///<returns>
		///True, if the item is in the inventory.
		///</returns>
		///<param name='item'>
		///Shortcut(MoneyShortcut, ItemShortcut or EquipShortcut) to check.
		///</param>
		///<param name='quantity'>
		///Quantity of the item.
		///</param>
		public bool Has(IShortcut item, int quantity)
		{
			if(quantity == -1)
			{
				quantity = item.Quantity;
			}
			
			if(item is MoneyShortcut)
			{
				return this.HasEnoughMoney(item.ID, quantity);
			}
			else if(item is ItemShortcut)
			{
				return this.Items.Contains(item.ID, quantity);
			}
			else if(item is EquipShortcut)
			{
				EquipShortcut equipShortcut = (EquipShortcut)item;
				// Never true here, because -1 was already replaced with the item's quantity above.
				if(quantity == -1)
				{
					quantity = equipShortcut.Quantity;
				}
				if(EquipSet.Weapon == equipShortcut.Type)
				{
					return this.Weapons.HasEquip(equipShortcut.ID, equipShortcut.Level, quantity);
				}
				else if(EquipSet.Armor == equipShortcut.Type)
				{
					return this.Armors.HasEquip(equipShortcut.ID, equipShortcut.Level, quantity);
				}
			}
			else if(item is AIBehaviourShortcut)
			{
				return this.AIBehaviours.Contains(item.ID, quantity);
			}
			else if(item is AIRulesetShortcut)
			{
				return this.AIRulesets.Contains(item.ID, quantity);
			}
			else if(item is CraftingRecipeShortcut)
			{
				return this.Crafting.Contains(item.ID, quantity);
			}
			
			return false;
		}
		
		///<summary>
		///Gets the amount of items.
		///</summary>
		///<returns>
		///The amount of items.
		///</returns>
		///<param name='item'>
		///The ItemGain.
		///</param>
		public int GetCount(ItemGain item)
		{
			if(item.IsCurrency())
			{
				return this.GetMoney(item.id);
			}
			else if(item.IsItem())
			{
				return this.Items.GetCount(item.id);
			}
			else if(item.IsWeapon())
			{
				return this.Weapons.GetCount(item.id);
			}
			else if(item.IsArmor())
			{
				return this.Armors.GetCount(item.id);
			}
			else if(item.IsAIBehaviour())
			{
				return this.AIBehaviours.GetCount(item.id);
			}
			else if(item.IsAIRuleset())
			{
				return this.AIRulesets.GetCount(item.id);
			}
			else if(item.IsCraftingRecipe())
			{
				return this.Crafting.GetCount(item.id);
			}			
			
			return 0;
		}

		///<summary>
		///Gets the amount of the shortcut.
		///</summary>
		///<returns>
		///The amount of items.
		///</returns>
		///<param name='item'>
		///The shortcut(MoneyShortcut, ItemShortcut or EquipShortcut).
		///</param>
		public int GetCount(IShortcut item)
		{
			if(item is ShopWrapperShortcut)
			{
				item = ((ShopWrapperShortcut)item).Shortcut;
			}
			if(item is MoneyShortcut)
			{
				return this.GetMoney(item.ID);
			}
			else if(item is ItemShortcut)
			{
				return this.Items.GetCount(item.ID);
			}
			else if(item is EquipShortcut && ((EquipShortcut)item).IsType(EquipSet.Weapon))
			{
				return this.Weapons.GetCount(item.ID);
			}
			else if(item is EquipShortcut && ((EquipShortcut)item).IsType(EquipSet.Armor))
			{
				return this.Armors.GetCount(item.ID);
			}
			else if(item is AIBehaviourShortcut)
			{
				return this.AIBehaviours.GetCount(item.ID);
			}
			else if(item is AIRulesetShortcut)
			{
				return this.AIRulesets.GetCount(item.ID);
			}
			else if(item is CraftingRecipeShortcut)
			{
				return this.Crafting.GetCount(item.ID);
			}
			
			return 0;
		}
		
		///<summary>
		///Gets the allowed amount of items.
		///</summary>
		///<returns>
		///The allowed amount of items. Returns -1 if not limited.
		///</returns>
		///<param name='shortcut'>
		///The shortcut(MoneyShortcut, ItemShortcut or EquipShortcut).
		///</param>
		public int GetAllowedCount(IShortcut shortcut)
		{
			if(shortcut is ShopWrapperShortcut)
			{
				shortcut = ((ShopWrapperShortcut)shortcut).Shortcut;
			}
			if(shortcut is AIBehaviourShortcut || shortcut is AIRulesetShortcut 
				|| shortcut is CraftingRecipeShortcut)
			{
				// AI parts and recipes have no quantity limit.
				return -1;
			}
			else if(shortcut is MoneyShortcut)
			{
				MoneyShortcut money = (MoneyShortcut)shortcut;
				int moneyLimit = money.Setting.GetQuantityLimit(this.GetOwner());
				// A money limit of 0 or less means no limit (-1). Otherwise the result is the room
				// left, never below 0. Example: a limit of 100 with 70 held gives 30.
				return moneyLimit > 0 ? Mathf.Max(moneyLimit - GetMoney(money.ID), 0) : -1;
			}
			else if(shortcut is ItemShortcut)
			{
				ItemShortcut item = (ItemShortcut)shortcut;
				// Free space only limits the quantity when adds that overflow are blocked.
				// Otherwise the overflow is allowed and only fullness effects follow.
				int inventoryCount = this.HasLimit && ORK.InventorySettings.blockAdd 
					? item.GetQuantityForSpace(this.totalSpace - this.occupiedSpace) : -1;
				int itemCount = this.Items.GetAllowedCount(shortcut.ID, item.Setting.QuantityLimit);
				// -1 means no limit from that source. If both sources limit, the smaller one wins.
				// Example: room in space for 4 and a quantity cap of 10 gives 4.
				return inventoryCount >= 0 ? (itemCount >= 0 ? Mathf.Min(inventoryCount, itemCount) : inventoryCount) : itemCount;
			}
			else if(shortcut is EquipShortcut)
			{
				EquipShortcut equip = (EquipShortcut)shortcut;
				int inventoryCount = this.HasLimit && ORK.InventorySettings.blockAdd 
					? equip.GetQuantityForSpace(this.totalSpace - this.occupiedSpace) : -1;
				int equipCount = 0;
				if(equip.IsType(EquipSet.Weapon))
				{
					equipCount = this.Weapons.GetAllowedCount(shortcut.ID, equip.Setting.QuantityLimit);
				}
				else if(equip.IsType(EquipSet.Armor))
				{
					equipCount = this.Armors.GetAllowedCount(shortcut.ID, equip.Setting.QuantityLimit);
				}
				return inventoryCount >= 0 ? (equipCount >= 0 ? Mathf.Min(inventoryCount, equipCount) : inventoryCount) : equipCount;
			}
			
			// Any other shortcut type, including null, gets 0, meaning nothing is allowed.
			return 0;
		}

		/// <summary>
		/// Gets a list of stealable items.
		/// </summary>
		/// <returns>The list.</returns>
		/// <param name="addItems">If set to <c>true</c> add items.</param>
		/// <param name="addWeapons">If set to <c>true</c> add weapons.</param>
		/// <param name="addArmors">If set to <c>true</c> add armors.</param>
		public List<IInventoryShortcut> GetStealable(bool addItems, bool addWeapons, bool addArmors)
		{
			var list = new List<IInventoryShortcut>();

			if(addItems)
			{
				this.Items.GetStealable(ref list);
			}
			
			if(addWeapons)
			{
				this.Weapons.GetStealable(ref list);
			}
			
			if(addArmors)
			{
				this.Armors.GetStealable(ref list);
			}
			
			return list;
		}

		///<summary>
		///Determines if the inventory has any sellable items.
		///</summary>
		///<returns>
		///True, if any sellable items are in the inventory list.
		///</returns>
		///<param name='addItems'>
		///Adds items.
		///</param>
		///<param name='addWeapons'>
		///Adds weapons.
		///</param>
		///<param name='addArmors'>
		///Adds armors.
		///</param>
		///<param name='addAIBehaviours'>
		///Adds AIBehaviours.
		///</param>
		///<param name='addAIRulesets'>
		///Adds AIRulesets.
		///</param>
		///<param name='addCraftingRecipes'>
		///Adds crafting recipes.
		///</param>
		///<param name='itemTypes'>
		///Sellable item types.
		///</param>
		public bool HasSellable(bool addItems, bool addWeapons, bool addArmors, bool addAIBehaviours,
			bool addAIRulesets, bool addCraftingRecipes, List<int> itemTypes)
		{
			if(addItems && this.Items.HasSellable(itemTypes))
			{
				return true;
			}
			if(addWeapons && this.Weapons.HasSellable(itemTypes))
			{
				return true;
			}
			if(addArmors && this.Armors.HasSellable(itemTypes))
			{
				return true;
			}

			if(addAIBehaviours && this.AIBehaviours.HasSellable(itemTypes))
			{
				return true;
			}

			if(addAIRulesets && this.AIRulesets.HasSellable(itemTypes))
			{
				return true;
			}

			if(addCraftingRecipes && this.Crafting.HasSellable(itemTypes))
			{
				return true;
			}
			
			return false;
		}
		
		///<summary>
		///Get a list of sellable items.
		///</summary>
		///<returns>
		///The list of sellable items.
		///</returns>
		///<param name='list'>
		///List of shortcuts.
		///</param>
		///<param name='addItems'>
		///Adds items.
		///</param>
		///<param name='addWeapons'>
		///Adds weapons.
		///</param>
		///<param name='addArmors'>
		///Adds armors.
		///</param>
		///<param name='addAIBehaviours'>
		///Adds AIBehaviours.
		///</param>
		///<param name='addAIRulesets'>
		///Adds AIRulesets.
		///</param>
		///<param name='addCraftingRecipes'>
		///Adds crafting recipes.
		///</param>
		///<param name='itemTypes'>
		///Sellable item types.
		///</param>
		public void GetSellable(ref List<ShopWrapperShortcut> list, bool addItems, bool addWeapons, bool addArmors,
			bool addAIBehaviours, bool addAIRulesets, bool addCraftingRecipes, List<int> itemTypes)
		{
			if(addItems)
			{
				this.Items.GetSellable(ref list, itemTypes);
			}
			
			if(addWeapons)
			{
				this.Weapons.GetSellable(ref list, itemTypes);
			}
			
			if(addArmors)
			{
				this.Armors.GetSellable(ref list, itemTypes);
			}

			if(addAIBehaviours)
			{
				this.AIBehaviours.GetSellable(ref list, itemTypes);
			}

			if(addAIRulesets)
			{
				this.AIRulesets.GetSellable(ref list, itemTypes);
			}

			if(addCraftingRecipes)
			{
				this.Crafting.GetSellable(ref list, itemTypes);
			}
		}

		///<summary>
		///Removes all items with the given item type ID.
		///</summary>
		///<param name='typeID'>
		///Type ID.
		///</param>
		///<param name='removeSubTypes'>
		///Removes sub types too.
		///</param>
		///<param name='removeMoney'>
		///Removes money.
		///</param>
		///<param name='removeItems'>
		///Removes items.
		///</param>
		///<param name='removeWeapons'>
		///Removes weapons.
		///</param>
		///<param name='removeArmor'>
		///Removes armors.
		///</param>
		///<param name='showNotification'>
		///Show notification.
		///</param>
		///<param name='showConsole'>
		///Show console.
		///</param>
		public void RemoveItemType(int typeID, bool removeSubTypes, 
			bool removeMoney, bool removeItems, bool removeWeapons, bool removeArmor,
			bool showNotification, bool showConsole)
		{
			if(removeMoney)
			{
				List<int> remove = new List<int>();
				foreach(KeyValuePair<int, int> pair in this.money)
				{
					ItemType currencyItemType = ORK.ItemTypes.Get(ORK.Currencies.Get(pair.Key).itemType);
					if(currencyItemType.RealID == typeID 
							|| (removeSubTypes && currencyItemType.IsSubTypeOf(typeID)))
					{
						remove.Add(pair.Key);
					}
				}
				for(int i = 0; i < remove.Count; i++)
				{
					this.SetMoneyAccess(remove[i], 0, showNotification, showConsole);
				}
			}
			
			if(removeItems)
			{
				this.Items.RemoveItemType(typeID, removeSubTypes, showNotification, showConsole);
			}
			
			if(removeWeapons)
			{
				this.Weapons.RemoveItemType(typeID, removeSubTypes, showNotification, showConsole);
			}
			
			if(removeArmor)
			{
				this.Armors.RemoveItemType(typeID, removeSubTypes, showNotification, showConsole);
			}
		}

		///<summary>
		///Gets the item types.
		///</summary>
		///<param name='parentType'>
		///Parent type.
		///</param>
		///<param name='list'>
		///List.
		///</param>
		///<param name='onlySellable'>
		///Only sellable items.
		///</param>
		///<param name='addMoney'>
		///Adds money.
		///</param>
		///<param name='addEmptyMoney'>
		///Adds empty money.
		///</param>
		///<param name='addItems'>
		///Adds items.
		///</param>
		///<param name='addWeapons'>
		///Adds weapons.
		///</param>
		///<param name='addArmors'>
		///Adds armors.
		///</param>
		///<param name='addAIBehaviours'>
		///Adds AIBehaviours.
		///</param>
		///<param name='addAIRulesets'>
		///Adds AIRulesets.
		///</param>
		///<param name='addCraftingRecipes'>
		///Adds crafting recipes.
		///</param>
		public void GetItemTypes(int parentType, ref List<int> list, bool onlySellable, bool addMoney, bool addEmptyMoney,
			bool addItems, bool addWeapons, bool addArmor, bool addAIBehaviours,
			bool addAIRulesets, bool addCraftingRecipes)
		{
			// Currencies are never sellable, so money is left out when onlySellable is set.
			if(addMoney && !onlySellable)
			{
				foreach(KeyValuePair<int, int> pair in this.money)
				{
					if(addEmptyMoney || pair.Value > 0)
					{
						ORK.ItemTypes.Get(ORK.Currencies.Get(pair.Key).itemType)
							.AddTypeToList(parentType, ref list);
					}
				}
			}
			if(addItems)
			{
				this.Items.GetItemTypes(parentType, ref list, onlySellable);
			}
			if(addWeapons)
			{
				this.Weapons.GetItemTypes(parentType, ref list, onlySellable);
			}
			if(addArmor)
			{
				this.Armors.GetItemTypes(parentType, ref list, onlySellable);
			}
			if(addAIBehaviours)
			{
				this.AIBehaviours.GetItemTypes(parentType, ref list, onlySellable);
			}
			if(addAIRulesets)
			{
				this.AIRulesets.GetItemTypes(parentType, ref list, onlySellable);
			}
			if(addCraftingRecipes)
			{
				this.Crafting.GetItemTypes(parentType, ref list, onlySellable);
			}
		}

		///<summary>
		///Determines if the inventory has new types.
		///</summary>
		///<returns>
		///True, if new type is found.
		///</returns>
		///<param name='checkParent'>
		///Check the parent types.
		///</param>
		///<param name='types'>
		///Types in the list.
		///</param>
		///<param name='onlySellable'>
		///Only sellable.
		///</param>
		///<param name='addItems'>
		///Adds items.
		///</param>
		///<param name='addWeapons'>
		///Adds weapons.
		///</param>
		///<param name='addArmor'>
		///Adds armors.
		///</param>
		///<param name='addAIBehaviours'>
		///Adds AIBehaviours.
		///</param>
		///<param name='addAIRulesets'>
		///Adds AIRulesets.
		///</param>
		///<param name='addCraftingRecipes'>
		///Adds crafting recipes.
		///</param>
		public bool HasNewItemTypes(bool checkParent, List<int> types, bool onlySellable,
			bool addItems, bool addWeapons, bool addArmor, bool addAIBehaviours,
			bool addAIRulesets, bool addCraftingRecipes)
		{
			// Stops at the first sub-inventory that reports a new type.
			if((addItems && this.Items.HasNewItemTypes(checkParent, types, onlySellable))
				|| (addWeapons && this.Weapons.HasNewItemTypes(checkParent, types, onlySellable))
				|| (addArmor && this.Armors.HasNewItemTypes(checkParent, types, onlySellable))
				|| (addAIBehaviours && this.AIBehaviours.HasNewItemTypes(checkParent, types, onlySellable))
				|| (addAIRulesets && this.AIRulesets.HasNewItemTypes(checkParent, types, onlySellable))
				|| (addCraftingRecipes && this.Crafting.HasNewItemTypes(checkParent, types, onlySellable)))
			{
				return true;
			}
			
			return false;
		}

		///<summary>
		///Determines if the inventory has the specified item type.
		///</summary>
		///<returns>
		///True, if type is found.
		///</returns>
		///<param name='checkParent'>
		///Check the parent type.
		///</param>
		///<param name='typeID'>
		///Type ID.
		///</param>
		///<param name='onlySellable'>
		///Only sellable.
		///</param>
		///<param name='addMoney'>
		///Adds money.
		///</param>
		///<param name='addEmptyMoney'>
		///Adds empty money.
		///</param>
		///<param name='addItems'>
		///Adds items.
		///</param>
		///<param name='addWeapons'>
		///Adds weapons.
		///</param>
		///<param name='addArmor'>
		///Adds armors.
		///</param>
		///<param name='addAIBehaviours'>
		///Adds AIBehaviours.
		///</param>
		///<param name='addAIRulesets'>
		///Adds AIRulesets.
		///</param>
		///<param name='addCraftingRecipes'>
		///Adds crafting recipes.
		///</param>
		///<param name='checkNewContent'>
		///Check only new content.
		///</param>
		public bool HasItemType(bool checkParent, int typeID, bool onlySellable,bool addMoney, bool addEmptyMoney,
			bool addItems, bool addWeapons, bool addArmor, bool addAIBehaviours, bool addAIRulesets, 
			bool addCraftingRecipes, bool checkNewContent)
		{
			if((addItems && this.Items.HasItemType(checkParent, typeID, onlySellable, checkNewContent))
				|| (addWeapons && this.Weapons.HasItemType(checkParent, typeID, onlySellable, checkNewContent))
				|| (addArmor && this.Armors.HasItemType(checkParent, typeID, onlySellable, checkNewContent))
				|| (addAIBehaviours && this.AIBehaviours.HasItemType(checkParent, typeID, onlySellable, checkNewContent))
				|| (addAIRulesets && this.AIRulesets.HasItemType(checkParent, typeID, onlySellable, checkNewContent))
				|| (addCraftingRecipes && this.Crafting.HasItemType(checkParent, typeID, onlySellable, checkNewContent)))
			{
				return true;
			}
			// Money has no "new" state, so it is skipped when only new content is checked.
			if(addMoney && !checkNewContent)
			{
				foreach(KeyValuePair<int, int> pair in this.money)
				{
					if((addEmptyMoney || pair.Value > 0) 
							&& (typeID == -1 || ORK.Currencies.Get(pair.Key).itemType == typeID 
								|| (checkParent && ORK.ItemTypes.Get(ORK.Currencies.Get(pair.Key).itemType)
										.IsSubTypeOf(typeID))))
					{
						return true;
					}
				}
			}
			
			return false;
		}
		
		///<summary>
		///Checks the limitations of the currencies.
		///</summary>
		public void CheckMoneyQuantityLimits()
		{
			Combatant owner = this.GetOwner();
			for(int i = 0; i < ORK.Currencies.Count; i++)
			{
				if(this.money.ContainsKey(i))
				{
					Currency currency = ORK.Currencies.Get(i);
					int quantityLimit = currency.GetQuantityLimit(owner);
					// Only currencies that already have an entry are checked. A negative limit
					// means no limit.
					if(quantityLimit >= 0 && this.money[i] > quantityLimit)
					{
						this.money[i] = quantityLimit;
					}
				}
			}
		}

		///<summary>
		///Gets the MoneyShortcut.
		///</summary>
		///<param name='id'>
		///Getting the currency with the ID
		///</param>
		public MoneyShortcut GetMoneyShortcut(int id)
		{
			return new MoneyShortcut(id, this.GetMoney(id));
		}
		
		///<summary>
		///Returns the money with the given id.
		///</summary>
		public int GetMoney(int id)
		{
			if(this.money.ContainsKey(id))
			{
				return this.money[id];
			}
			else
			{
				return 0;
			}
		}

		/// <summary>
		/// Sets the amount of money with the given ID.
		/// </summary>
		/// <param name="id">Identifier.</param>
		/// <param name="quantity">Quantity.</param>
		/// <param name="showNotification">If set to <c>true</c> show notification.</param>
		/// <param name="showConsole">If set to <c>true</c> show console.</param>
		public void SetMoneyAccess(int id, int quantity, bool showNotification, 
			bool showConsole)
		{
			ORK.Access.Inventory.SetMoney(this, id, quantity, showNotification, showConsole);
		}
		
		///<summary>
		///Sets the amount of money with the given ID.
		///</summary>
		///<param name='id'>
		///Identifier.
		///</param>
		///<param name='quantity'>
		///Quantity.
		///</param>
		///<param name='showNotification'>
		///Show notification.
		///</param>
		///<param name='showConsole'>
		///Show console.
		///</param>
		public void SetMoney(int id, int quantity, bool showNotification, bool showConsole)
		{
			int oldValue = 0;
			if(money.ContainsKey(id))
			{
				oldValue = money[id];
				money[id] = quantity;
			}
			else
			{
				money.Add(id, quantity);
			}
			
			if(money[id] < 0)
			{
				money[id] = 0;
			}
			
			Currency currency = ORK.Currencies.Get(id);
			Combatant owner = this.GetOwner();
			int quantityLimit = currency.GetQuantityLimit(owner);
			if(quantityLimit >= 0 && money[id] > quantityLimit)
			{
				money[id] = quantityLimit;
			}
			// oldValue is reused as the signed change after clamping, so notifications and the
			// event report what actually changed. Example: setting 150 with a limit of 100 from 40
			// reports +60.
			oldValue = money[id] - oldValue;
			
			if(this.showNotifications && showNotification)
			{
				if(oldValue > 0)
				{
					if(currency.ownNotifications)
					{
						// Falls back to the group leader for the notification target, if there
						// is one.
						currency.addedNotification.Show(owner, 
							new MoneyShortcut(id, oldValue), oldValue);
					}
					else
					{
						ORK.InventorySettings.notifications.currencyAdded.Show(owner, 
							new MoneyShortcut(id, oldValue), oldValue);
					}
				}
				else if(oldValue < 0)
				{
					if(currency.ownNotifications)
					{
						currency.removedNotification.Show(owner, 
							new MoneyShortcut(id, -oldValue), -oldValue);
					}
					else
					{
						ORK.InventorySettings.notifications.currencyRemoved.Show(owner, 
							new MoneyShortcut(id, -oldValue), -oldValue);
					}
				}
			}
			
			if(showConsole && ORK.ConsoleSettings.displayInventory && this.IsPlayerOwned())
			{
				if(currency.ownConsoleAdd)
				{
					if(this.owner != null)
					{
						currency.consoleSet.Print(this.owner, currency, currency.FormatQuantity(money[id]));
					}
					else if(this.group != null)
					{
						currency.consoleSet.Print(this.group.GetGroup(), currency, currency.FormatQuantity(money[id]));
					}
				}
				else
				{
					if(this.owner != null)
					{
						ORK.ConsoleSettings.inventorySetCurrency.Print(this.owner, 
							currency, currency.FormatQuantity(money[id]));
					}
					else if(this.group != null)
					{
						ORK.ConsoleSettings.inventorySetCurrency.Print(this.group.GetGroup(), 
							currency, currency.FormatQuantity(money[id]));
					}
				}
			}

			// The change is passed with -1 as the level, because money has no levels.
			this.FireChanged(ItemDropType.Currency, id, -1, oldValue, null, showNotification, showConsole);
		}

		/// <summary>
		/// Determines if the inventory has enough money with the given id.
		/// </summary>
		/// <returns>
		/// True, if enough money is in the inventory.
		/// </returns>
		/// <param name='id'>
		/// Identifier.
		/// </param>
		/// <param name='quantity'>
		/// Quantity.
		/// </param>
		public bool HasEnoughMoney(int id, int quantity)
		{
			// A request of 0 or less always counts as affordable, even for a currency with no
			// entry.
			return quantity <= 0 || (this.money.ContainsKey(id) && this.money[id] >= quantity);
		}

		/// <summary>
		/// Adds money with the given identifier.
		/// </summary>
		/// <param name="id">Identifier.</param>
		/// <param name="quantity">Quantity.</param>
		/// <param name="showNotification">If set to <c>true</c> show notification.</param>
		/// <param name="showConsole">If set to <c>true</c> show console.</param>
		public void AddMoneyAccess(int id, int quantity, bool showNotification, 
			bool showConsole)
		{
			ORK.Access.Inventory.AddMoney(this, id, quantity, showNotification, showConsole);
		}

		///<summary>
		///Adds money with the given id.
		///</summary>
		///<param name='id'>
		///Identifier.
		///</param>
		///<param name='quantity'>
		///Quantity.
		///</param>
		///<param name='showNotification'>
		///Show notification.
		///</param>
		///<param name='showConsole'>
		///Show console.
		///</param>
		public void AddMoney(int id, int quantity, bool showNotification, bool showConsole)
		{
			// A negative add is passed on as a subtraction through the access layer, and a
			// negative sub is handled the same way the other way round.
			if(quantity < 0)
			{
				this.SubMoneyAccess(id, -quantity, showNotification, showConsole);
			}
			else
			{
				bool newEntry = false;
				int oldValue = 0;
				if(money.ContainsKey(id))
				{
					// A currency whose stored value was 0 counts as new, so its shortcut is added
					// automatically again.
					newEntry = money[id] == 0;
					oldValue = money[id];
					money[id] += quantity;
				}
				else
				{
					newEntry = true;
					money.Add(id, quantity);
				}
				
				if(money[id] < 0)
				{
					money[id] = 0;
				}
				
				Currency currency = ORK.Currencies.Get(id);
				Combatant owner = this.GetOwner();
				int quantityLimit = currency.GetQuantityLimit(owner);
				if(quantityLimit >= 0 && money[id] > quantityLimit)
				{
					money[id] = quantityLimit;
				}
				oldValue = money[id] - oldValue;
				MoneyShortcut shortcut = new MoneyShortcut(id, oldValue);
				if(newEntry)
				{
					this.AutoAddShortcut(shortcut);
				}
				
				if(this.showNotifications && showNotification)
				{
					if(oldValue > 0)
					{
						if(currency.ownNotifications)
						{
							currency.addedNotification.Show(owner, shortcut, oldValue);
						}
						else
						{
							ORK.InventorySettings.notifications.currencyAdded.Show(
								owner, shortcut, oldValue);
						}
					}
					else if(oldValue < 0)
					{
						if(currency.ownNotifications)
						{
							currency.removedNotification.Show(owner, shortcut, -oldValue);
						}
						else
						{
							ORK.InventorySettings.notifications.currencyRemoved.Show(
								owner, shortcut, -oldValue);
						}
					}
				}
				
				// The console line shows the requested quantity, not the amount left after the
				// limit was applied.
				if(showConsole && quantity > 0 && ORK.ConsoleSettings.displayInventory 
						&& this.IsPlayerOwned())
				{
					if(currency.ownConsoleAdd)
					{
						if(this.owner != null)
						{
							currency.consoleAdd.Print(this.owner, currency, currency.FormatQuantity(quantity));
						}
						else if(this.group != null)
						{
							currency.consoleAdd.Print(this.group.GetGroup(), currency, currency.FormatQuantity(quantity));
						}
					}
					else
					{
						if(this.owner != null)
						{
							ORK.ConsoleSettings.inventoryAddCurrency.Print(this.owner, 
								currency, currency.FormatQuantity(quantity));
						}
						else if(this.group != null)
						{
							ORK.ConsoleSettings.inventoryAddCurrency.Print(this.group.GetGroup(), 
								currency, currency.FormatQuantity(quantity));
						}
					}
				}

				this.FireChanged(ItemDropType.Currency, id, -1, oldValue, null, showNotification, showConsole);
			}
		}

		/// <summary>
		/// Removes money with the given identifier.
		/// </summary>
		/// <param name="id">Identifier.</param>
		/// <param name="quantity">Quantity.</param>
		/// <param name="showNotification">If set to <c>true</c> show notification.</param>
		/// <param name="showConsole">If set to <c>true</c> show console.</param>
		public void SubMoneyAccess(int id, int quantity, bool showNotification, 
			bool showConsole)
		{
			ORK.Access.Inventory.SubMoney(this, id, quantity, showNotification, showConsole);
		}

		///<summary>
		///Removes money with the given id.
		///</summary>
		///<param name='id'>
		///Identifier.
		///</param>
		///<param name='quantity'>
		///Quantity.
		///</param>
		///<param name='showNotification'>
		///Show notification.
		///</param>
		///<param name='showConsole'>
		///Show console.
		///</param>
		public void SubMoney(int id, int quantity, bool showNotification, bool showConsole)
		{
			if(quantity < 0)
			{
				this.AddMoneyAccess(id, -quantity, showNotification, showConsole);
			}
			else
			{
				int oldValue = 0;
				if(money.ContainsKey(id))
				{
					oldValue = money[id];
					if(money[id] < quantity)
					{
						// Subtracting more than is held takes the value down to 0, and the console
						// then shows only the amount actually taken.
						quantity = money[id];
					}
					money[id] -= quantity;
				}
				else
				{
					// A sub on an unknown currency adds an entry of 0, so the currency shows up
					// later as empty money.
					money.Add(id, 0);
				}
				
				if(money[id] < 0)
				{
					money[id] = 0;
				}
				
				Currency currency = ORK.Currencies.Get(id);
				Combatant owner = this.GetOwner();
				int quantityLimit = currency.GetQuantityLimit(owner);
				if(quantityLimit >= 0 && money[id] > quantityLimit)
				{
					money[id] = quantityLimit;
				}
				oldValue = money[id] - oldValue;
				
				if(this.showNotifications && showNotification)
				{
					if(oldValue > 0)
					{
						if(currency.ownNotifications)
						{
							currency.addedNotification.Show(owner, 
								new MoneyShortcut(id, oldValue), oldValue);
						}
						else
						{
							ORK.InventorySettings.notifications.currencyAdded.Show(
								owner, new MoneyShortcut(id, oldValue), oldValue);
						}
					}
					else if(oldValue < 0)
					{
						if(currency.ownNotifications)
						{
							currency.removedNotification.Show(owner, 
								new MoneyShortcut(id, -oldValue), -oldValue);
						}
						else
						{
							ORK.InventorySettings.notifications.currencyRemoved.Show(
								owner, new MoneyShortcut(id, -oldValue), -oldValue);
						}
					}
				}
				
				if(showConsole && quantity > 0 && ORK.ConsoleSettings.displayInventory 
						&& this.IsPlayerOwned())
				{
					if(currency.ownConsoleRemove)
					{
						if(this.owner != null)
						{
							currency.consoleRemove.Print(this.owner, currency, 
								currency.FormatQuantity(quantity));
						}
						else if(this.group != null)
						{
							currency.consoleRemove.Print(this.group.GetGroup(), currency, 
								currency.FormatQuantity(quantity));
						}
					}
					else
					{
						if(this.owner != null)
						{
							ORK.ConsoleSettings.inventoryRemoveCurrency.Print(this.owner, 
								currency, currency.FormatQuantity(quantity));
						}
						else if(this.group != null)
						{
							ORK.ConsoleSettings.inventoryRemoveCurrency.Print(this.group.GetGroup(), 
								currency, currency.FormatQuantity(quantity));
						}
					}
				}

				this.FireChanged(ItemDropType.Currency, id, -1, oldValue, null, showNotification, showConsole);
			}
		}

		///<summary>
		///Gets the amount of equipped weapons.
		///</summary>
		///<returns>
		///The amount.
		///</returns>
		///<param name='id'>
		///The weapon ID.
		///</param>
		public int GetEquippedWeaponCount(int id)
		{
			int count = 0;
			if(this.owner != null)
			{
				for(int e = 0; e < ORK.EquipmentParts.Count; e++)
				{
					// Every equipment part is checked, so a weapon equipped in several parts is
					// counted once per part.
					if(this.owner.Equipment[e].Equipped 
						&& this.owner.Equipment[e].Equipment.IsType(EquipSet.Weapon)
						&& this.owner.Equipment[e].Equipment.ID == id)
					{
						count++;
					}
				}
			}
			else if(this.group != null)
			{
				List<Combatant> combatants = this.group.GetGroup();
				for(int i = 0; i < combatants.Count; i++)
				{
					if(combatants[i] != null)
					{
						for(int e = 0; e < ORK.EquipmentParts.Count; e++)
						{
							if(combatants[i].Equipment[e].Equipped 
								&& combatants[i].Equipment[e].Equipment.IsType(EquipSet.Weapon)
								&& combatants[i].Equipment[e].Equipment.ID == id)
							{
								count++;
							}
						}
					}
				}
			}
			return count;
		}
		
		///<summary>
		///Gets the amount of equipped armors.
		///</summary>
		///<returns>
		///The amount.
		///</returns>
		///<param name='id'>
		///The armor ID.
		///</param>
		public int GetEquippedArmorCount(int id)
		{
			int count = 0;
			if(this.owner != null)
			{
				for(int e = 0; e < ORK.EquipmentParts.Count; e++)
				{
					if(this.owner.Equipment[e].Equipped 
						&& this.owner.Equipment[e].Equipment.IsType(EquipSet.Armor)
						&& this.owner.Equipment[e].Equipment.ID == id)
					{
						count++;
					}
				}
			}
			else if(this.group != null)
			{
				List<Combatant> combatants = this.group.GetGroup();
				for(int i = 0; i < combatants.Count; i++)
				{
					if(combatants[i] != null)
					{
						for(int e = 0; e < ORK.EquipmentParts.Count; e++)
						{
							if(combatants[i].Equipment[e].Equipped 
								&& combatants[i].Equipment[e].Equipment.IsType(EquipSet.Armor)
								&& combatants[i].Equipment[e].Equipment.ID == id)
							{
								count++;
							}
						}
					}
				}
			}
			return count;
		}
		
		///<summary>
		///Returns the best fitting EquipShortcut in the inventory.
		///</summary>
		///<param name='equip'>
		///EquipShortcut to compare.
		///</param>
		public EquipShortcut GetEquipment(EquipShortcut equip)
		{
			if(equip.IsType(EquipSet.Weapon))
			{
				return (EquipShortcut)this.Weapons.Get(equip);
			}
			else if(equip.IsType(EquipSet.Armor))
			{
				return (EquipShortcut)this.Armors.Get(equip);
			}
			return null;
		}

		/// <summary>
		/// Gets equipment in the inventory by the equipment part ID.
		/// </summary>
		/// <returns>The list of EquipShortcut.</returns>
		/// <param name="partID">Part ID.</param>
		/// <param name="weapons">If set to <c>true</c> weapons.</param>
		/// <param name="armors">If set to <c>true</c> armors.</param>
		public List<EquipShortcut> GetEquipmentByPart(int partID, bool weapons, bool armors)
		{
			List<EquipShortcut> list = new List<EquipShortcut>();
			if(weapons)
			{
				this.Weapons.GetByEquipmentPart(partID, ref list);
			}
			if(armors)
			{
				this.Armors.GetByEquipmentPart(partID, ref list);
			}
			return list;
		}
		
		///<summary>
		///Determines whether this inventory has any equipment(weapons/armors).
		///</summary>
		public bool HasEquipment()
		{
			return !this.Weapons.IsEmpty || !this.Armors.IsEmpty;
		}

		///<summary>
		///Determines whether this inventory has any equipped equipment(weapons/armors).
		///</summary>
		public bool HasEquippedEquipment()
		{
			if(this.owner != null)
			{
				for(int e = 0; e < ORK.EquipmentParts.Count; e++)
				{
					if(this.owner.Equipment[e].Equipped)
					{
						return true;
					}
				}
			}
			else if(this.group != null)
			{
				List<Combatant> combatants = this.group.GetGroup();
				for(int i = 0; i < combatants.Count; i++)
				{
					if(combatants[i] != null)
					{
						for(int e = 0; e < ORK.EquipmentParts.Count; e++)
						{
							if(combatants[i].Equipment[e].Equipped)
							{
								return true;
							}
						}
					}
				}
			}
			return false;
		}
		
		
		///<summary>
		///Saves the inventory.
		///</summary>
		public DataObject SaveGame()
		{
			DataObject data = new DataObject();
			data.Set("lastTimestamp", this.lastTimestamp);
			
			if(this.crafting != null)
			{
				// The crafting list is cleared before saving, so it is never written to the save.
				this.crafting.ClearCraftingList(false);
			}
			
			if(ORK.SaveGameMenu.saveMoney)
			{
				Dictionary<string, int> list = new Dictionary<string, int>();
				foreach(KeyValuePair<int, int> pair in this.money)
				{
					// Currency IDs are stored as string keys and turned back into numbers with
					// int.Parse on load. Unknown IDs are skipped on load.
					list.Add(""+pair.Key, pair.Value);
				}
				DataObject moneyData = new DataObject();
				moneyData.SetData<int>(list, typeof(int));
				data.Set("money", moneyData);
			}
			
			if(ORK.SaveGameMenu.saveRecipes && this.crafting != null)
			{
				data.Set<DataObject>("crafting", this.crafting.SaveGame());
			}
			if(ORK.SaveGameMenu.aiBehaviours && this.aiBehaviours != null)
			{
				data.Set<DataObject>("aiBehaviours", this.aiBehaviours.SaveGame());
			}
			if(ORK.SaveGameMenu.aiRulesets && this.aiRulesets != null)
			{
				data.Set<DataObject>("aiRulesets", this.aiRulesets.SaveGame());
			}
			if(ORK.SaveGameMenu.saveItems && this.items != null)
			{
				data.Set<DataObject>("items", this.items.SaveGame());
			}
			if(ORK.SaveGameMenu.saveWeapons && this.weapons != null)
			{
				data.Set<DataObject>("weapons", this.weapons.SaveGame());
			}
			if(ORK.SaveGameMenu.saveArmors && this.armors != null)
			{
				data.Set<DataObject>("armors", this.armors.SaveGame());
			}
			return data;
		}
		
		///<summary>
		///Loads the inventory.
		///</summary>
		///<param name='data'>
		///The saved DataObject.
		///</param>
		public void LoadGame(DataObject data)
		{
			// Clear runs first, so settings that are not loaded leave those parts empty rather
			// than holding old content.
			this.Clear();
			if(data != null)
			{
				data.Get("lastTimestamp", ref this.lastTimestamp);
				if(ORK.SaveGameMenu.saveMoney)
				{
					DataObject moneyData = data.GetFile("money");
					if(moneyData != null)
					{
						Dictionary<string, int> list = moneyData.GetData<int>(typeof(int));
						if(list != null && list.Count > 0)
						{
							foreach(KeyValuePair<string, int> pair in list)
							{
								int id = int.Parse(pair.Key);
								if(id >= 0 && id < ORK.Currencies.Count)
								{
									this.money.Add(id, pair.Value);
								}
							}
						}
					}
				}
				if(ORK.SaveGameMenu.saveRecipes)
				{
					DataObject dataCrafting = data.GetFile("crafting");
					if(dataCrafting != null)
					{
						this.Crafting.LoadGame(dataCrafting);
					}
				}
				// A save with one combined "aiCollection" entry feeds both AI parts from it. Newer
				// saves use separate entries.
				if(data.Contains<DataObject>("aiCollection") && (ORK.SaveGameMenu.aiBehaviours || ORK.SaveGameMenu.aiRulesets))
				{
					DataObject aiCollectionData = data.GetFile("aiCollection");
					if(aiCollectionData != null)
					{
						this.AIBehaviours.LoadGame(aiCollectionData);
						this.AIRulesets.LoadGame(aiCollectionData);
					}
				}
				else
				{
					if(ORK.SaveGameMenu.aiBehaviours)
					{
						DataObject dataAIBehaviours = data.GetFile("aiBehaviours");
						if(dataAIBehaviours != null)
						{
							this.AIBehaviours.LoadGame(dataAIBehaviours);
						}
					}
					if(ORK.SaveGameMenu.aiRulesets)
					{
						DataObject dataAIRulesets = data.GetFile("aiRulesets");
						if(dataAIRulesets != null)
						{
							this.AIRulesets.LoadGame(dataAIRulesets);
						}
					}
				}
				if(ORK.SaveGameMenu.saveItems)
				{
					DataObject dataItems = data.GetFile("items");
					if(dataItems != null)
					{
						this.Items.LoadGame(dataItems);
					}
					else
					{
						// When the single "items" entry is missing, the older "itemList" array
						// format is read instead. Weapons and armours do the same below.
						this.Items.UpdateLoadGame(data.GetFileArray("itemList"));
					}
				}
				if(ORK.SaveGameMenu.saveWeapons)
				{
					DataObject dataWeapons = data.GetFile("weapons");
					if(dataWeapons != null)
					{
						this.Weapons.LoadGame(dataWeapons);
					}
					else
					{
						this.Weapons.UpdateLoadGame(data.GetFileArray("weaponList"));
					}
				}
				if(ORK.SaveGameMenu.saveArmors)
				{
					DataObject dataArmors = data.GetFile("armors");
					if(dataArmors != null)
					{
						this.Armors.LoadGame(dataArmors);
					}
					else
					{
						this.Armors.UpdateLoadGame(data.GetFileArray("armorList"));
					}
				}
			}
		}
	}
}
