using System.Collections.Generic;
using MivoDor.AI;

namespace MivoDor
{
	/// <summary>
	/// AIRuleset inventory.
	/// </summary>
	public class AIRulesetInventory : InventoryCollection<AIRulesetShortcut>
	{
		/// <summary>
		/// The AI type IDs of the items.
		/// </summary>
		protected List<int> aiType = new List<int>();
		/// <summary>
		/// The new AI type IDs of all new items.
		/// </summary>
		protected List<int> newAIType = new List<int>();

		/// <summary>
		/// Initializes a new instance of the AIRulesetInventory class.
		/// </summary>
		/// <param name="parent">The parent Inventory.</param>
		public AIRulesetInventory(Inventory parent) : base(parent)
		{}
		
		#region Content

		/// <summary>
		/// Gets the maximum amount of shortcuts for this collection.
		/// </summary>
		/// <value>The maximum amount of shortcuts for this collection</value>
		protected override int MaxCount
		{
			// Caps the collection at the number of AI rulesets defined in the project, so each
			// ruleset ID can appear at most once.
			get { return ORK.AIRulesets.Count; }
		}
		
		/// <summary>
		/// Removes all Shortcuts.
		/// </summary>
		public override void Clear()
		{
			// Clears the derived type lists before the base clears the stored shortcuts, so no
			// stale type IDs outlive the contents.
			this.aiType.Clear();
			this.newAIType.Clear();
			
			base.Clear();
		}
		
		#endregion
		
		#region InventoryCollection
		
		/// <summary>
		/// Updates the lists.
		/// </summary>
		public override void UpdateLists()
		{
			// Rebuilds only when something changed since the last rebuild; the add, remove and
			// load paths set the flag.
			if (this.dataChanged == true)
			{
				this.aiType.Clear();
				this.newAIType.Clear();
				this.itemType.Clear();
				this.newItemType.Clear();
				
				List<AIRulesetShortcut> inv = this.itemList.Values;
				for (int i = 0; i < inv.Count; i++)
				{
					// An item type is recorded only the first time its AI type is seen, so a
					// second AI type sharing that item type adds nothing.
					if (this.aiType.Contains(inv[i].TypeID) == false)
					{
						this.aiType.Add(inv[i].TypeID);
						
						int type = inv[i].ItemTypeID;
						if (this.itemType.Contains(type) == false)
						{
							this.itemType.Add(type);
						}
					}
					// A type counts as new if any one shortcut of it is still marked new.
					if (inv[i].IsNewContent == true && this.newAIType.Contains(inv[i].TypeID) == false)
					{
						this.newAIType.Add(inv[i].TypeID);
						
						int type = inv[i].ItemTypeID;
						if (this.newItemType.Contains(type) == false)
						{
							this.newItemType.Add(type);
						}
					}
				}
				this.dataChanged = false;
			}
		}
		
		#endregion
		
		#region Retrieve
		
		/// <summary>
		/// Determines whether this instance contains the AIRuleset with the specified id and quantity.
		/// </summary>
		/// <returns><c>true</c> if this instance contains the specified id and quantity; otherwise, <c>false</c>.</returns>
		/// <param name="id">The ID of the AIRuleset.</param>
		/// <param name="quantity">The requested quantity.</param>
		public override bool Contains(int id, int quantity)
		{
			List<AIRulesetShortcut> inv = this.itemList.Values;
			for (int i = 0; i < inv.Count; i++)
			{
				if (inv[i].ID == id)
				{
					// Without useQuantity, owning the entry at all satisfies any requested
					// quantity.
					return (inv[i].Setting.useQuantity == false || inv[i].Quantity >= quantity);
				}
			}
			return false;
		}
		
