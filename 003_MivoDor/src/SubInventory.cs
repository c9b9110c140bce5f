using UnityEngine;
using System;
using System.Collections.Generic;

namespace MivoDor
{
	/// <summary>
	/// Sub inventory object.
	/// Holds the items of a single inventory type (items, weapons or armors).
	/// </summary>
	public class SubInventory : ISaveData
	{
		// inventory
		private Inventory inventory;
		// type
		private SubInventoryType type;
		
		// items
		private List<IInventoryShortcut> itemList = new List<IInventoryShortcut>();

		private List<int> itemType = new List<int>();
		private List<int> newItemType = new List<int>();

		private List<int> addedItems = new List<int>();
		
		private bool dataChanged = false;

		/// <summary>
		/// Creates a new inventory object.
		/// </summary>
		/// <param name="inventory">The owner of the inventory.</param>
		/// <param name="type">Inventory type.</param>
		public SubInventory (Inventory inventory, SubInventoryType type)
		{
			this.inventory = inventory;
			this.type = type;
		}
		
		/// <summary>
		/// Clears the whole inventory.
		/// </summary>
		public void Clear ()
		{
			this.itemList.Clear ();
			this.addedItems.Clear ();

			this.itemType.Clear ();
			this.newItemType.Clear ();

			this.dataChanged = true;
		}

		/// <summary>
		/// Gets a value indicating whether this SubInventory is empty.
		/// </summary>
		/// <value><c>true</c> if this SubInventory is empty; otherwise, <c>false</c>.</value>
		public bool IsEmpty
		{
			get
			{
				return this.itemList.Count == 0;
			}
		}

		
		/// <summary>
		/// Checks if the inventory changed and needs to inform listeners.
		/// </summary>
		public void CheckDataChanged ()
		{
			// check changed
			if (this.dataChanged)
			{
				// Only listeners are notified here. dataChanged stays set until UpdateLists clears
				// it.
				this.inventory.MarkFireChanged ();
			}
		}

		/// <summary>
		/// Marks the the SubInventory as changed and needes an update.
		/// </summary>
		/// <param name="fireChanged">If set to <c>true</c> fire changed.</param>
		public void MarkDataChanged (bool fireChanged)
		{
			this.dataChanged = true;
			if (fireChanged)
			{
				this.inventory.MarkFireChanged ();
			}
		}

		/// <summary>
		/// Updates the item type lists manually.
		/// </summary>
		public void UpdateLists ()
		{
			// itemType and newItemType are rebuilt only when dataChanged is set. Any change to
			// itemList must set that flag, or the type queries return stale data.
			if (this.dataChanged)
			{
				// recreate list
				this.itemType.Clear ();
				this.newItemType.Clear ();

				for (int i = 0; i < this.itemList.Count; ++i)
				{
					// Each type ID is stored once. newItemType lists the types that have at least
					// one stack still marked as new.
					if (!this.itemType.Contains (this.itemList [i].TypeID))
					{
						this.itemType.Add (this.itemList [i].TypeID); 
					}
					if (this.itemList [i].IsNewContent && 
					    !this.newItemType.Contains (this.itemList [i].TypeID))
					{
						this.newItemType.Add (this.itemList [i].TypeID); 
					}
				}
				this.dataChanged = false;
			}
		}
		
		/// <summary>
		/// Creates a fresh shortcut object.
		/// </summary>
		/// <returns>The shortcut.</returns>
		private IInventoryShortcut CreateItemInstance ()
		{
			if (type == SubInventoryType.Item)
			{
				return new ItemShortcut ();
			}
			else if (type == SubInventoryType.Weapon
			         || type == SubInventoryType.Armor)
			{
				return new EquipShortcut ();
			}
			return null;
		}


		/// <summary>
		/// Adds the content of an item type to a list.
		/// </summary>
		/// <param name="typeID">Item type.</param>
		/// <param name="checkParent">If set to <c>true</c> check parent.</param>
		/// <param name="list">List.</param>
		public void GetContent (int typeID, bool checkParent, ref List<IShortcut> list)
		{
			this.UpdateLists ();

			for (int i = 0; i < this.itemList.Count; ++i)
			{
				// A typeID of -1 matches every stack. With checkParent set, stacks whose type is a
				// subtype of typeID also match.
				if ((typeID == -1 
				     || this.itemList [i].TypeID == typeID)
				    || 
				    (checkParent
				     && ORK.ItemTypes.Get (this.itemList [i].TypeID).IsSubTypeOf (typeID)))
				{
					list.Add (this.itemList [i]);
				}
			}
		}

		/// <summary>
		/// Adds the content of an item type to a list.
		/// </summary>
		/// <param name="typeID">Item type.</param>
		/// <param name="checkParent">If set to <c>true</c> check parent.</param>
		/// <param name="list">List.</param>
		public void GetContent (int typeID, bool checkParent, ref List<IInventoryShortcut> list)
		{
			this.UpdateLists ();
			
			for (int i = 0; i < this.itemList.Count; ++i)
			{
				if ((typeID == -1 
				     || this.itemList [i].TypeID == typeID)
				    || 
				    (checkParent
				     && ORK.ItemTypes.Get (this.itemList [i].TypeID).IsSubTypeOf (typeID)))
				{
					list.Add (this.itemList [i]);
				}
			}
		}

