/*
 * Holds one inventory's entries of a single shortcut kind in a GUID-keyed collection, along with
 * cached lists of distinct item type IDs and of type IDs that have new content. Every mutation
 * sets dataChanged. Most queries call UpdateLists first, which rebuilds the caches only while that
 * flag is set and then clears it. Adding goes through Add, which marks new content, hands
 * placement to AddToList (auto-stack, auto-split or plain stacking, each checked against the
 * parent's space), raises Added for each placed piece and then calls the subclass's
 * AddNotification. Remove takes quantity from the same entry first, then from equal entries, then
 * from any entry with the same ID. SaveGame and LoadGame round-trip the entries and the added IDs.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace MivoDor
{
	/// <summary>
	/// T needs a parameterless constructor because LoadGame and UpdateLoadGame create each entry
	/// with new T() before loading its data into it.
	/// </summary>
	public abstract class InventoryCollection<T> : ISaveData where T : class, IInventoryShortcut, new()
	{
		#region Variables
		/// <summary>
		/// Owning inventory, used for space checks, change firing, timestamps, shortcut auto-adding
		/// and removal by type.
		/// </summary>
		protected Inventory parent;
		/// <summary>
		/// Backing delegate for the Added event, invoked by FireAdded once for each stack that
		/// gains quantity.
		/// </summary>
		private InventoryAdded addedHandler;
		/* list */
		protected GUIDCollection<T> itemList = new GUIDCollection<T>();
		/// <summary>
		/// Distinct item type IDs of all entries, in first-seen order. It is only current after
		/// UpdateLists has run.
		/// </summary>
		protected List<int> itemType = new List<int>();
		/// <summary>
		/// The subset of itemType for which at least one entry reports IsNewContent.
		/// </summary>
		protected List<int> newItemType = new List<int>();
		/* added items */
		protected List<int> addedItems = new List<int>();
		/* flag */
		protected bool dataChanged = false;
		#endregion

		#region Constructors

		public InventoryCollection(Inventory inventory)
		{
			this.parent = inventory;
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Only the local lists are emptied; the parent is not called here. The flag is set so that
		/// the next UpdateLists rebuilds the caches from the now empty list.
		/// </summary>
		public virtual void Clear()
		{
			this.itemList.Clear();
			this.addedItems.Clear();
			this.itemType.Clear();
			this.newItemType.Clear();
			
			this.dataChanged = true;
		}

		public virtual int Count
		{
			get { return this.itemList.Count; }
		}

		public virtual bool IsEmpty
		{
			get { return this.itemList.Count == 0; }
		}

		#region Lists

		/// <summary>
		/// Check if data changed and fire changed.
		/// </summary>
		public virtual void CheckDataChanged()
		{
			// Only forwards to the parent; the flag itself is cleared solely by UpdateLists.
			if (this.dataChanged)
			{
				this.parent.MarkFireChanged();
			}
		}

		/// <summary>
		/// Mark that the data changed.
		/// </summary>
		/// <param name="fireChanged">Fires changed.</param>
		public virtual void MarkDataChanged(bool fireChanged)
		{
			// The flag is set even when fireChanged is false, so the caches are still rebuilt on
			// the next query.
			this.dataChanged = true;
			
			if (fireChanged)
			{
				this.parent.MarkFireChanged();
			}
		}

		/// <summary>
		/// Updates the item type list.
		/// </summary>
		public virtual void UpdateLists()
		{
			// Example: entries of types 3, 5 and a new-content entry of type 3 give itemType [3,
			// 5] and newItemType [3]. Membership uses List.Contains, so the rebuild is linear in
			// entries times distinct types.
			if (this.dataChanged)
			{
				this.itemType.Clear();
				this.newItemType.Clear();
				
				List<T> temp = this.itemList.Values;
				for (int n = 0; n < temp.Count; n++)
				{
					if (!this.itemType.Contains(temp[n].ItemTypeID))
					{
						this.itemType.Add(temp[n].ItemTypeID);
					}
					if (temp[n].IsNewContent && !this.newItemType.Contains(temp[n].ItemTypeID))
					{
						this.newItemType.Add(temp[n].ItemTypeID);
					}
				}
				
				this.dataChanged = false;
			}
		}

		#endregion
		
		#region Inventory

		public virtual List<T> GetAll()
		{
			return this.itemList.Values;
		}

		/// <summary>
		/// Entries are taken as given: no CheckQuantity, space check, timestamp or Added event.
		/// addedItems stays empty after the Clear.
		/// </summary>
		public virtual void Set(List<T> list)
		{
			this.Clear();
			this.itemList.AddRange(list);
			this.dataChanged = true;
		}

		/// <summary>
		/// Creates the GUID.
		/// </summary>
		/// <returns>The new GUID.</returns>
		public virtual string CreateGUID()
		{
			return this.itemList.CreateGUID();
		}

		/// <summary>
		/// Appends to the caller's list without clearing it, so the list must already exist.
		/// </summary>
		public virtual void GetStealable(ref List<IInventoryShortcut> list)
		{
			this.UpdateLists();
			List<T> temp = this.itemList.Values;
			for (int n = 0; n < temp.Count; n++)
			{
				if (temp[n].Stealable)
				{
					list.Add(temp[n]);
				}
			}
		}
		
		/// <summary>
		/// A null itemTypes accepts any type. Otherwise only exact type IDs match; subtypes are not
		/// considered here.
		/// </summary>
		public virtual bool HasSellable(List<int> itemTypes)
		{
			this.UpdateLists();
			List<T> temp = this.itemList.Values;
			for (int n = 0; n < temp.Count; n++)
			{
				if (temp[n].Sellable
				    && (itemTypes == null || itemTypes.Contains(temp[n].ItemTypeID)))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// A typeID of -1 matches every entry. With checkParent, an entry whose type is a subtype
		/// of typeID also matches; for example, typeID 2 matches an entry of type 7 if type 7 is a
		/// subtype of 2.
		/// </summary>
		public virtual bool HasSellable(int typeID, bool checkParent)
		{
			this.UpdateLists();
			List<T> temp = this.itemList.Values;
			for (int n = 0; n < temp.Count; n++)
			{
				if (temp[n].Sellable && 
				    (typeID == -1 
				 || temp[n].ItemTypeID == typeID || (checkParent && ORK.ItemTypes.Get(temp[n].ItemTypeID).IsSubTypeOf(typeID))))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Each sellable match is wrapped in a new ShopWrapperShortcut and appended to the caller's
		/// list.
		/// </summary>
		public virtual void GetSellable(ref List<ShopWrapperShortcut> list, List<int> itemTypes)
		{
			this.UpdateLists();
			List<T> temp = this.itemList.Values;
			for (int n = 0; n < temp.Count; n++)
			{
				if (temp[n].Sellable
				    && (itemTypes == null || itemTypes.Contains(temp[n].ItemTypeID)))
				{
					list.Add(new ShopWrapperShortcut(temp[n], -1));
				}
			}
		}
		
		/// <summary>
		/// Same filter as HasSellable(int, bool) without the sellable test; appends to an IShortcut
		/// list.
		/// </summary>
		public virtual void GetByItemType(int typeID, bool checkParent, ref List<IShortcut> list)
		{
			this.UpdateLists();
			List<T> temp = this.itemList.Values;
			for (int n = 0; n < temp.Count; n++)
			{
				if (typeID == -1 
				 || temp[n].ItemTypeID == typeID || (checkParent && ORK.ItemTypes.Get(temp[n].ItemTypeID).IsSubTypeOf(typeID)))
				{
					list.Add(temp[n]);
				}
			}
		}

		/// <summary>
		/// Identical filter to the overload above, for callers holding an IInventoryShortcut list.
		/// </summary>
		public virtual void GetByItemType(int typeID, bool checkParent, ref List<IInventoryShortcut> list)
		{
			this.UpdateLists();
			List<T> temp = this.itemList.Values;
			for (int n = 0; n < temp.Count; n++)
			{
				if (typeID == -1 
				    || temp[n].ItemTypeID == typeID || (checkParent && ORK.ItemTypes.Get(temp[n].ItemTypeID).IsSubTypeOf(typeID)))
				{
					list.Add(temp[n]);
				}
			}
		}

		/// <summary>
		/// Matching compares the type's RealID rather than the entry's ItemTypeID. Matches are
		/// collected first and then removed through the parent, so the list is not changed while it
		/// is being scanned. Each entry is removed with its full quantity.
		/// </summary>
		public virtual void RemoveItemType(int typeID, bool removeSubTypes, bool showNotification, bool showConsole)
		{
			List<T> remove = new List<T>();
			
			List<T> temp = this.itemList.Values;
			for (int n = 0; n < temp.Count; n++)
			{
				ItemType type = ORK.ItemTypes.Get(temp[n].ItemTypeID);
				if (type.RealID == typeID 
				    || (removeSubTypes && type.IsSubTypeOf(typeID)))
				{
					remove.Add(temp[n]);
				}
			}
			
			for (int n = 0; n < remove.Count; n++)
			{
				this.parent.RemoveAccess(remove[n], remove[n].Quantity, showNotification, showConsole);
			}
		}

		/// <summary>
		/// Gets the item types.
		/// </summary>
		/// <param name="parentType">Parent type.</param>
		/// <param name="list">List of item types.</param>
		/// <param name="onlySellable">If set to <c>true</c> only sellable.</param>
		public virtual void GetItemTypes(int parentType, ref List<int> list, bool onlySellable)
		{
			// Each distinct cached type is passed to AddTypeToList with parentType, and that call
			// decides what is added to list. With onlySellable, HasSellable is called with
			// checkParent true, so a type passes if an entry of it or of one of its subtypes is
			// sellable.
			this.UpdateLists();
			
			if (onlySellable)
			{
				for (int n = 0; n < this.itemType.Count; n++)
				{
					if (this.HasSellable(this.itemType[n], true))
					{
						ORK.ItemTypes.Get(this.itemType[n]).AddTypeToList(parentType, ref list);
					}
				}
			}
			else
			{
				for (int n = 0; n < this.itemType.Count; n++)
				{
					ORK.ItemTypes.Get(this.itemType[n]).AddTypeToList(parentType, ref list);
				}
			}
		}
		
		/// <summary>
		/// Returns on the first ID that qualifies. A parentTypeID of -1 accepts any ID that passes
		/// the sellable test. checkedTypes keeps IsSubTypeOf from being asked twice for the same
		/// ID. Example: parentTypeID 2 and list [4, 7] with 7 a subtype of 2 return true at 7.
		/// </summary>
		protected virtual bool CheckItemType(bool checkParent, int parentTypeID, bool onlySellable, List<int> list)
		{
			List<int> checkedTypes = new List<int>();
			
			for (int n = 0; n < list.Count; n++)
			{
				//check sellable
				if (onlySellable && !this.HasSellable(list[n], checkParent))
				{
					continue;
				}
				//no parent type or same type
				if (parentTypeID == -1 || list[n] == parentTypeID)
				{
					return true;
				}
				//check parent
				if (checkParent)
				{
					//check only once per item type
					if (!checkedTypes.Contains(list[n]))
					{
						//check if typeID is contained in item type
						if (ORK.ItemTypes.Get(list[n]).IsSubTypeOf(parentTypeID))
						{
							return true;
						}
						checkedTypes.Add(list[n]);
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Returns false at once when no type has new content. Negative entries in types are
		/// skipped, so -1 does not act as a wildcard here.
		/// </summary>
		public virtual bool HasNewItemTypes(bool checkParent, List<int> types, bool onlySellable)
		{
			this.UpdateLists();
			if (this.newItemType.Count > 0)
			{
				for (int n = 0; n < types.Count; n++)
				{
					if (types[n] >= 0 && 
					    this.HasItemType(checkParent, types[n], onlySellable, true))
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// checkNewContent selects which cached list is searched.
		/// </summary>
		public virtual bool HasItemType(bool checkParent, int parentTypeID, bool onlySellable, bool checkNewContent)
		{
			this.UpdateLists();
			return this.CheckItemType(checkParent, parentTypeID, onlySellable, checkNewContent ? this.newItemType : this.itemType);
		}

		#region Contains

		/// <summary>
		/// Remove uses this as its same-entry test before looking the entry up by GUID.
		/// </summary>
		public virtual bool Contains(T shortcut)
		{
			return this.itemList.Contains(shortcut);
		}

		/// <summary>
		/// Matches by item ID only and ignores quantity. It reads no cache, so it does not call
		/// UpdateLists.
		/// </summary>
		public virtual bool Contains(int id)
		{
			List<T> temp = this.itemList.Values;
			for (int n = 0; n < temp.Count; n++)
			{
				if (temp[n].ID == id)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Direct membership is tried first, then an IsEqual scan over every entry.
		/// </summary>
		public virtual bool ContainsEqual(T shortcut)
		{
			if (this.itemList.Contains(shortcut))
			{
				return true;
			}
			
			List<T> temp = this.itemList.Values;
			for (int n = 0; n < temp.Count; n++)
			{
				if (temp[n].IsEqual(shortcut))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Sums quantities across all stacks with the ID and stops early. Example: stacks of 3 and
		/// 4 with quantity 5 give 3, then 7 ≥ 5, so true. With no matching entry it returns false
		/// even for a quantity of 0.
		/// </summary>
		public virtual bool Contains(int id, int quantity)
		{
			int total = 0;
			List<T> temp = this.itemList.Values;
			for (int n = 0; n < temp.Count; n++)
			{
				if (temp[n].ID == id)
				{
					total += temp[n].Quantity;
					if (total >= quantity)
					{
						return true;
					}
				}
			}
			return false;
		}

		public virtual int GetCount(int id)
		{
			int total = 0;
			List<T> temp = this.itemList.Values;
			for (int n = 0; n < temp.Count; n++)
			{
				if (temp[n].ID == id)
				{
					total += temp[n].Quantity;
				}
			}
			return total;
		}

		/// <summary>
		/// Example: a limit of 10 while holding 7 gives 3; holding 12 gives 0 because of Mathf.Max.
		/// A limit of zero or less returns -1.
		/// </summary>
		public virtual int GetAllowedCount(int id, int quantityLimit)
		{
			if (quantityLimit > 0)
			{
				return Mathf.Max(quantityLimit - this.GetCount(id), 0);
			}
			return -1;
		}

		#endregion

		#region Get

		/// <summary>
		/// Returns the first match in list order, or null.
		/// </summary>
		public virtual T Get(int id)
		{
			this.UpdateLists();
			List<T> temp = this.itemList.Values;
			for (int n = 0; n < temp.Count; n++)
			{
				if (temp[n].ID == id)
				{
					return temp[n];
				}
			}
			return null;
		}
		
		/// <summary>
		/// Gets the first shortcut with the id and variablecondition true.
		/// </summary>
		/// <returns>The shortcut.</returns>
		/// <param name="id">Identifier.</param>
		/// <param name="variableCondition">The variable condition to check.</param>
		public virtual T Get(int id, VariableCondition variableCondition)
		{
			// Returns the first entry with this ID whose Variables satisfy the condition, or null.
			this.UpdateLists();
			List<T> temp = this.itemList.Values;
			for (int n = 0; n < temp.Count; n++)
			{
				if (temp[n].ID == id && variableCondition.CheckVariables(temp[n].Variables))
				{
					return temp[n];
				}
			}
			return null;
		}

		/// <summary>
		/// Appends entries totalling quantity. An exact stack is added and ends the call. A bigger
		/// stack is split, and the split piece becomes a new entry. A smaller stack is added whole
		/// and the remainder carries on. Example: stacks of 2 and 5 for a quantity of 4 add the
		/// 2-stack, then split 2 off the 5-stack. If too little is held, list gets whatever was
		/// found.
		/// </summary>
		public virtual void Get(int id, int quantity, ref List<IShortcut> list)
		{
			this.UpdateLists();
			List<T> temp = this.itemList.Values;
			for (int n = 0; n < temp.Count; n++)
			{
				if (temp[n].ID == id)
				{
					if (temp[n].Quantity == quantity)
					{
						list.Add(temp[n]);
						return;
					}
					else if (temp[n].Quantity > quantity)
					{
						//split...
						T split = temp[n].Split(quantity) as T;
						if (split != null)
						{
							// The split piece's GUID is reset before it is added to itemList as
							// its own entry.
							split.GUID = "";
							this.itemList.Add(split);
							list.Add(split);
							return;
						}
					}
					else if (temp[n].Quantity < quantity)
					{
						//more
						list.Add(temp[n]);
						quantity -= temp[n].Quantity;
						if (quantity <= 0)
						{
							return;
						}
					}
				}
			}
		}
		
		public virtual IShortcut Get(IShortcut shortcut)
		{
			this.UpdateLists();
			List<T> temp = this.itemList.Values;
			for (int n = 0; n < temp.Count; n++)
			{
				// Equality is decided by the argument's IsEqual, not by the stored entry's.
				if (shortcut.IsEqual(temp[n]))
				{
					return temp[n];
				}
			}
			return null;
		}

		public virtual T Get(string guid)
		{
			this.UpdateLists();
			return this.itemList.Get(guid);
		}

		#endregion
		#endregion
		#endregion

		#region Add&Remove
		
		#region Add
		
		/// <summary>
		/// Does nothing when no Added handler is subscribed.
		/// </summary>
		protected virtual void FireAdded(IInventoryShortcut shortcut, int quantity, bool showNotification, bool showConsole, 
		                         bool markNewContent)
		{
			if (this.addedHandler != null)
			{
				this.addedHandler(this.parent, shortcut, quantity, showNotification, showConsole, markNewContent);
			}
		}
		
		/// <summary>
		/// Moves every entry of the other collection through parent.AddAccess with notifications,
		/// console output and new-content marking off. Afterwards the source is cleared whatever
		/// AddAccess did with each entry.
		/// </summary>
		public virtual void Add(InventoryCollection<T> inventory)
		{
			if (inventory != null)
			{
				List<T> temp = inventory.itemList.Values;
				for (int n = 0; n < temp.Count; n++)
				{
					this.parent.AddAccess(temp[n], false, false, false);
				}
				inventory.Clear();
			}
		}

		/// <summary>
		/// Add the specified shortcut to the list and fire changed/notifications.
		/// </summary>
		/// <param name="shortcut">Shortcut.</param>
		/// <param name="showNotification">If set to <c>true</c> show notifications.</param>
		/// <param name="showConsole">If set to <c>true</c> show console.</param>
		public virtual bool Add(T shortcut, bool showNotification, bool showConsole, bool markNewContent)
		{
			// Quantity is read only after parent.CheckQuantity, so the amount added reflects
			// whatever that call leaves.
			this.parent.CheckQuantity(shortcut);
			int added = 0;
			int adding = shortcut.Quantity;

			if (shortcut.Quantity > 0)
			{
				// contained is true when no entry with this ID exists yet. It is taken before
				// AddToList so that it reflects the state before this add.
				bool contained = !this.Contains(shortcut.ID);

				// addedItems records every ID ever added. The first add of an ID gets
				// MarkFirstAdd, and later adds get MarkEachAdd.
				if (this.addedItems.Contains(shortcut.ID))
				{
					if (markNewContent)
					{
						shortcut.MarkEachAdd();
					}
				}
				else
				{
					this.addedItems.Add(shortcut.ID);
					if (markNewContent)
					{
						shortcut.MarkFirstAdd();
					}
				}

				// AddToList may lower shortcut.Quantity while stacking, which is why adding was
				// captured beforehand.
				AddToList(shortcut, ref added, showNotification, showConsole, markNewContent); 

				if (added > 0)
				{
					//only auto add shortcut if new item was added
					if (contained)
					{
						this.parent.AutoAddShortcut(shortcut);
					}

					this.dataChanged = true;
					this.AddNotification(shortcut, added, showNotification, showConsole);
				}
			}

			//notification
			if (adding > 0 && added < adding && this.parent.showNotifications && showNotification)
			{
				// Example: adding 10 of which 6 fit shows the full notification for the remaining
				// 4.
				ORK.InventorySettings.notifications.full.Show(this.parent.GetOwner(), shortcut, adding-added);
			}

			return added > 0;
		}

		/// <summary>
		/// Called once per successful Add with the total quantity placed.
		/// </summary>
		public abstract void AddNotification(T shortcut, int addedQuantity, bool showNotification, bool showConsole);

		/// <summary>
		/// With the parent's add type in use, AutoStack first tops up equal entries and AutoSplit
		/// stores single units. Otherwise, or once AutoStack finds nothing that holds the rest, the
		/// shortcut is stored split into stacks no larger than stackLimit. A stackLimit of 0 or
		/// less means no limit. Every path stops at the first failed space check.
		/// </summary>
		protected virtual void AddToList(T shortcut, ref int addedQuantity, bool showNotification, bool showConsole,
		                         bool markNewContent)
		{
			if (shortcut != null)
			{
				int stackLimit = shortcut.StackLimit;
				//parent uses add type
				if (this.parent.UseAddType)
				{
					//automatic stacking
					if (shortcut.InventoryAddType == InventoryAddType.AutoStack)
					{
						List<T> temp = this.itemList.Values;
						for (int n = 0; n < temp.Count; n++)
						{
							// Example with limit 10: an equal stack of 8 receiving 5 is filled by
							// 2, and the scanning continues with 3. If no later equal stack takes
							// those 3, they fall through to plain adding as a new entry.
							if (temp[n].IsEqual(shortcut))
							{
								/* found the same, check stackLimit */
								if (stackLimit > 0 
									&& temp[n].Quantity + shortcut.Quantity > stackLimit)
								{
									//fill up...
									int fillUp = stackLimit - temp[n].Quantity;
									// The space check is skipped when InventorySpacePerStack is
									// set, since no new stack is created here.
									if (shortcut.InventorySpacePerStack || this.parent.CheckSpace(shortcut.GetOccupiedSpace(fillUp), true))
									{
										addedQuantity += fillUp;
										shortcut.Quantity -= fillUp;
										temp[n].Quantity += fillUp;
										if (markNewContent)
										{
											temp[n].MarkEachChange();
										}
										this.FireAdded(temp[n], fillUp, showNotification, showConsole, markNewContent);
									}
									else
									{
										/* no space left */ 
										return;
									}
								}
								else
								{
									/* simply add */
									/* no further adding */
									if (shortcut.InventorySpacePerStack || this.parent.CheckSpace(shortcut.GetOccupiedSpace(shortcut.Quantity), true))
									{
										addedQuantity += shortcut.Quantity;
										temp[n].Quantity += shortcut.Quantity;
										if (markNewContent)
										{
											temp[n].MarkEachChange();
										}
										this.FireAdded(temp[n], shortcut.Quantity, showNotification, showConsole, markNewContent);
									}
									// Returns even if the space check failed, so nothing of this
									// shortcut is added in that case.
									return;
								}
							}
						}
					}
					/* automatic splitting */
					else if (shortcut.InventoryAddType == InventoryAddType.AutoSplit)
					{
						//splitting...
						if (markNewContent)
						{
							// The source is marked before the copies are made from it.
							shortcut.MarkEachChange();
						}
						// shortcut.Quantity is not decreased here, so the loop runs once per unit.
						// Each unit is space-checked and stored as a separate copy of quantity 1.
						for (int n = 0; n < shortcut.Quantity; n++)
						{
							if (this.parent.CheckSpace(shortcut.GetOccupiedSpace(1), true))
							{
								addedQuantity++;

								T copy = shortcut.GetCopy(1) as T;
								if (copy != null)
								{
									this.AddToItemList(copy);
								}
								this.FireAdded(copy, 1, showNotification, showConsole, markNewContent);
							}
							else
							{
								return;
							}
						}
						return;
					}
				}
				/* simple adding */
				if (markNewContent)
				{
					shortcut.MarkEachChange();
				}

				// Example with limit 10: a quantity of 25 stores copies of 10 and 10, and the
				// shortcut itself keeps 5 and is stored last. A quantity of exactly 20 gives one
				// copy of 10 and then the shortcut with 10.
				if (stackLimit <= 0 || shortcut.Quantity <= stackLimit)
				{
					//simple adding, check space, add shortcut
					if (this.parent.CheckSpace(shortcut.GetOccupiedSpace(shortcut.Quantity), true))
					{
						addedQuantity += shortcut.Quantity;
						this.AddToItemList(shortcut);
						this.FireAdded(shortcut, shortcut.Quantity, showNotification, showConsole, markNewContent);
					}
				}
				else
				{
					//ups...use limit, fill up
					while(shortcut.Quantity > stackLimit)
					{
						if (this.parent.CheckSpace(shortcut.GetOccupiedSpace(stackLimit), true))
						{
							addedQuantity += stackLimit;

							//split and add
							T copy = shortcut.GetCopy(stackLimit) as T;
							if (copy != null)
							{
								this.AddToItemList(copy);
							}
							shortcut.Quantity -= stackLimit;
							this.FireAdded(copy, stackLimit, showNotification, showConsole, markNewContent);
						}
						else
						{
							return;
						}
					}
					//more left...
					if (shortcut.Quantity > 0 && this.parent.CheckSpace(shortcut.GetOccupiedSpace(shortcut.Quantity), true))
					{
						addedQuantity += shortcut.Quantity;
						this.AddToItemList(shortcut);
						this.FireAdded(shortcut, shortcut.Quantity, showNotification, showConsole, markNewContent);
					}
				}
			}
		}
		
		/// <summary>
		/// The timestamp is set before insertion, so every stored entry has one.
		/// </summary>
		protected virtual void AddToItemList(T item)
		{
			this.parent.SetTimestamp(item);
			this.itemList.Add(item);
		}
		
		#endregion
		
		#region Remove
		
		/// <summary>
		/// Removes the specified shortcut quantity from the list.
		/// </summary>
		/// <param name="shortcut">Shortcut to remove.</param>
		/// <param name="quantity">Quantity to remove.</param>
		/// <param name="showNotification">If set to <c>true</c> show notification.</param>
		/// <param name="showConsole">If set to <c>true</c> show console.</param>
		public virtual void Remove(T shortcut, int quantity, bool showNotification, bool showConsole)
		{
			//total removed
			int removed = 0;
			
			// A quantity of -1 means the whole quantity of the given shortcut.
			if (quantity == -1)
			{
				quantity = shortcut.Quantity;
			}
			
			//remove same guid
			if (this.itemList.Contains(shortcut))
			{
				// First pass: the same entry, found by GUID. Example: removing 7 when this entry
				// holds 3 and an equal stack holds 5 removes this entry, leaves 4, and the second
				// pass lowers the other stack to 1.
				T temp = this.itemList.Get(shortcut.GUID);
				if (temp.Quantity <= quantity)
				{
					quantity -= temp.Quantity;
					removed = temp.Quantity;
					//remove
					this.parent.CheckSpace(-temp.GetOccupiedSpace(temp.Quantity), true);
					this.itemList.Remove(temp);
				}
				else
				{
					//decrease
					temp.Quantity -= quantity;
					removed = quantity;
					// A partial decrease releases space only when space is not counted per stack.
					if (!temp.InventorySpacePerStack)
					{
						this.parent.CheckSpace(-temp.GetOccupiedSpace(quantity), true);
					}
					quantity = 0;
				}
			}
			
			//remove earliest
			if (quantity > 0)
			{
				// Second pass: entries equal to the shortcut, in list order.
				List<T> temp = this.itemList.Values;
				for (int n = 0; n < temp.Count; n++)
				{
					if (temp[n].IsEqual(shortcut))
					{
						if (temp[n].Quantity <= quantity)
						{
							quantity -= temp[n].Quantity;
							removed += temp[n].Quantity;
							//remove
							this.parent.CheckSpace(-shortcut.GetOccupiedSpace(temp[n].Quantity), true);
							// The post-decrement removes temp[n] and steps n back one, so the loop
							// looks at the same index again next.
							this.itemList.Remove(temp[n--]);
							if (quantity <= 0)
							{
								break;
							}
						}
						else
						{
							//decrease
							temp[n].Quantity -= quantity;
							removed += quantity;
							if (!shortcut.InventorySpacePerStack)
							{
								this.parent.CheckSpace(-shortcut.GetOccupiedSpace(quantity), true);
							}
							quantity = 0;
							break;
						}
					}
				}
			}
			
			//...remove other keeping the ID
			if (quantity > 0)
			{
				// Third pass: any entry with the same item ID, even if not equal.
				List<T> temp = this.itemList.Values;
				for (int n = 0; n < temp.Count; n++)
				{
					if (temp[n].ID == shortcut.ID)
					{
						if (temp[n].Quantity <= quantity)
						{
							quantity -= temp[n].Quantity;
							removed += temp[n].Quantity;
							//remove
							this.parent.CheckSpace(-shortcut.GetOccupiedSpace(temp[n].Quantity), true);
							this.itemList.Remove(temp[n--]);
							if (quantity <= 0)
							{
								break;
							}
						}
						else
						{
							//decrease
							temp[n].Quantity -= quantity;
							removed += quantity;
							if (!shortcut.InventorySpacePerStack)
							{
								this.parent.CheckSpace(-shortcut.GetOccupiedSpace(quantity), true);
							}
							break;
						}
					}
				}
			}

			// Runs even when nothing was removed, so RemoveNotification may receive 0.
			this.dataChanged = true;
			this.RemoveNotification(shortcut, removed, showNotification, showConsole);
		}

		public abstract void RemoveNotification(T shortcut, int removedQuantity, bool showNotification, bool showConsole);

		#endregion
		#endregion

		#region Use items
		
		/// <summary>
		/// The Contains test only skips types already present in the list, because AddTypeToList
		/// decides which ID is actually added for parentType.
		/// </summary>
		public virtual List<int> GetUseableItemTypes(UseableIn useIn, int parentType)
		{
			this.UpdateLists();

			List<int> list = new List<int>();
			List<T> temp = this.itemList.Values;
			for (int n = 0; n < temp.Count; n++)
			{
				if (temp[n].IsUseable(useIn) 
				    && !list.Contains(temp[n].ItemTypeID))
				{
					ORK.ItemTypes.Get(temp[n].ItemTypeID).AddTypeToList(parentType, ref list);
				}
			}
			return list;
		}

		public virtual bool HasUseableItems(UseableIn useIn)
		{
			this.UpdateLists();
			List<T> temp = this.itemList.Values;
			for (int n = 0; n < temp.Count; n++)
			{
				if (temp[n].IsUseable(useIn))
				{
					return true;
				}
			}
			return false;
		}

		public virtual bool HasUseableItemsByType(int typeID, UseableIn useIn, bool checkParent)
		{
			this.UpdateLists();

			// A negative typeID means any type and defers to HasUseableItems.
			if (typeID < 0)
			{
				return this.HasUseableItems(useIn);
			}

			List<T> temp = this.itemList.Values;
			for (int n = 0; n < temp.Count; n++)
			{
				if (temp[n].IsUseable(useIn) && 
				    (temp[n].ItemTypeID == typeID || (checkParent && ORK.ItemTypes.Get(temp[n].ItemTypeID).IsSubTypeOf(typeID))))
				{
					return true;
				}
			}
			return false;
		}

		#endregion

		#region SaveGame

		public virtual DataObject SaveGame()
		{
			DataObject data = new DataObject();
			
			// The array is sized from the entry count, and each slot receives that entry's own
			// saved data.
			DataObject[] list = new DataObject[this.itemList.Count];
			List<T> temp = this.itemList.Values;
			for (int n = 0; n < temp.Count; n++)
			{
				list[n] = temp[n].SaveGame();
			}
			data.Set("itemList", list);
			
			if (this.addedItems.Count > 0)
			{
				// The key is left out when nothing has been added, and LoadGame then leaves
				// addedItems empty.
				data.Set("addedItems", this.addedItems.ToArray());
			}
			
			return data;
		}

		public virtual void LoadGame(DataObject data)
		{
			// Clearing first means that null data leaves an empty collection.
			this.Clear();
			
			if (data != null)
			{
				int[] addedItems = null;
				data.Get("addedItems", out addedItems);
				if (addedItems != null && addedItems.Length > 0)
				{
					this.addedItems.AddRange(addedItems);
				}

				int maxCount = this.MaxCount;
				
				DataObject[] list = data.GetFileArray("itemList");
				
				if (list != null)
				{
					for (int n = 0; n < list.Length; n++)
					{
						T temp = new T();
						if (temp != null)
						{
							temp.LoadGame(list[n]);
							// Entries whose ID falls outside 0 to MaxCount - 1 are dropped. For
							// example, with a MaxCount of 50, ID 50 is skipped. Kept entries add
							// their occupied space to the parent but get no timestamp and raise no
							// Added event.
							if (temp.ID >= 0 && temp.ID < maxCount)
							{
								this.itemList.Add(temp);
								this.parent.AddOccupiedSpace(temp);
							}
						}
					}
				}
				
				this.dataChanged = true;
			}
		}

		/// <summary>
		/// Like LoadGame, but takes the entry array directly and rebuilds addedItems from the IDs
		/// it keeps, without duplicates.
		/// </summary>
		public virtual void UpdateLoadGame(DataObject[] data)
		{
			this.Clear();

			if (data != null && data.Length > 0)
			{
				int maxCount = this.MaxCount;

				for (int n = 0; n < data.Length; n++)
				{
					T temp = new T();
					temp.LoadGame(data[n]);
					if (temp.ID >= 0 && temp.ID < maxCount)
					{
						this.itemList.Add(temp);
						this.parent.AddOccupiedSpace(temp);

						if (!this.addedItems.Contains(temp.ID))
						{
							this.addedItems.Add(temp.ID);
						}
					}
				}
				
				this.dataChanged = true;
			}
		}

		/// <summary>
		/// Exclusive upper bound for entry IDs accepted when loading.
		/// </summary>
		protected abstract int MaxCount { get; }

		#endregion

		/// <summary>
		/// Raised through FireAdded for each stack that gains quantity during AddToList.
		/// </summary>
		public event InventoryAdded Added
		{
			add { this.addedHandler += value; }
			remove { this.addedHandler -= value; }
		}
	}
}