		/// <summary>
		/// Gets the quantity of the AIRuleset with the specified id.
		/// </summary>
		/// <returns>The count.</returns>
		/// <param name="id">The id of the AIRuleset.</param>
		public override int GetCount(int id)
		{
			List<AIRulesetShortcut> inv = this.itemList.Values;
			for (int i = 0; i < inv.Count; i++)
			{
				if (inv[i].ID == id)
				{
					return inv[i].Quantity;
				}
			}
			return 0;
		}
		
		/// <summary>
		/// Gets the equipped count of the AIRuleset with the specified id.
		/// </summary>
		/// <returns>The equipped count.</returns>
		/// <param name="id">The id of the AIRuleset.</param>
		public int GetEquippedCount(int id)
		{
			int quantity = 0;
			// Counts equipped slots across the active group only; null members are skipped.
			List<Combatant> group = ORK.Game.ActiveGroup.GetGroup();
			for (int i = 0; i < group.Count; i++)
			{
				if (group[i] != null)
				{
					for (int j = 0; j < group[i].AI.AIRulesetSlot.Length; j++)
					{
						if (group[i].AI.AIRulesetSlot[j].Equipped == true && group[i].AI.AIRulesetSlot[j].AIRuleset.ID == id)
						{
							quantity++;
						}
					}
				}
			}
			return quantity;
		}

		/// <summary>
		/// Get the specified id and quantity.
		/// The removal is not handled by the AIRulesetInventory.
		/// </summary>
		/// <returns>The requested shortcutlist.</returns>
		/// <param name="id">The ID of the AIRuleset.</param>
		/// <param name="quantity">The requested quantity.</param>
		/// <param name="list">The list to add shortcuts to.</param>
		public override void Get(int id, int quantity, ref List<IShortcut> list)
		{
			List<AIRulesetShortcut> inv = this.itemList.Values;
			for (int i = 0; i < inv.Count; i++)
			{
				if (inv[i].ID == id)
				{
					// A stored quantity at or below the request is handed out as the stored
					// shortcut itself, so the caller may get fewer than asked for.
					if (inv[i].Quantity <= quantity)
					{
						list.Add(inv[i]);
					}
					else if (inv[i].Quantity > quantity)
					{
						// A larger stock is split by a copy with the requested quantity; removal
						// is left to the caller.
						list.Add(inv[i].GetCopy(quantity));
					}
					return;
				}
			}
		}

		/// <summary>
		/// Gets the AIRuleset with the specified ID and automatically removes it if useQuantity is enabled.
		/// </summary>
		/// <returns><c>true</c>, if equip was gotten, <c>false</c> otherwise.</returns>
		/// <param name="id">The ID of the AIRuleset.</param>
		public bool GetEquip(int id)
		{
			List<AIRulesetShortcut> inv = this.itemList.Values;
			for (int i = 0; i < inv.Count; i++)
			{
				// A stored quantity below 1 makes the ruleset count as unavailable here, even when
				// useQuantity is off.
				if (inv[i].ID == id && inv[i].Quantity >= 1)
				{
					if (inv[i].Setting.useQuantity == true)
					{
						// Takes one through the parent with notices and console output off.
						this.parent.RemoveAccess(inv[i], 1, false, false);
					}
					return true;
				}
			}
			return false;
		}
		
		/// <summary>
		/// Gets the AIRulesets with the specified AIType.
		/// </summary>
		/// <returns>The AIRulesets.</returns>
		/// <param name="typeID">The type identifier.</param>
		/// <param name="checkParent">if set to <c>true</c> it checks the sub aiTypes as well.</param>
		public List<AIRulesetShortcut> GetByAIType(int typeID, bool checkParent)
		{
			List<AIRulesetShortcut> list = new List<AIRulesetShortcut>();
			this.GetByAIType(typeID, checkParent, ref list);
			return list;
		}
		