		/// <summary>
		/// Moves the content of another sub inventory of the same type into this one.
		/// The other sub inventory will be cleared.
		/// </summary>
		/// <param name="inventory">The sub inventory to take the content from.</param>
		public void Add (SubInventory inventory)
		{
			// Content moves only between sub inventories of the same type. Stacks are added with
			// no notification and no new-content mark, and the source is cleared afterwards.
			// Stacks that fail the space check are still lost when the source is cleared.
			if (inventory != null 
			    && this.type == inventory.type)
			{
				for (int i = 0; i < inventory.itemList.Count; ++i)
				{
					this.Add (inventory.itemList [i], false, false, false);
				}
				inventory.Clear ();
			}
		}


		/// <summary>
		/// Return all stealable objects.
		/// </summary>
		/// <param name="list">List.</param>
		public void GetStealable (ref List<IShortcut> list)
		{
			this.UpdateLists ();

			for (int i = 0; i < this.itemList.Count; ++i)
			{
				if (this.itemList [i].Stealable)
				{
					list.Add (this.itemList [i]);
				}
			}
		}
		

		/// <summary>
		/// Checks if there are any objects that are sellable.
		/// </summary>
		/// <returns><c>true</c>, if sellable was hased, <c>false</c> otherwise.</returns>
		/// <param name="itemTypes">Item types.</param>
		public bool HasSellable (List<int> itemTypes)
		{
			this.UpdateLists ();
			
			for (int i = 0; i < this.itemList.Count; ++i)
			{
				if (this.itemList [i].Sellable && 
				    (itemTypes == null || itemTypes.Contains (itemList [i].TypeID)))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Gets the sellable objects.
		/// </summary>
		/// <param name="list">List.</param>
		/// <param name="itemTypes">Item types.</param>
		public void GetSellable (ref List<ShopWrapperShortcut> list, List<int> itemTypes)
		{
			this.UpdateLists ();
			
			for (int i = 0; i < this.itemList.Count; ++i)
			{
				if (this.itemList [i].Sellable && 
				    (itemTypes == null || itemTypes.Contains (itemList [i].TypeID)))
				{
					list.Add (new ShopWrapperShortcut (this.itemList [i], -1));
				}
			}
		}


		/// <summary>
		/// Removes all items that have the given type.
		/// </summary>
		/// <param name="typeID">Type ID.</param>
		/// <param name="removeSubTypes">If set to <c>true</c> remove sub types.</param>
		/// <param name="showNotification">If set to <c>true</c> notification should be shown.</param>
		/// <param name="showConsole">If set to <c>true</c> the log should be shown.</param>
		public void RemoveItemType (int typeID, bool removeSubTypes, bool showNotification, bool showConsole)
		{
			// Matches are collected first and removed in a second loop, because Remove changes
			// itemList while it is being walked.
			List<IInventoryShortcut> removeObjectList = new List<IInventoryShortcut> ();
			for (int i = 0; i < this.itemList.Count; ++i)
			{
				ItemType checkType = ORK.ItemTypes.Get (this.itemList [i].TypeID);
				// This compares the type's RealID, not the stack's TypeID.
				if ((checkType.RealID == typeID
				     || 
				     (removeSubTypes && checkType.IsSubTypeOf (typeID))))
				{
					removeObjectList.Add (this.itemList [i]);
				}
			}
			for (int i = 0; i < removeObjectList.Count; ++i)
			{
				this.Remove (removeObjectList [i], 
				             removeObjectList [i].Quantity, 
				             showNotification, 
				             showConsole);
			}
		}

		/// <summary>
		/// Returns a list of item types.
		/// </summary>
		/// <param name="parentType">Parent type.</param>
		/// <param name="list">List.</param>
		public void GetItemTypes (int parentType, ref List<int> list)
		{
			this.UpdateLists ();

			for (int i = 0; i < this.itemType.Count; ++i)
			{
				ORK.ItemTypes
					.Get (this.itemType [i])
						.AddTypeToList (parentType, ref list);
			}
		}
		
		/// <summary>
		/// Checks the type.
		/// </summary>
		/// <returns><c>true</c>, if type was checked, <c>false</c> otherwise.</returns>
		/// <param name="checkParent">If set to <c>true</c> check parent.</param>
		/// <param name="typeID">Type ID.</param>
		/// <param name="list">List.</param>
		private bool CheckType (bool checkParent, int typeID, List<int> list)
		{
			// parentList remembers the types already found not to be a subtype, so each is looked
			// up only once.
			List<int> parentList = new List<int>();
			for (int i = 0; i < list.Count; ++i)
			{
				if (typeID == -1 
				    || list [i] == typeID)
				{
					return true;
				}
				
				if (checkParent)
				{
					if (!parentList.Contains (list [i]))
					{
						if (ORK.ItemTypes.Get (list [i]).IsSubTypeOf (typeID))
						{
							return true;
						}
						else
						{
							parentList.Add (list [i]);
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Checks if inventory or subinventories have any new elements.
		/// </summary>
		/// <param name="checkParent">If set to <c>true</c> check parent.</param>
		/// <param name="types">Types.</param>
		public bool HasNewItemTypes (bool checkParent, List<int> types)
		{
			this.UpdateLists ();
			
			if (this.newItemType.Count > 0)
			{
				// type check
				for (int i = 0; i < types.Count; ++i)
				{
					// Negative entries in types are skipped here. Passed straight on, -1 would
					// match any new type.
					if (types [i] >= 0 
					    && HasItemType (checkParent, types [i], true))
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Checks if an item with a certain type is in the list.
		/// </summary>
		/// <returns><c>true</c>, if item type was hased, <c>false</c> otherwise.</returns>
		/// <param name="checkParent">If set to <c>true</c> check parent.</param>
		/// <param name="typeID">Type ID.</param>
		/// <param name="checkNewContent">If set to <c>true</c> check new content.</param>
		public bool HasItemType (bool checkParent, int typeID, bool checkNewContent)
		{
			this.UpdateLists ();

			if (checkNewContent)
			{
				if (this.CheckType (checkParent, typeID, this.newItemType))
				{
					return true;
				}
			}

			// When checkNewContent is true, newItemType is checked a second time with the same
			// arguments. When it is false, all item types are checked.
			return this.CheckType (checkParent, 
			                       typeID, 
			                       checkNewContent ? this.newItemType : this.itemType);
		}


		/// <summary>
		/// Checks if a shortcut exists in the inventory.
		/// </summary>
		/// <returns><c>true</c>, if the shortcut is in the list, <c>false</c> otherwise.</returns>
		/// <param name="shortcut">Shortcut.</param>
		public bool Contains (IInventoryShortcut shortcut)
		{
			return this.itemList.Contains (shortcut);
		}

		/// <summary>
		/// Checks if an item exists in the inventory.
		/// Ignores the quantity.
		/// </summary>
		/// <returns><c>true</c>, if item is in the list, <c>false</c> otherwise.</returns>
		/// <param name="id">ID.</param>
		public bool Has (int id)
		{
			for (int i = 0; i < this.itemList.Count; ++i)
			{
				if (this.itemList [i].ID == id)
				{
					return true;
				}
			}
			return false;
		}
		
		/// <summary>
		/// Checks if an item exists in the inventory.
		/// Checks if the total quantity is equal or greater than the given amount.
		/// </summary>
		/// <returns><c>true</c>, if item is in the list, <c>false</c> otherwise.</returns>
		/// <param name="id">ID.</param>
		/// <param name="quantity">Quantity.</param>
		public bool Has (int id, int quantity)
		{
			int quantitySum = 0;
			for (int i = 0; i < this.itemList.Count; ++i)
			{
				if (this.itemList [i].ID == id)
				{
					quantitySum += this.itemList [i].Quantity;
					// This returns as soon as the running sum across matching stacks reaches the
					// quantity. A quantity of zero or less is met by the first matching stack but
					// returns false when no stack matches.
					if (quantitySum >= quantity)
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Checks the quantity of an item type.
		/// </summary>
		/// <returns>The count.</returns>
		/// <param name="id">Item ID.</param>
		public int GetCount (int id)
		{
			int quantitySum = 0;
			for (int i = 0; i < this.itemList.Count; ++i)
			{
				if (this.itemList [i].ID == id)
				{
					quantitySum += this.itemList [i].Quantity;
				}
			}
			return quantitySum;
		}
		

		/// <summary>
		/// Gets the allowed count of an item.
		/// </summary>
		/// <returns>-1 for no limit</returns>
		/// <param name="id">ID.</param>
		public int GetAllowedCount (int id)
		{
			int allowed = 0;
			if (this.type == SubInventoryType.Item)
			{
				allowed = ORK.Items.Get (id).GetQuantityLimit ();
			}
			else if (this.type == SubInventoryType.Weapon)
			{
				allowed = ORK.Weapons.Get (id).GetQuantityLimit ();
			}
			else if (this.type == SubInventoryType.Armor)
			{
				allowed = ORK.Armors.Get (id).GetQuantityLimit ();
			}
			// A limit of zero or less means no limit and gives -1. Otherwise the result is the
			// remaining room, never below zero. Example: a limit of 10 with 7 held gives 3, and
			// with 12 held gives 0.
			return allowed > 0 ? Mathf.Max (allowed - this.GetCount (id), 0) : -1;
		}

		
		/// <summary>
		/// Returns the shortcut that represents an item.
		/// Checks only ID's, Ignores the quantity.
		/// </summary>
		/// <returns>The requested shortcut, null if not found.</returns>
		/// <param name="id">ID.</param>
		public IInventoryShortcut Get (int id)
		{
			this.UpdateLists ();

			for (int i = 0; i < this.itemList.Count; ++i)
			{
				if (this.itemList [i].ID == id)
				{
					return this.itemList [i];
				}
			}

			// return nothing
			return null;
		}

		/// <summary>
		/// Gets the object with the certain id and condition.
		/// </summary>
		/// <returns>The object.</returns>
		/// <param name="id">Identifier.</param>
		/// <param name="variableCondition">Variable condition.</param>
		public IInventoryShortcut Get (int id, VariableCondition variableCondition)
		{
			this.UpdateLists ();
			
			for (int i = 0; i < this.itemList.Count; ++i)
			{
				if (this.itemList [i].ID == id 
				    && variableCondition.CheckVariables (itemList [i].Variables))
				{
					return this.itemList [i];
				}
			}
			
			// return nothing
			return null;
		}
		
		/// <summary>
		/// Returns the shortcut that represents an item.
		/// Removes the object from the inventory.
		/// </summary>
		/// <param name="id">ID.</param>
		/// <param name="quantity">Quantity.</param>
		/// <param name="list">A list of shortcuts to store the found item shortcuts.
		/// 	Stores only the individual objects. The added quantity will be removed from the inventory.
		/// 	If the requested quantity is bigger than the quantity of the found shortcuts,
		/// 	all shortcuts will be removed and added to the list.</param>
		public void Get (int id, int quantity, ref List<IShortcut> list)
		{
			// The list ends up holding whole stacks until the rest of the request is covered. If
			// one stack is larger than what is still needed, Split cuts off the remaining amount
			// and the new piece is appended to itemList, so the for loop still reaches it. If the
			// matching stacks hold too little, every one of them is added. Example: with stacks of
			// 2 and 5 and a request for 4, the stack of 2 is added and then 2 is split from the 5.
			this.UpdateLists ();

			IInventoryShortcut newShortcut;
			for (int i = 0; i < this.itemList.Count; ++i)
			{
				// check id
				if (this.itemList [i].ID == id)
				{					
					// An exact match returns the stored instance itself, not a copy. The
					// comparison uses the quantity still needed, not the original request.
					if (this.itemList [i].Quantity == quantity)
					{
						// use as it is
						list.Add (this.itemList [i]);
						return;
					}
					else if (this.itemList [i].Quantity > quantity)
					{
						// split
						newShortcut = this.itemList [i].Split (quantity);
						this.itemList.Add (newShortcut);
												
						// item added
						list.Add (newShortcut);

						// done
						return;
					}
					else if (this.itemList [i].Quantity < quantity)
					{
						// item added
						list.Add (this.itemList [i]);
						
						// reduce quantity
						quantity -= this.itemList [i].Quantity;
					}
				}
			}
		}
		
		/// <summary>
		/// Returns the requested shortcut.
		/// Compares repective options.
		/// Only return exact matches.
		/// </summary>
		/// <returns>The shortcut.</returns>
		/// <param name="shortcut">Shortcut.</param>
		public IShortcut Get (IShortcut shortcut)
		{
			this.UpdateLists ();

			for (int i = 0; i < this.itemList.Count; ++i)
			{
				if (shortcut.IsEqual (this.itemList [i]))
				{
					return this.itemList [i];
				}
			}
			
			// return nothing
			return null;
		}

		/// <summary>
		/// Adds a new shortcut to to inventory.
		/// </summary>
		/// <param name="shortcut">Shortcut.</param>
		/// <param name="showNotification">Activate if a notification should be shown.</param>
		/// <param name="showConsole">Activate if anything should show up in the console.</param>
		/// <param name="markNewContent">Activate to mark the shortcut as new by getting</param>
		public bool Add (IInventoryShortcut shortcut, 
		                 bool showNotification, 
		                 bool showConsole,
		                 bool markNewContent)
		{
			// CheckQuantity runs first because it can change shortcut.Quantity. The check on the
			// next line reads the quantity after that change, so a stack cut down to zero is
			// rejected.
			this.inventory.CheckQuantity (shortcut);

			// The space needed is quantity times space per unit. Example: 3 units at 2 space each
			// ask CheckSpace for 6.
			if (shortcut.Quantity > 0 && 
			    this.inventory.CheckSpace(shortcut.Quantity * shortcut.InventorySpace, true))
			{
				// This is read before the stack is merged in. Otherwise Has would always be true
				// and AutoAddShortcut would never run.
				bool newIconAdd = !this.Has (shortcut.ID);
				
				// mark as new
				if (this.addedItems.Contains (shortcut.ID))
				{
					if (markNewContent)
					{
						shortcut.MarkEachAdd ();
					}
				}
				else
				{
					this.addedItems.Add (shortcut.ID);
					
					if (markNewContent)
					{
						shortcut.MarkFirstAdd ();
					}
				}

				// add item
				ShortcutHelper.Add (ref this.itemList, shortcut, true, markNewContent);

				if (newIconAdd)
				{
					this.inventory.AutoAddShortcut (shortcut);
				}

				// mark channed
				this.dataChanged = true;

				// add notifications
				inventory.AddNotifications (shortcut, showNotification, showConsole);
				return true;
			}
			else
			{
				// The "full" notice is shown only for a positive quantity. A stack reduced to zero
				// fails without any message.
				if (shortcut.Quantity > 0
				    && inventory.showNotifications
				    && showNotification)
				{
					ORK.InventorySettings.notifications.full.Show (inventory.GetOwner (), 
					                                               shortcut, 
					                                               shortcut.Quantity);
				}
				return false;
			}
		}

		
		/// <summary>
		/// Removes a predefined amount of an from the inventory.
		/// </summary>
		/// <param name="id">Item id.</param>
		/// <param name="quantity">Quantity.</param>
		/// <param name="showNotification">If set to <c>true</c> a notification will be shown.</param>
		/// <param name="showConsole">If set to <c>true</c> a console log entry will be created.</param>
		public void Remove (int id, int quantity, 
		                    bool showNotification, 
		                    bool showConsole)
		{
			if (this.type == SubInventoryType.Item)
			{
				this.Remove (new ItemShortcut (id, quantity), 
				             quantity,
				             showNotification, 
				             showConsole);
			}
			else if (this.type == SubInventoryType.Weapon)
			{
				// A temporary shortcut carries the ID and quantity for matching. Its exact
				// instance is never in the list, so removal starts at the equal-attributes pass.
				this.Remove (new EquipShortcut (EquipSet.Weapon, id, quantity, 1), 
				             quantity,
				             showNotification, 
				             showConsole);
			}
			else if (this.type == SubInventoryType.Armor)
			{
				this.Remove (new EquipShortcut (EquipSet.Armor, id, quantity, 1), 
				             quantity,
				             showNotification, 
				             showConsole);
			}
		}

		/// <summary>
		/// Removes an specific quantity of a requested shortcut.
		/// </summary>
		/// <param name="shortcut">Shortcut, includes options and variables.</param>
		/// <param name="quantity">Quantity.</param>
		/// <param name="showNotification">If set to <c>true</c> show notification if</param>
		public void Remove (IInventoryShortcut shortcut, int quantity, 
		                    bool showNotification, 
		                    bool showConsole)
		{
			// removed quantity
			int removed = 0;

			// remove hard font
			if (this.itemList.Contains (shortcut))
			{
				// If the held stack is no larger than the request, the whole stack goes and the
				// rest carries over to the later passes. Its space is freed by passing a negative
				// amount to CheckSpace.
				if (shortcut.Quantity <= quantity)
				{
					// substract quantity
					quantity -= shortcut.Quantity;
					// set remove quantity (i.e. 2 left, removing 4 remove 2)
					removed = shortcut.Quantity;
					
					// check occupied space
					this.inventory.CheckSpace(-shortcut.Quantity * shortcut.InventorySpace, true);
					
					// remove shortcut from inventory
					this.itemList.Remove (shortcut);
				}
				else
				{
					// substract quantity
					shortcut.Quantity -= quantity;
					// set actual quantity
					removed = quantity;

					// check occupied space
					this.inventory.CheckSpace(-quantity * shortcut.InventorySpace, true);
					
					// remove all
					quantity = 0;
				}
			}
			
			// compare attributes
			if (quantity > 0)
			{
				// The counter steps back after each RemoveAt (i--), so the entry that moves into
				// the freed slot is still checked.
				for (int i = 0; i < this.itemList.Count; ++i)
				{
					// check id
					if (this.itemList [i].IsEqual (shortcut))
					{
						if (this.itemList [i].Quantity <= quantity)
						{
							// substract quantity
							quantity -= this.itemList [i].Quantity;
							// set remove quantity (i.e. 2 left, removing 4 remove 2)
							removed += this.itemList [i].Quantity;
							// check occupied space
							this.inventory.CheckSpace(-this.itemList [i].Quantity * shortcut.InventorySpace, true);
							// remove shortcut from inventory
							this.itemList.RemoveAt (i--);
							
							// check quantity
							if (quantity <= 0)
							{
								break;
							}
						}
						else
						{
							// reduce quantity
							this.itemList [i].Quantity -= quantity;
							// actual removed quantity
							removed += quantity;
							// check occupied space
							this.inventory.CheckSpace(-quantity * shortcut.InventorySpace, true);
							// remove all
							quantity = 0;
							// done
							break;
						}
					}
				}
			}
			
			// remove only by id
			if (quantity > 0)
			{
				// Unlike the pass above, this branch leaves quantity unchanged after a partial
				// reduction. It breaks straight away, so the leftover value is never read.
				for (int i = 0; i < this.itemList.Count; ++i)
				{
					// check id
					if (this.itemList [i].ID == shortcut.ID)
					{
						if (this.itemList [i].Quantity <= quantity)
						{
							// substract quantity
							quantity -= this.itemList [i].Quantity;
							// set remove quantity (i.e. 2 left, removing 4 remove 2)
							removed += this.itemList [i].Quantity;
							// check occupied space
							this.inventory.CheckSpace(-this.itemList [i].Quantity * shortcut.InventorySpace, true);
							// remove shortcut from inventory
							this.itemList.RemoveAt (i--);
							
							// check quantity
							if (quantity <= 0)
							{
								break;
							}
						}
						else
						{
							// reduce quantity
							this.itemList [i].Quantity -= quantity;
							// actual removed quantity
							removed += quantity;
							// check occupied space
							this.inventory.CheckSpace(-quantity * shortcut.InventorySpace, true);
							// done
							break;
						}
					}
				}
			}

			// mark changed
			this.dataChanged = true;
			// The notification reports the amount actually removed, which can be less than the
			// amount asked for when too little is held.
			this.inventory.RemoveNotifications (shortcut, removed, showNotification, showConsole);
		}

		/// <summary>
		/// Checks for any usesable itemtypes for battle or overworld uses.
		/// </summary>
		/// <returns>List</returns>
		/// <param name="useIn">Use type.</param>
		/// <param name="parentType">Parent type.</param>
		public List<int> GetUseableItemTypes (UseableIn useIn, int parentType)
		{
			this.UpdateLists ();

			List<int> list = new List<int> ();
			// find items that can be used somewhere
			for (int i = 0; i < this.itemList.Count; ++i)
			{
				// The duplicate check covers only the item's own type. AddTypeToList may add
				// parent types as well, depending on parentType.
				if (this.itemList [i].IsUseable (useIn)
				    && !list.Contains (this.itemList [i].TypeID))
				{
					ORK.ItemTypes
						.Get (this.itemList [i].TypeID)
							.AddTypeToList (parentType, ref list);
				}
			}
			return list;
		}

		/// <summary>
		/// Gets a list of uesable item shortcuts.
		/// </summary>
		/// <returns>The list.</returns>
		/// <param name="useIn">Use type.</param>
		public List<ItemShortcut> GetUseableItems (UseableIn useIn)
		{
			this.UpdateLists ();

			List<ItemShortcut> list = new List<ItemShortcut> ();
			if (this.type == SubInventoryType.Item)
			{
				// find items that can be used
				for (int i = 0; i < this.itemList.Count; ++i)
				{
					if (this.itemList [i].IsUseable (useIn))
					{
						// The cast relies on the Item sub inventory holding only ItemShortcut
						// entries, as CreateItemInstance produces.
						list.Add ((ItemShortcut) this.itemList [i]);
					}
				}
			}
			return list;
		}

		/// <summary>
		/// Checks if the object contains at least one usesable item for battle or overworld.
		/// </summary>
		/// <returns><c>true</c>, if usable items was hased, <c>false</c> otherwise.</returns>
		/// <param name="useIn">If set to <c>true</c> use in.</param>
		public bool HasUseableItems (UseableIn useIn)
		{
			this.UpdateLists ();
			
			// find items that can be used
			for (int i = 0; i < this.itemList.Count; ++i)
			{
				if (this.itemList [i].IsUseable (useIn))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Gets the usesable items by type.
		/// </summary>
		/// <returns>The usesable items by type.</returns>
		/// <param name="typeID">Type I.</param>
		/// <param name="useIn">Use I.</param>
		/// <param name="checkParent">If set to <c>true</c> check parent.</param>
		public List<ItemShortcut> GetUseableItemsByType (int typeID, UseableIn useIn, bool checkParent)
		{
			this.UpdateLists ();

			// A negative typeID means any type, so the plain use check is used.
			if (typeID < 0)
			{
				return this.GetUseableItems (useIn);
			}
			List<ItemShortcut> list = new List<ItemShortcut> ();
			if (this.type == SubInventoryType.Item)
			{
				// find items that can be used
				for (int i = 0; i < this.itemList.Count; ++i)
				{
					if (this.itemList [i].IsUseable (useIn) &&
					   (this.itemList [i].TypeID == typeID
					    ||
					    (checkParent 
					     && ORK.ItemTypes.Get (this.itemList [i].TypeID).IsSubTypeOf (typeID))))
					{
						list.Add ((ItemShortcut) this.itemList [i]);
					}
				}
			}
			return list;
		}

		/// <summary>
		/// Determines whether the object has useable items by the given item type.
		/// </summary>
		/// <returns><c>true</c> if this instance has useable items by type the specified typeID useIn checkParent; otherwise, <c>false</c>.</returns>
		/// <param name="typeID">Type I.</param>
		/// <param name="useIn">Use I.</param>
		/// <param name="checkParent">If set to <c>true</c> check parent.</param>
		public bool HasUseableItemsByType (int typeID, UseableIn useIn, bool checkParent)
		{
			this.UpdateLists ();

			if (typeID < 0)
			{
				return this.HasUseableItems (useIn);
			}
			// find items that can be used
			for (int i = 0; i < this.itemList.Count; ++i)
			{
				if (this.itemList [i].IsUseable (useIn) &&
				   (this.itemList [i].TypeID == typeID
				    || 
				    (checkParent 
				     && ORK.ItemTypes.Get (this.itemList [i].TypeID).IsSubTypeOf (typeID))))
				{
					return true;
				}
			}
			return false;
		}
		
		/// <summary>
		/// Checks if there is the requested equipment.
		/// </summary>
		/// <returns><c>true</c>, if equip was hased, <c>false</c> otherwise.</returns>
		/// <param name="id">ID.</param>
		/// <param name="lvl">Level, -1 for ignoring it.</param>
		public bool HasEquip (int id, int lvl)
		{
			if (this.type == SubInventoryType.Weapon
			    || this.type == SubInventoryType.Armor)
			{	
				this.UpdateLists ();

				for (int i = 0; i < this.itemList.Count; ++i)
				{	
					if (this.itemList [i].ID == id)
					{
						// A level of -1 accepts any level. The cast relies on weapon and armor
						// inventories holding only EquipShortcut entries.
						if (lvl == -1
						    || ((EquipShortcut) this.itemList [i]).Level == lvl)
						{
							return true;
						}
					}
				}
			}
			return false;
		}
		
		/// <summary>
		/// Checks if there is the requested amount of an equipment in the inventory
		/// </summary>
		/// <returns><c>true</c>, if equip was hased, <c>false</c> otherwise.</returns>
		/// <param name="id">ID.</param>
		/// <param name="lvl">Level, -1 for ignoring it.</param>
		/// <param name="quantity">Quantity.</param>
		public bool HasEquip (int id, int lvl, int quantity)
		{
			if (this.type == SubInventoryType.Weapon
			    || this.type == SubInventoryType.Armor)
			{
				this.UpdateLists ();

				int quantitySum = 0;
				for (int i = 0; i < this.itemList.Count; ++i)
				{	
					if (this.itemList [i].ID == id)
					{
						if (lvl == -1
						    || ((EquipShortcut) this.itemList [i]).Level == lvl)
						{
							quantitySum += this.itemList [i].Quantity;
							if (quantitySum >= quantity)
							{
								return true;
							}
						}
					}
				}
			}
			return false;
		}
		
		/// <summary>
		/// Checks the number of available equipment.
		/// </summary>
		/// <returns>The count.</returns>
		/// <param name="id">ID.</param>
		/// <param name="lvl">Level, -1 for ignoring it.</param>
		public int GetEquipCount (int id, int lvl)
		{
			int quantitySum = 0;
			if (this.type == SubInventoryType.Weapon
			    || this.type == SubInventoryType.Armor)
			{
				this.UpdateLists ();

				for (int i = 0; i < this.itemList.Count; ++i)
				{	
					if (this.itemList [i].ID == id 
					    && (lvl == -1
					    	|| ((EquipShortcut) this.itemList [i]).Level == lvl))
					{
						quantitySum += this.itemList [i].Quantity;
					}
				}
			}
			return quantitySum;
		}
		
		/// <summary>
		/// Gets a specific shortcut.
		/// Doesn't remove the shortcut.
		/// </summary>
		/// <returns>The equipment.</returns>
		/// <param name="ID">ID.</param>
		/// <param name="level">Level.</param>
		public EquipShortcut GetEquipment (int id, int level)
		{
			if (this.type == SubInventoryType.Weapon
			    || this.type == SubInventoryType.Armor)
			{
				this.UpdateLists ();

				EquipShortcut equipShortcut;
				for (int i = 0; i < this.itemList.Count; ++i)
				{
					// check id
					if (this.itemList [i].ID == id)
					{	
						equipShortcut = (EquipShortcut) this.itemList [i];
						if (equipShortcut.Level == level)
						{
							return equipShortcut;
						}
					}
				}
			}
			return null;
		}
		
		/// <summary>
		/// Gets the specific shortcut.
		/// </summary>
		/// <returns>The equipment.</returns>
		/// <param name="ID">ID.</param>
		/// <param name="level">Level.</param>
		/// <param name="variableCondition">Variable condition.</param>
		public EquipShortcut GetEquipment (int id, int level, VariableCondition variableCondition)
		{
			if (this.type == SubInventoryType.Weapon
			    || this.type == SubInventoryType.Armor)
			{
				this.UpdateLists ();
				
				EquipShortcut equipShortcut;
				for (int i = 0; i < this.itemList.Count; ++i)
				{
					// check id
					if (this.itemList [i].ID == id)
					{	
						equipShortcut = (EquipShortcut) this.itemList [i];
						if (equipShortcut.Level == level 
						    && variableCondition.CheckVariables (equipShortcut.Variables))
						{
							return equipShortcut;
						}
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Gets the equipment.
		/// </summary>
		/// <param name="id">Identifier.</param>
		/// <param name="lvl">Lvl.</param>
		/// <param name="quantity">Quantity.</param>
		/// <param name="list">List.</param>
		public void GetEquipment (int id, int lvl, int quantity, 
		                          ref List<IShortcut> list)
		{
			if (this.type == SubInventoryType.Weapon
			    || this.type == SubInventoryType.Armor)
			{
				this.UpdateLists ();

				IInventoryShortcut newShortcut;
				for (int i = 0; i < this.itemList.Count; ++i)
				{
					// check id and level
					if (this.itemList [i].ID == id
					    && ((EquipShortcut) this.itemList [i]).Level == lvl)
					{					
						// This follows the same split rule as Get(id, quantity, list), but also
						// requires the level to match.
						if (this.itemList [i].Quantity == quantity)
						{
							// use as it is
							list.Add (this.itemList [i]);
							return;
						}
						else if (this.itemList [i].Quantity > quantity)
						{
							// split
							newShortcut = this.itemList [i].Split (quantity);
							this.itemList.Add (newShortcut);
							
							// item added
							list.Add (newShortcut);
							
							// done
							return;
						}
						else if (this.itemList [i].Quantity < quantity)
						{
							// item added
							list.Add (this.itemList [i]);
							
							// reduce quantity
							quantity -= this.itemList [i].Quantity;
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Gets the equipment that can be equipped on a certain body part.
		/// Doesn't remove it.
		/// </summary>
		/// <param name="partID">Body part.</param>
		/// <param name="list">List.</param>
		public void GetEquipmentByPart (int partID, ref List<EquipShortcut> list)
		{
			if (this.type == SubInventoryType.Weapon
			    || this.type == SubInventoryType.Armor)
			{
				this.UpdateLists ();

				EquipShortcut equipShortcut;
				for (int i = 0; i < this.itemList.Count; ++i)
				{
					equipShortcut = (EquipShortcut) this.itemList [i];
					// A partID of -1 accepts any part. Otherwise partID indexes equipPart
					// directly, so it must lie inside that array.
					if (equipShortcut.Setting != null 
					    && (partID == -1 
					    || equipShortcut.Setting.equipPart [partID]))
					{
						list.Add (equipShortcut);
					}
				}
			}
		}


		/// <summary>
		/// Gets the maximum count.
		/// </summary>
		/// <value>The max count.</value>
		private int MaxCount
		{
			get
			{
				if (type == SubInventoryType.Item)
				{
					return ORK.Items.Count;
				}
				else if (type == SubInventoryType.Weapon)
				{
					return ORK.Weapons.Count;
				}
				else if (type == SubInventoryType.Armor)
				{
					return ORK.Armors.Count;
				}
				// For any other type, MaxCount is 0, so loading drops every entry.
				return 0;
			}
		}
		
		// saving
		/// <summary>
		/// Saves the game.
		/// </summary>
		public DataObject SaveGame ()
		{
			DataObject data = new DataObject ();

			// save items
			DataObject[] items = new DataObject[this.itemList.Count];
			for (int i = 0; i < items.Length; ++i)
			{
				items [i] = this.itemList [i].SaveGame ();
			}
			data.Set <DataObject> ("itemList", items);

			// The addedItems key is written only when the list is not empty. LoadGame accepts the
			// key being absent.
			if (this.addedItems.Count > 0)
			{
				data.Set <int> ("addedItems", this.addedItems.ToArray());
			}

			return data;
		}

		/// <summary>
		/// Loads the game.
		/// </summary>
		public void LoadGame (DataObject data)
		{
			// Clear sets dataChanged and empties addedItems before the saved values are restored.
			this.Clear ();
			
			if (data != null)
			{
				int[] myAddedItems = null;
				data.Get <int> ("addedItems", out myAddedItems);
				if (myAddedItems != null && myAddedItems.Length > 0)
				{
					this.addedItems.AddRange (myAddedItems);
				}

				// get the database maximum
				int maxCount = this.MaxCount;
				
				DataObject[] items = data.GetFileArray ("itemList");
				if (items != null)
				{
					IInventoryShortcut newItem;
					for (int i = 0; i < items.Length; ++i)
					{
						// create new instance
						newItem = this.CreateItemInstance ();
						if (newItem != null)
						{
							// read the data
							newItem.LoadGame (items [i]);

							// Entries whose ID falls outside the current database size are
							// dropped, and their space is never added.
							if (newItem.ID >= 0
							    && newItem.ID < maxCount) // ignore not existing items
							{
								// add item
								this.itemList.Add (newItem);
								
								// add space
								this.inventory.AddOccupiedSpace (newItem);
							}
						}
					}
				}
				
				// dataChanged is set only when data is present. With null data, the flag still
				// comes from Clear.
				this.dataChanged = true;
			}
		}
		
		/// <summary>
		/// Replaces the inventory's content with the saved data and marks all loaded items as already added.
		/// </summary>
		public void UpdateLoadGame (DataObject[] data)
		{
			this.Clear ();
			
			// Unlike LoadGame, this rebuilds addedItems from the loaded IDs, so items loaded here
			// count as already added and later adds use MarkEachAdd. CreateItemInstance is not
			// checked for null here.
			if (data != null && data.Length > 0)
			{
				// get the database maximum
				int maxCount = this.MaxCount;
				
				IInventoryShortcut newItem;
				for (int i = 0; i < data.Length; ++i)
				{
					// create new instance
					newItem = this.CreateItemInstance ();
					// read the data
					newItem.LoadGame (data [i]);
					
					if (newItem.ID >= 0
					    && newItem.ID < maxCount) // ignore not existing items
					{
						// add item
						this.itemList.Add (newItem);
						
						// add space
						this.inventory.AddOccupiedSpace (newItem);

						// mark as already added
						if (!this.addedItems.Contains (newItem.ID))
						{
							this.addedItems.Add (newItem.ID);
						}
					}
				}

				this.dataChanged = true;
			}
		}
	}
}