		/// <summary>
		/// Gets the AIRulesets with the specified AIType.
		/// </summary>
		/// <param name="typeID">The type identifier.</param>
		/// <param name="checkParent">if set to <c>true</c> checks sub AITypes.</param>
		/// <param name="list">The AIRulesets.</param>
		public void GetByAIType(int typeID, bool checkParent, ref List<AIRulesetShortcut> list)
		{
			List<AIRulesetShortcut> inv = this.itemList.Values;
			for (int i = 0; i < inv.Count; i++)
			{
				// A type ID of -1 matches every stored ruleset.
				if (typeID == -1 || inv[i].TypeID == typeID ||
				    (checkParent == true && ORK.AITypes.Get(inv[i].TypeID).IsSubTypeOf(typeID)))
				{
					list.Add(inv[i]);
				}
			}
		}
		
		/// <summary>
		/// Checks if the list contains the specified AIType.
		/// </summary>
		/// <returns><c>true</c> if the list contains, <c>false</c> otherwise.</returns>
		/// <param name="checkParent">If set to <c>true</c> also checks sub AITypes.</param>
		/// <param name="typeID">The AIType.</param>
		/// <param name="list">The list to check in.</param>
		protected virtual bool CheckAIType(bool checkParent, int typeID, List<int> list)
		{
			// Remembers types already found not to be subtypes, so the hierarchy lookup runs once
			// per distinct type.
			List<int> checkedTypes = new List<int>();
			for (int i = 0; i < list.Count; i++)
			{
				if (list[i] == typeID)
				{
					return true;
				}
				else if (checkParent == true)
				{
					if (checkedTypes.Contains(list[i]) == false)
					{
						if (ORK.AITypes.Get(list[i]).IsSubTypeOf(typeID) == true)
						{
							return true;
						}
						else
						{
							checkedTypes.Add(list[i]);
						}
					}
				}
			}
			return false;
		}
		
		/// <summary>
		/// Gets the AITypes of all contained AIRulesets.
		/// </summary>
		/// <returns>The list of AITypes present in this inventory.</returns>
		/// <param name="parentType">The parent type which should be added to the list as well, -1 to do not add the parent type.</param>
		public virtual List<int> GetAITypes(int parentType)
		{
			// The cached type list may be stale after changes, so it is rebuilt before reading.
			if (this.dataChanged == true)
			{
				this.UpdateLists();
			}
			
			List<int> list = new List<int>();
			for (int i = 0; i < this.aiType.Count; i++)
			{
				ORK.AITypes.Get(this.aiType[i]).AddTypeToList(parentType, ref list);
			}
			return list;
		}
		
		/// <summary>
		/// Checks for new contents of the specified AITypes.
		/// </summary>
		/// <returns><c>true</c>, if there are new AIRulesets, <c>false</c> otherwise.</returns>
		/// <param name="checkParent">If set to <c>true</c> checks for sub AITypes.</param>
		/// <param name="types">The list of AITypes.</param>
		public virtual bool HasNewAITypes(bool checkParent, List<int> types)
		{
			if (this.dataChanged == true)
			{
				this.UpdateLists();
			}
			
			if (this.newAIType.Count > 0)
			{
				for (int i = 0; i < types.Count; i++)
				{
					// Negative type IDs in the request are ignored.
					if (types[i] >= 0 && this.HasAIType(checkParent, types[i], true) == true)
					{
						return true;
					}
				}
			}
			
			return false;
		}
		
		/// <summary>
		/// Checks for the existence of a certain AIType.
		/// </summary>
		/// <returns><c>true</c> if there is an item of that type, <c>false</c> otherwise.</returns>
		/// <param name="checkParent">If set to <c>true</c> checks for sub AITypes.</param>
		/// <param name="typeID">The AIType IDs.</param>
		/// <param name="checkNewContent">If set to <c>true</c> checks only for new AIRulesets.</param>
		public virtual bool HasAIType(bool checkParent, int typeID, bool checkNewContent)
		{
			if (this.dataChanged == true)
			{
				this.UpdateLists();
			}
			// checkNewContent picks the list of types that still hold new content.
			return this.CheckAIType(checkParent, typeID, (checkNewContent == true ? this.newAIType : this.aiType));
		}
		
		#endregion
		
		#region Add/Remove
		
		/// <summary>
		/// Adds a new AIRuleset.
		/// </summary>
		/// <param name="shortcut">The AIRuleset shortcut.</param>
		/// <param name="markNewContent">If set to <c>true</c> marks the shortcut as new.</param>
		protected virtual void AddNew(AIRulesetShortcut shortcut, bool markNewContent)
		{
			// AddedItems keeps every ID ever gained, telling the first add from later ones.
			this.AddToItemList(shortcut);
			if (this.addedItems.Contains(shortcut.ID) == true)
			{
				if (markNewContent == true)
				{
					MarkNewContent.AIRuleset.MarkEachAdd(shortcut);
				}
			}
			else
			{
				this.addedItems.Add(shortcut.ID);
				if (markNewContent == true)
				{
					MarkNewContent.AIRuleset.MarkFirstAdd(shortcut);
				}
			}
		}
		
		/// <summary>
		/// Adds the AIRulesets with the specified AIType.
		/// </summary>
		/// <param name="typeID">The AIType.</param>
		/// <param name="checkParent">If set to <c>true</c> checks the sub AITypes as well.</param>
		/// <param name="quantity">The quantity of each AIRuleset.</param>
		/// <param name="showNotification">If set to <c>true</c> shows an addition notification.</param>
		/// <param name="showConsole">If set to <c>true</c> shows an addition console print.</param>
		public virtual void AddAIType(int typeID, bool checkParent, int quantity, bool showNotification, bool showConsole)
		{
			// Walks every ruleset defined in the project and adds each matching one, always marked
			// as new.
			for (int i = 0; i < ORK.AIRulesets.Count; i++)
			{
				MivoDor.AI.AIRuleset type = ORK.AIRulesets.Get(i);
				if (type.typeID == typeID || 
				    (checkParent == true && ORK.AITypes.Get(type.typeID).IsSubTypeOf(typeID)))
				{
					this.parent.AddAccess(new AIRulesetShortcut(i, quantity),
					                      showNotification, showConsole, true);
				}
			}
		}
		
		/// <summary>
		/// Adds the specified shortcut to the inventory.
		/// </summary>
		/// <param name="shortcut">The shortcut.</param>
		/// <param name="showNotification">If set to <c>true</c> shows an addition notification.</param>
		/// <param name="showConsole">If set to <c>true</c> shows an addition console print.</param>
		/// <param name="markNewContent">If set to <c>true</c> marks the shortcut as new.</param>
		public override bool Add(AIRulesetShortcut shortcut, bool showNotification, bool showConsole, bool markNewContent)
		{
			bool added = false;
			// Saved before the merge replaces the shortcut, so the notice reports the added
			// amount, not the new total.
			int addedQuantity = shortcut.Quantity;
			
			if (shortcut.Setting.useQuantity == true)
			{
				List<AIRulesetShortcut> inv = this.itemList.Values;
				for (int i = 0; i < inv.Count; i++)
				{
					if (inv[i].ID == shortcut.ID)
					{
						// Merges into the stored shortcut instead of keeping a second entry for
						// the same ID.
						inv[i].Quantity += shortcut.Quantity;
						shortcut = inv[i];
						
						added = true;
						if (markNewContent == true)
						{
							MarkNewContent.AIRuleset.MarkEachChange(inv[i]);
						}
					}
				}
				if (added == false)
				{
					this.AddNew(shortcut, markNewContent);
					added = true;
				}
			}
			else if (this.Contains(shortcut.ID) == false)
			{
				// Without useQuantity, a ruleset is held at most once with quantity 1; adding one
				// already held returns false.
				shortcut.Quantity = 1;
				addedQuantity = 1;
				this.AddNew(shortcut, markNewContent);
				added = true;
			}
			
			if (added == true)
			{
				this.FireAdded(shortcut, addedQuantity, showNotification, showConsole, markNewContent);
				this.AddNotification(shortcut, addedQuantity, showNotification, showConsole);
			}
			return added;
		}
		
		/// <summary>
		/// Removes the AIRulesets with the specified AIType.
		/// </summary>
		/// <param name="typeID">The AIType ID.</param>
		/// <param name="checkParent">If set to <c>true</c> checks the sub AITypes as well.</param>
		/// <param name="quantity">The quantity to remove.</param>
		/// <param name="showNotification">If set to <c>true</c> shows an removal notification.</param>
		/// <param name="showConsole">If set to <c>true</c> shows a removal console print.</param>
		public virtual void RemoveAIType(int typeID, bool checkParent, int quantity, bool showNotification, bool showConsole)
		{
			// The parent's RemoveAccess may drop entries from this same list while the loop runs.
			List<AIRulesetShortcut> inv = this.itemList.Values;
			for (int i = 0; i < inv.Count; i++)
			{
				if (inv[i].TypeID == typeID || 
				    (checkParent == true && ORK.AITypes.Get(inv[i].TypeID).IsSubTypeOf(typeID)))
				{
					this.parent.RemoveAccess(inv[i], quantity, showNotification, showConsole);
				}
			}
		}
		
		/// <summary>
		/// Removes the specified shortcut.
		/// </summary>
		/// <param name="shortcut">The shortcut.</param>
		/// <param name="quantity">The quantity to remove, -1 removes the shortcut's whole quantity.</param>
		/// <param name="showNotification">If set to <c>true</c> shows an removal notification.</param>
		/// <param name="showConsole">If set to <c>true</c> shows an removal console print.</param>
		public override void Remove(AIRulesetShortcut shortcut, int quantity, bool showNotification, bool showConsole)
		{
			if (shortcut != null)
			{
				if (quantity == -1)
				{
					// -1 means the whole quantity of the passed shortcut.
					quantity = shortcut.Quantity;
				}
				
				List<AIRulesetShortcut> inv = this.itemList.Values;
				for (int i = 0; i < inv.Count; i++)
				{
					if (inv[i].ID == shortcut.ID)
					{
						// Kept so the notice still has the shortcut after it leaves the list.
						AIRulesetShortcut tmp = inv[i];
						if (inv[i].Quantity <= quantity)
						{
							// Clamps the removal to what is stored; for example, asking 5 of 3
							// reports 3.
							quantity = inv[i].Quantity;
							this.itemList.Remove(inv[i]);
						}
						else
						{
							inv[i].Quantity -= quantity;
						}
						this.RemoveNotification(tmp, quantity, showNotification, showConsole);
						break;
					}
				}
			}
		}
		
		/// <summary>
		/// Adds the notification for adding the item.
		/// </summary>
		/// <param name="shortcut">The shortcut.</param>
		/// <param name="addedQuantity">The added quantity.</param>
		/// <param name="showNotification">If set to <c>true</c> shows the notification.</param>
		/// <param name="showConsole">If set to <c>true</c> shows the console print.</param>
		public override void AddNotification(AIRulesetShortcut shortcut, int addedQuantity,
		                                     bool showNotification, bool showConsole)
		{
			if (this.parent.showNotifications == true && showNotification == true)
			{
				if (shortcut.Setting.ownNotifications == true)
				{
					shortcut.Setting.addedNotification.Show(shortcut.Setting, addedQuantity);
				}
				else
				{
					ORK.InventorySettings.notifications.aiRulesetAdded.Show(shortcut.Setting, addedQuantity);
				}
			}
			
			if (showConsole == true && ORK.ConsoleSettings.displayInventory == true && this.parent.IsPlayerOwned() == true)
			{
				if (shortcut.Setting.ownConsoleAdd == true)
				{
					shortcut.Setting.consoleAdd.Print(shortcut, addedQuantity);
				}
				else
				{
					ORK.ConsoleSettings.aiRulesetAdd.Print(shortcut, addedQuantity);
				}
			}
			
			// Marks the derived type lists stale so the next read rebuilds them.
			this.dataChanged = true;
			this.parent.FireChanged(ItemDropType.AIRuleset, shortcut.ID, 0, addedQuantity, shortcut,
			                        showNotification, showConsole);
		}
		
		/// <summary>
		/// Removes the notification for removing the item.
		/// </summary>
		/// <param name="shortcut">The shortcut.</param>
		/// <param name="removedQuantity">The removedQuantity.</param>
		/// <param name="showNotification">If set to <c>true</c> shows the notification.</param>
		/// <param name="showConsole">If set to <c>true</c> shows the console print.</param>
		public override void RemoveNotification(AIRulesetShortcut shortcut, int removedQuantity,
		                                        bool showNotification, bool showConsole)
		{
			if (this.parent.showNotifications == true && showNotification == true)
			{
				if (shortcut.Setting.ownNotifications == true)
				{
					shortcut.Setting.removedNotification.Show(shortcut.Setting, removedQuantity);
				}
				else
				{
					ORK.InventorySettings.notifications.aiRulesetRemoved.Show(shortcut.Setting, removedQuantity);
				}
			}
			
			if (showConsole == true && ORK.ConsoleSettings.displayInventory == true && this.parent.IsPlayerOwned() == true)
			{
				if (shortcut.Setting.ownConsoleRemove == true)
				{
					shortcut.Setting.consoleRemove.Print(shortcut, removedQuantity);
				}
				else
				{
					ORK.ConsoleSettings.aiRulesetRemove.Print(shortcut, removedQuantity);
				}
			}
			
			this.dataChanged = true;
			// Passed as a negative change, so listeners can tell removal from addition by sign.
			this.parent.FireChanged(ItemDropType.AIRuleset, shortcut.ID, 0, -removedQuantity, shortcut,
			                        showNotification, showConsole);
		}
		
		#endregion
		
		#region Save / Load
		
		/// <summary>
		/// Loads the game.
		/// </summary>
		/// <param name="data">The data.</param>
		public override void LoadGame(DataObject data)
		{
			// Clears first so a load never merges with current contents, even when the data is
			// null.
			this.Clear();
			if (data != null)
			{
				// Data holding an "itemList" array is handled by the base loader; otherwise the
				// separate keys below are read.
				if (data.ContainsArray<DataObject>("itemList") == true)
				{
					base.LoadGame(data);
				}
				else
				{
					int[] tmpAddedNames;
					data.Get("addedAIRulesets", out tmpAddedNames);
					if (tmpAddedNames != null && tmpAddedNames.Length > 0)
					{
						this.addedItems.AddRange(tmpAddedNames);
					}
					
					// Stored rulesets are restored only when the save game menu keeps AI rulesets;
					// the list of gained IDs is restored either way.
					if (ORK.SaveGameMenu.aiRulesets == true)
					{
						DataObject[] aibdata = data.GetFileArray("aiRulesets");
						if (aibdata != null)
						{
							for (int i = 0; i < aibdata.Length; i++)
							{
								AIRulesetShortcut aib = new AIRulesetShortcut();
								aib.LoadGame(aibdata[i]);
								
								// Drops saved entries whose ID no longer exists in the project.
								if (aib.ID >= 0 && aib.ID < ORK.AIRulesets.Count)
								{
									this.itemList.Add(aib);
									// A restored entry always counts as gained.
									if (this.addedItems.Contains(aib.ID) == false)
									{
										this.addedItems.Add(aib.ID);
									}
								}
							}
						}
					}
					
					this.dataChanged = true;
				}
			}
		}
		
		#endregion
	}
}
