/*
 * Holds an inventory's AI behaviours and AI rulesets as shortcut entries with quantities, together
 * with a record of every ID ever added and cached lists of the AI type IDs currently held. Add,
 * remove and clear operations set a dirty flag, and each type query first rebuilds the cached type
 * lists through UpdateLists when that flag is set. Adds and removes show notifications and console
 * messages as configured, then report the change to the owning inventory through FireChanged.
 * SaveGame and LoadGame write and restore the entries and the added-ID history, and LoadGame drops
 * entries whose ID lies outside the configured range.
 */
using System.Collections.Generic;

namespace MivoDor.AI
{
	public class AICollectionHandler : ISaveData
	{
		/// <summary>
		/// Owning inventory; every change is reported to it through MarkFireChanged or FireChanged.
		/// </summary>
		private Inventory inventory;
		
		/// <summary>
		/// Held entries. The add paths keep at most one entry per ID: quantity-based settings add
		/// onto the existing entry, and other settings are added only when not yet held.
		/// </summary>
		private List<AIBehaviourShortcut> aiBehaviours = new List<AIBehaviourShortcut>();
		private List<AIRulesetShortcut> aiRulesets = new List<AIRulesetShortcut>();
		
		/// <summary>
		/// Distinct type IDs of the held entries, rebuilt by UpdateLists; only current while
		/// dataChanged is false.
		/// </summary>
		private List<int> aiTypeBehaviour = new List<int>();
		private List<int> aiTypeRuleset = new List<int>();

		/// <summary>
		/// Dirty flag, set by every add, remove and clear and reset only in UpdateLists, so the
		/// cached type lists are rebuilt lazily on the next type query.
		/// </summary>
		private bool dataChanged = false;
		
		/// <summary>
		/// IDs ever added. Single removals leave them here, so a later re-add is marked as a repeat
		/// add rather than a first add; only Clear and the RemoveAll methods empty them.
		/// </summary>
		private List<int> addedAIBehaviours = new List<int>();
		private List<int> addedAIRulesets = new List<int>();
		
		/// <summary>
		/// Distinct type IDs among held entries flagged IsNewContent; a subset of the matching full
		/// type list.
		/// </summary>
		private List<int> newAITypeBehaviour = new List<int>();
		private List<int> newAITypeRuleset = new List<int>();
		
		
		public AICollectionHandler(Inventory inventory)
		{
			this.inventory = inventory;
		}
		
		
		/// <summary>
		/// Resets both kinds, including the added-ID history, and raises the inventory change at
		/// once through MarkDataChanged(true).
		/// </summary>
		public void Clear()
		{
			this.aiBehaviours.Clear();
			this.aiRulesets.Clear();
			
			this.addedAIBehaviours.Clear();
			this.addedAIRulesets.Clear();
			
			this.aiTypeBehaviour.Clear();
			this.aiTypeRuleset.Clear();
			
			this.newAITypeBehaviour.Clear();
			this.newAITypeRuleset.Clear();
			
			this.MarkDataChanged(true);
		}
		
		
		/// <summary>
		/// Rebuilds all four type lists from scratch, using Contains to skip duplicates. For
		/// example, behaviours of types 3, 3 and 5 where only the second is new content give
		/// aiTypeBehaviour [3, 5] and newAITypeBehaviour [3].
		/// </summary>
		private void UpdateLists()
		{
			this.aiTypeBehaviour.Clear();
			this.aiTypeRuleset.Clear();
			this.newAITypeBehaviour.Clear();
			this.newAITypeRuleset.Clear();
			for (int i = 0; i < this.aiBehaviours.Count; i++)
			{
				if (!this.aiTypeBehaviour.Contains(this.aiBehaviours[i].TypeID))
				{
					this.aiTypeBehaviour.Add(this.aiBehaviours[i].TypeID);
				}
				if (this.aiBehaviours[i].IsNewContent 
					&& !this.newAITypeBehaviour.Contains(this.aiBehaviours[i].TypeID))
				{
					this.newAITypeBehaviour.Add(this.aiBehaviours[i].TypeID);
				}
			}
			for (int i = 0; i < this.aiRulesets.Count; i++)
			{
				if (!this.aiTypeRuleset.Contains(this.aiRulesets[i].TypeID))
				{
					this.aiTypeRuleset.Add(this.aiRulesets[i].TypeID);
				}
				if (this.aiRulesets[i].IsNewContent 
					&& !this.newAITypeRuleset.Contains(this.aiRulesets[i].TypeID))
				{
					this.newAITypeRuleset.Add(this.aiRulesets[i].TypeID);
				}
			}
			this.dataChanged = false;
		}
		
		/// <summary>
		/// Forwards the change to the inventory only while dirty. It does not reset the flag,
		/// because only UpdateLists does that.
		/// </summary>
		public void CheckDataChanged()
		{
			if (this.dataChanged)
			{
				this.inventory.MarkFireChanged();
			}
		}
		
		/// <summary>
		/// Always marks the type caches stale. The inventory is only told when fireChanged is true.
		/// </summary>
		public void MarkDataChanged(bool fireChanged)
		{
			this.dataChanged = true;
			if (fireChanged)
			{
				this.inventory.MarkFireChanged();
			}
		}
		
		
		/// <summary>
		/// An exact match returns at once. With checkParent, each distinct held type is looked up
		/// in ORK.AITypes once and tested with IsSubTypeOf; checkedIDs skips repeat lookups. An
		/// empty list gives false.
		/// </summary>
		private bool CheckType(bool checkParent, int typeID, List<int> list)
		{
			List<int> checkedIDs = new List<int>();
			for (int i = 0; i < list.Count; i++)
			{
				if (list[i] == typeID)
				{
					return true;
				}
				if (checkParent)
				{
					if (!checkedIDs.Contains(list[i]))
					{
						if (ORK.AITypes.Get(list[i]).IsSubTypeOf(typeID))
						{
							return true;
						}
						checkedIDs.Add(list[i]);
					}
				}
			}
			return false;
		}
		
		
		
		/// <summary>
		/// Refreshes the caches if dirty, then lets each held behaviour type add itself to a new
		/// list relative to parentType through AddTypeToList.
		/// </summary>
		public List<int> GetAIBehaviourTypes(int parentType)
		{
			if (this.dataChanged)
			{
				this.UpdateLists();
			}
			List<int> list = new List<int>();
			for (int i = 0; i < this.aiTypeBehaviour.Count; i++)
			{
				ORK.AITypes.Get(this.aiTypeBehaviour[i]).AddTypeToList(
					parentType, ref list);
			}
			return list;
		}
		
		/// <summary>
		/// Returns false at once when no new-content type is held. Negative entries in types are
		/// skipped, and an empty types list also gives false.
		/// </summary>
		public bool HasNewAIBehaviourTypes(bool checkParent, List<int> types)
		{
			if (this.dataChanged)
			{
				this.UpdateLists();
			}
			if (this.newAITypeBehaviour.Count > 0)
			{
				for (int i = 0; i < types.Count; i++)
				{
					if (types[i] >= 0 && this.HasAIBehaviourType(checkParent, types[i], true))
					{
						return true;
					}
				}
			}
			return false;
		}
		
		/// <summary>
		/// checkNewContent chooses which cached list is searched: the new-content types or all held
		/// types.
		/// </summary>
		public bool HasAIBehaviourType(bool checkParent, int typeID, bool checkNewContent)
		{	
			if (this.dataChanged)
			{
				this.UpdateLists();
			}
			return this.CheckType(checkParent, typeID, 
				checkNewContent ? this.newAITypeBehaviour : this.aiTypeBehaviour);
		}
		
		
		/// <summary>
		/// Same as GetAIBehaviourTypes, built from the held ruleset types.
		/// </summary>
		public List<int> GetAIRulesetTypes(int parentType)
		{
			if (this.dataChanged)
			{
				this.UpdateLists();
			}
			List<int> list = new List<int>();
			for (int i = 0; i < this.aiTypeRuleset.Count; i++)
			{
				ORK.AITypes.Get(this.aiTypeRuleset[i]).AddTypeToList(
					parentType, ref list);
			}
			return list;
		}
		
		/// <summary>
		/// Same early exits as HasNewAIBehaviourTypes, using the new-content ruleset types.
		/// </summary>
		public bool HasNewAIRulesetTypes(bool checkParent, List<int> types)
		{
			if (this.dataChanged)
			{
				this.UpdateLists();
			}
			if (this.newAITypeRuleset.Count > 0)
			{
				for (int i = 0; i < types.Count; i++)
				{
					if (types[i] >= 0 && this.HasAIRulesetType(checkParent, types[i], true))
					{
						return true;
					}
				}
			}
			return false;
		}
		
		public bool HasAIRulesetType(bool checkParent, int typeID, bool checkNewContent)
		{	
			if (this.dataChanged)
			{
				this.UpdateLists();
			}
			return this.CheckType(checkParent, typeID, 
				checkNewContent ? this.newAITypeRuleset : this.aiTypeRuleset);
		}
		
		#region AIBehaviour		
		/// <summary>
		/// Scans every configured behaviour by index and treats the index as the behaviour ID, so
		/// the same number must identify it in AddAIBehaviour. Matches are always added with
		/// markNew true.
		/// </summary>
		public void AddAIBehaviourType(int typeID, bool checkParent, int quantity, 
			bool showNotification, bool showConsole)
		{
			for (int i = 0; i < ORK.AIBehaviours.Count; i++)
			{
				AIBehaviour behaviour = ORK.AIBehaviours.Get(i);
				if (behaviour.typeID == typeID 
					|| (checkParent && ORK.AITypes.Get(behaviour.typeID)
						.IsSubTypeOf(typeID)))
				{
					this.AddAIBehaviour(i, quantity, 
						showNotification, showConsole, true);
				}
			}
		}
		
		
		/// <summary>
		/// Appends a fresh entry. The first time an ID enters addedAIBehaviours it is marked as a
		/// first add; any later re-add after removal is marked as an each-add.
		/// </summary>
		private void AddNewBehaviour(int aiBehaviourID, int quantity, bool markNew)
		{
			AIBehaviourShortcut behaviour = new AIBehaviourShortcut(aiBehaviourID, quantity);
			this.aiBehaviours.Add(behaviour);
			if (this.addedAIBehaviours.Contains(aiBehaviourID))
			{
				if (markNew)
				{
					MarkNewContent.AIBehaviour.MarkEachAdd(behaviour);
				}
			}
			else
			{
				this.addedAIBehaviours.Add(aiBehaviourID);
			
				if (markNew)
				{
					MarkNewContent.AIBehaviour.MarkFirstAdd(behaviour);
				}
			}
		}
		
		/// <summary>
		/// Quantity-based settings add onto every matching held entry, or create one if none
		/// exists. Other settings are added once with quantity 1 and ignored while already held,
		/// which means no notification and no change event. Notifications and the change event
		/// still report the passed quantity.
		/// </summary>
		public void AddAIBehaviour(int aiBehaviourID, int quantity, 
			bool showNotification, bool showConsole, bool markNew)
		{
			bool add = false;
			AIBehaviour setting = ORK.AIBehaviours.Get(aiBehaviourID);
			if (setting.useQuantity)
			{
				for (int i = 0; i < this.aiBehaviours.Count; i++)
				{
					if (this.aiBehaviours[i].ID == aiBehaviourID)
					{
						// The loop goes on after a match, so if duplicate entries exist each one
						// is increased.
						this.aiBehaviours[i].Quantity += quantity;
						add = true;
						if (markNew)
						{
							MarkNewContent.AIBehaviour.MarkEachChange(this.aiBehaviours[i]);
						}
					}
				}
				if (!add)
				{
					this.AddNewBehaviour(aiBehaviourID, quantity, markNew);
					add = true;
				}
			}
			else if (!this.HasAIBehaviour(aiBehaviourID, 1))
			{
				this.AddNewBehaviour(aiBehaviourID, 1, markNew);
				add = true;
			}
			if (add)
			{
				// notification
				if (showNotification)
				{
					if (setting.ownNotifications)
					{
						setting.addedNotification.Show(setting, quantity);
					}
					else
					{
						ORK.InventorySettings.notifications.aiBehaviourAdded.Show(setting, quantity);
					}
				}
				// console message
				if (showConsole && ORK.ConsoleSettings.displayInventory)
				{
					if (setting.ownConsoleAdd)
					{
						setting.consoleAdd.Print(new AIBehaviourShortcut(aiBehaviourID, quantity), quantity);
					}
					else
					{
						ORK.ConsoleSettings.aiBehaviourAdd.Print(new AIBehaviourShortcut(aiBehaviourID, quantity), quantity);
					}
				}
				// fire changed
				this.dataChanged = true;
				this.inventory.FireChanged(ItemDropType.AIBehaviour, 
					aiBehaviourID, 0, quantity, new AIBehaviourShortcut(aiBehaviourID, quantity), false, false);
			}
		}
		
		
		/// <summary>
		/// Also forgets the added-ID history, so the next add of any behaviour counts as a first
		/// add again.
		/// </summary>
		public void RemoveAllAIBehaviours()
		{
			this.aiBehaviours.Clear();
			this.addedAIBehaviours.Clear();
			this.aiTypeBehaviour.Clear();
			this.newAITypeBehaviour.Clear();
			this.MarkDataChanged(true);
		}
		
		
		/// <summary>
		/// Walks all configured behaviours by index, like AddAIBehaviourType, and removes each
		/// match as the ID with the same number.
		/// </summary>
		public void RemoveAIBehaviourType(int typeID, bool checkParent, int quantity, 
			bool showNotification, bool showConsole)
		{
			for (int i = 0; i < ORK.AIBehaviours.Count; i++)
			{
				AIBehaviour behaviour = ORK.AIBehaviours.Get(i);
				if (behaviour.typeID == typeID 
					|| (checkParent && ORK.AITypes.Get(behaviour.typeID)
						.IsSubTypeOf(typeID)))
				{
					this.RemoveAIBehaviour(i, quantity, 
						showNotification, showConsole);
				}
			}
		}
		
		/// <summary>
		/// Only the first matching entry is handled, then the method returns; an ID not held does
		/// nothing. A quantity of -1 removes the whole stack. Example: held 5, remove 3 leaves 2
		/// and reports 3; remove 7 drops the entry and reports 5.
		/// </summary>
		public void RemoveAIBehaviour(int aiBehaviourID, int quantity,
			bool showNotification, bool showConsole)
		{
			for (int i = 0; i < this.aiBehaviours.Count; i++)
			{
				if (this.aiBehaviours[i].ID == aiBehaviourID)
				{
					if (quantity == -1)
					{
						quantity = this.aiBehaviours[i].Quantity;
					}
					
					if (this.aiBehaviours[i].Quantity > quantity)
					{
						this.aiBehaviours[i].Quantity -= quantity;
					}
					else
					{
						// The reported quantity is clamped to what was actually held, so
						// notifications and the negative change amount match the real loss.
						quantity = this.aiBehaviours[i].Quantity;
						this.aiBehaviours.RemoveAt(i);
					}
					// notification
					AIBehaviour behaviour = ORK.AIBehaviours.Get(aiBehaviourID);
					if (showNotification)
					{
						if (behaviour.ownNotifications)
						{
							behaviour.removedNotification.Show(behaviour, quantity);
						}
						else
						{
							ORK.InventorySettings.notifications
								.aiBehaviourRemoved.Show(behaviour, quantity);
						}
					}
					// console
					if (showConsole && ORK.ConsoleSettings.displayInventory)
					{
						if (behaviour.ownConsoleRemove)
						{
							behaviour.consoleRemove.Print(new AIBehaviourShortcut(aiBehaviourID, quantity), quantity);
						}
						else
						{
							ORK.ConsoleSettings.aiBehaviourRemove.Print(new AIBehaviourShortcut(aiBehaviourID, quantity), quantity);
						}
					}
					// The added-ID history is left alone here, so a later re-add is marked as an
					// each-add.
					this.dataChanged = true;
					this.inventory.FireChanged(ItemDropType.AIBehaviour, 
						aiBehaviourID, 0, -quantity, new AIBehaviourShortcut(aiBehaviourID, quantity), false, false);
					return;
				}
			}
		}
		
		
		/// <summary>
		/// Returns the first matching entry's quantity, or 0 when the ID isn't held.
		/// </summary>
		public int GetAIBehaviourQuantity(int aiBehaviourID)
		{
			for (int i = 0; i < this.aiBehaviours.Count; i++)
			{
				if (this.aiBehaviours[i].ID == aiBehaviourID)
				{
					return this.aiBehaviours[i].Quantity;
				}
			}
			return 0;
		}
		
		/// <summary>
		/// Counts equipped behaviour slots with this ID across the active group and skips null
		/// members. The count is separate from the inventory quantity.
		/// </summary>
		public int GetEquippedAIBehaviourQuantity(int aiBehaviourID)
		{
			int count = 0;
			List<Combatant> combatants = ORK.Game.ActiveGroup.GetGroup();
			for (int g = 0; g < combatants.Count; g++)
			{
				if (combatants[g] != null)
				{
					for (int i = 0; i < combatants[g].AI.AIBehaviourSlot.Length; i++)
					{
						if (combatants[g].AI.AIBehaviourSlot[i].Equipped 
							&& combatants[g].AI.AIBehaviourSlot[i].AIBehaviour.ID == aiBehaviourID)
						{
							count++;
						}
					}
				}
			}
			return count;
		}
		
		/// <summary>
		/// For settings without quantity, holding the ID is enough, whatever quantity is requested.
		/// </summary>
		public bool HasAIBehaviour(int aiBehaviourID, int quantity)
		{
			for (int i = 0; i < this.aiBehaviours.Count; i++)
			{
				if (this.aiBehaviours[i].ID == aiBehaviourID)
				{
					return this.aiBehaviours[i].Setting.useQuantity 
						? this.aiBehaviours[i].Quantity >= quantity : true;
				}
			}
			return false;
		}
		
		/// <summary>
		/// When the request covers the whole stack, the stored entry itself is appended; otherwise
		/// a copy with the requested quantity is appended. Example: held 4, request 6 appends the
		/// entry (4); request 2 appends a copy of 2. Nothing is appended if the ID isn't held.
		/// </summary>
		public void GetAIBehaviour(int aiBehaviourID, int quantity, 
			ref List<IShortcut> list)
		{
			for (int i = 0; i < this.aiBehaviours.Count; i++)
			{
				if (this.aiBehaviours[i].ID == aiBehaviourID)
				{
					if (this.aiBehaviours[i].Quantity <= quantity)
					{
						list.Add(this.aiBehaviours[i]);
					}
					else if (this.aiBehaviours[i].Quantity > quantity)
					{
						list.Add(this.aiBehaviours[i].GetCopy(quantity));
					}
					return;
				}
			}
		}
		
		
		/// <summary>
		/// Takes one behaviour for equipping. Quantity-based ones lose one unit silently (no
		/// notification or console) but still fire a change; others stay in the collection.
		/// </summary>
		public bool GetEquipAIBehaviour(int aiBehaviourID)
		{
			for (int i = 0; i < this.aiBehaviours.Count; i++)
			{
				if (this.aiBehaviours[i].ID == aiBehaviourID 
					&& this.aiBehaviours[i].Quantity >= 1)
				{
					if (this.aiBehaviours[i].Setting.useQuantity)
					{
						this.RemoveAIBehaviour(aiBehaviourID, 1, false, false);
					}
					return true;
				}
			}
			return false;
		}
		
		
		public List<AIBehaviourShortcut> GetAIBehavioursByType(int typeID, 
			bool checkParent)
		{
			List<AIBehaviourShortcut> list = new List<AIBehaviourShortcut>();
			this.GetAIBehavioursByType(typeID, checkParent, ref list);
			return list;
		}
		
		/// <summary>
		/// A typeID of -1 matches every entry. Results are appended to the caller's list without
		/// clearing it.
		/// </summary>
		public void GetAIBehavioursByType(int typeID, bool checkParent, 
			ref List<AIBehaviourShortcut> list)
		{
			for (int i = 0; i < this.aiBehaviours.Count; i++)
			{
				if ((typeID == -1 || this.aiBehaviours[i].TypeID == typeID) 
					|| (checkParent && ORK.AITypes.Get(this.aiBehaviours[i].TypeID)
						.IsSubTypeOf(typeID)))
				{
					list.Add(this.aiBehaviours[i]);
				}
			}
		}
		#endregion
		
		
		#region AIRuleset
		/// <summary>
		/// Mirrors AddAIBehaviourType for rulesets: the configured index is used as the ruleset ID,
		/// and markNew is always true.
		/// </summary>
		public void AddAIRulesetType(int typeID, bool checkParent, int quantity, 
			bool showNotification, bool showConsole)
		{
			for (int i = 0; i < ORK.AIRulesets.Count; i++)
			{
				AIRuleset behaviour = ORK.AIRulesets.Get(i);
				if (behaviour.typeID == typeID 
					|| (checkParent && ORK.AITypes.Get(behaviour.typeID)
						.IsSubTypeOf(typeID)))
				{
					this.AddAIRuleset(i, quantity, 
						showNotification, showConsole, true);
				}
			}
		}
		
		
		/// <summary>
		/// First add of an ID is marked as a first add; re-adds after removal are marked as
		/// each-adds, as for behaviours.
		/// </summary>
		private void AddNewRuleset(int aiRulesetID, int quantity, bool markNew)
		{
			AIRulesetShortcut ruleset = new AIRulesetShortcut(aiRulesetID, quantity);
			this.aiRulesets.Add(ruleset);
			if (this.addedAIRulesets.Contains(aiRulesetID))
			{
				if (markNew)
				{
					MarkNewContent.AIRuleset.MarkEachAdd(ruleset);
				}
			}
			else
			{
				this.addedAIRulesets.Add(aiRulesetID);
			
				if (markNew)
				{
					MarkNewContent.AIRuleset.MarkFirstAdd(ruleset);
				}
			}
		}
		
		/// <summary>
		/// Same flow as AddAIBehaviour: quantity-based rulesets stack, and others are added once
		/// with quantity 1.
		/// </summary>
		public void AddAIRuleset(int aiRulesetID, int quantity, 
			bool showNotification, bool showConsole, bool markNew)
		{
			bool add = false;
			AIRuleset setting = ORK.AIRulesets.Get(aiRulesetID);
			if (setting.useQuantity)
			{
				for (int i = 0; i < this.aiRulesets.Count; i++)
				{
					if (this.aiRulesets[i].ID == aiRulesetID)
					{
						this.aiRulesets[i].Quantity += quantity;
						// Unlike the behaviour path, MarkEachChange here runs whether or not
						// markNew is set.
						MarkNewContent.AIRuleset.MarkEachChange(this.aiRulesets[i]);
						add = true;
					}
				}
				if (!add)
				{
					this.AddNewRuleset(aiRulesetID, quantity, markNew);
					add = true;
				}
			}
			else if (!this.HasAIRuleset(aiRulesetID, 1))
			{
				this.AddNewRuleset(aiRulesetID, 1, markNew);
				add = true;
			}
			if (add)
			{
				// notification
				if (showNotification)
				{
					if (setting.ownNotifications)
					{
						setting.addedNotification.Show(setting, quantity);
					}
					else
					{
						ORK.InventorySettings.notifications.aiRulesetAdded.Show(setting, quantity);
					}
				}
				// console
				if (showConsole && ORK.ConsoleSettings.displayInventory)
				{
					if (setting.ownConsoleAdd)
					{
						setting.consoleAdd.Print(new AIRulesetShortcut(aiRulesetID, quantity), quantity);
					}
					else
					{
						ORK.ConsoleSettings.aiRulesetAdd.Print(new AIRulesetShortcut(aiRulesetID, quantity), quantity);
					}
				}
				// Stale caches first, then the inventory change event with the positive quantity.
				this.dataChanged = true;
				this.inventory.FireChanged(ItemDropType.AIRuleset, 
					aiRulesetID, 0, quantity, new AIRulesetShortcut(aiRulesetID, quantity), false, false);
			}
		}
		
		
		/// <summary>
		/// Clears the ruleset history as well, so later adds count as first adds.
		/// </summary>
		public void RemoveAllAIRulesets()
		{
			this.aiRulesets.Clear();
			this.addedAIRulesets.Clear();
			this.aiTypeRuleset.Clear();
			this.newAITypeRuleset.Clear();
			this.MarkDataChanged(true);
		}
		
		
		/// <summary>
		/// Removes every configured ruleset of the type, or of a subtype when checkParent is set,
		/// by index as ID.
		/// </summary>
		public void RemoveAIRulesetType(int typeID, bool checkParent, int quantity, 
			bool showNotification, bool showConsole)
		{
			for (int i = 0; i < ORK.AIRulesets.Count; i++)
			{
				AIRuleset behaviour = ORK.AIRulesets.Get(i);
				if (behaviour.typeID == typeID 
					|| (checkParent && ORK.AITypes.Get(behaviour.typeID)
						.IsSubTypeOf(typeID)))
				{
					this.RemoveAIRuleset(i, quantity, 
						showNotification, showConsole);
				}
			}
		}
		
		/// <summary>
		/// Handles the first matching entry only. -1 removes the whole stack, and a removal larger
		/// than the stack is clamped to the held quantity before reporting.
		/// </summary>
		public void RemoveAIRuleset(int aiRulesetID, int quantity,
			bool showNotification, bool showConsole)
		{
			for (int i = 0; i < this.aiRulesets.Count; i++)
			{
				if (this.aiRulesets[i].ID == aiRulesetID)
				{
					if (quantity == -1)
					{
						quantity = this.aiRulesets[i].Quantity;
					}
					if (this.aiRulesets[i].Quantity > quantity)
					{
						this.aiRulesets[i].Quantity -= quantity;
					}
					else
					{
						quantity = this.aiRulesets[i].Quantity;
						this.aiRulesets.RemoveAt(i);
					}
					// notification
					AIRuleset ruleset = ORK.AIRulesets.Get(aiRulesetID);
					if (showNotification)
					{
						if (ruleset.ownNotifications)
						{
							ruleset.removedNotification.Show(ruleset, quantity);
						}
						else
						{
							ORK.InventorySettings.notifications
								.aiRulesetRemoved.Show(ruleset, quantity);
						}
					}
					// console
					if (showConsole && ORK.ConsoleSettings.displayInventory)
					{
						if (ruleset.ownConsoleRemove)
						{
							ruleset.consoleRemove.Print(new AIRulesetShortcut(aiRulesetID, quantity), quantity);
						}
						else
						{
							ORK.ConsoleSettings.aiRulesetRemove.Print(new AIRulesetShortcut(aiRulesetID, quantity), quantity);
						}
					}
					// The change is reported with a negative quantity; addedAIRulesets is left
					// unchanged.
					this.dataChanged = true;
					this.inventory.FireChanged(ItemDropType.AIRuleset, aiRulesetID, 0, -quantity, new AIRulesetShortcut(aiRulesetID, quantity), false, false);
					return;
				}
			}
		}
		
		/// <summary>
		/// 0 when the ruleset isn't held.
		/// </summary>
		public int GetAIRulesetQuantity(int aiRulesetID)
		{
			for (int i = 0; i < this.aiRulesets.Count; i++)
			{
				if (this.aiRulesets[i].ID == aiRulesetID)
				{
					return this.aiRulesets[i].Quantity;
				}
			}
			return 0;
		}
		
		/// <summary>
		/// Counts equipped ruleset slots across the active group whose ruleset ID equals the
		/// argument; null members are skipped.
		/// </summary>
		public int GetEquippedAIRulesetQuantity(int aiBehaviourID)
		{
			int count = 0;
			List<Combatant> combatants = ORK.Game.ActiveGroup.GetGroup();
			for (int g = 0; g < combatants.Count; g++)
			{
				if (combatants[g] != null)
				{
					for (int i = 0; i < combatants[g].AI.AIRulesetSlot.Length; i++)
					{
						if (combatants[g].AI.AIRulesetSlot[i].Equipped 
							&& combatants[g].AI.AIRulesetSlot[i].AIRuleset.ID == aiBehaviourID)
						{
							count++;
						}
					}
				}
			}
			return count;
		}
		
		/// <summary>
		/// For settings without quantity, presence alone satisfies any requested quantity.
		/// </summary>
		public bool HasAIRuleset(int aiRulesetID, int quantity)
		{
			for (int i = 0; i < this.aiRulesets.Count; i++)
			{
				if (this.aiRulesets[i].ID == aiRulesetID)
				{
					return this.aiRulesets[i].Setting.useQuantity 
						? this.aiRulesets[i].Quantity >= quantity : true;
				}
			}
			return false;
		}
		
		/// <summary>
		/// Appends the stored entry when the request covers the stack, otherwise a copy with the
		/// requested quantity.
		/// </summary>
		public void GetAIRuleset(int aiRulesetID, int quantity, 
			ref List<IShortcut> list)
		{
			for (int i = 0; i < this.aiRulesets.Count; i++)
			{
				if (this.aiRulesets[i].ID == aiRulesetID)
				{
					if (this.aiRulesets[i].Quantity <= quantity)
					{
						list.Add(this.aiRulesets[i]);
					}
					else if (this.aiRulesets[i].Quantity > quantity)
					{
						list.Add(this.aiRulesets[i].GetCopy(quantity));
					}
					return;
				}
			}
		}
		
		
		/// <summary>
		/// Quantity-based rulesets lose one unit silently through RemoveAIRuleset; others stay
		/// held.
		/// </summary>
		public bool GetEquipAIRuleset(int aiRulesetID)
		{
			for (int i = 0; i < this.aiRulesets.Count; i++)
			{
				if (this.aiRulesets[i].ID == aiRulesetID 
					&& this.aiRulesets[i].Quantity >= 1)
				{
					if (this.aiRulesets[i].Setting.useQuantity)
					{
						this.RemoveAIRuleset(aiRulesetID, 1, false, false);
					}
					return true;
				}
			}
			return false;
		}
		
		
		public List<AIRulesetShortcut> GetAIRulesetsByType(int typeID, 
			bool checkParent)
		{
			List<AIRulesetShortcut> list = new List<AIRulesetShortcut>();
			this.GetAIRulesetsByType(typeID, checkParent, ref list);
			return list;
		}
		
		/// <summary>
		/// A typeID of -1 matches all. The caller's list is appended to, not cleared.
		/// </summary>
		public void GetAIRulesetsByType(int typeID, bool checkParent, 
			ref List<AIRulesetShortcut> list)
		{
			for (int i = 0; i < this.aiRulesets.Count; i++)
			{
				if ((typeID == -1 || this.aiRulesets[i].TypeID == typeID) 
					|| (checkParent && ORK.AITypes.Get(this.aiRulesets[i].TypeID)
						.IsSubTypeOf(typeID)))
				{
					list.Add(this.aiRulesets[i]);
				}
			}
		}
		#endregion
		
		
		/// <summary>
		/// A null aiTypes accepts any type. Types are matched exactly, without the subtype checks
		/// used elsewhere.
		/// </summary>
		public bool HasSellable(List<int> aiTypes)
		{
			// behaviours
			for (int i = 0; i < this.aiBehaviours.Count; i++)
			{
				if (this.aiBehaviours[i].Setting.price.sellable 
					&& (aiTypes == null || aiTypes.Contains(this.aiBehaviours[i].TypeID)))
				{
					return true;
				}
			}
			
			// ruleset
			for (int i = 0; i < this.aiRulesets.Count; i++)
			{
				if (this.aiRulesets[i].Setting.price.sellable 
					&& (aiTypes == null || aiTypes.Contains(this.aiRulesets[i].TypeID)))
				{
					return true;
				}
			}
			return false;
		}
		
		/// <summary>
		/// Appends behaviours first, then rulesets, using the same sellable and type filter as
		/// HasSellable.
		/// </summary>
		public void GetSellable(ref List<ShopWrapperShortcut> list, List<int> aiTypes)
		{
			// behaviours
			for (int i = 0; i < this.aiBehaviours.Count; i++)
			{
				if (this.aiBehaviours[i].Setting.price.sellable 
					&& (aiTypes == null || aiTypes.Contains(this.aiBehaviours[i].TypeID)))
				{
					list.Add(new ShopWrapperShortcut(this.aiBehaviours[i], -1));
				}
			}
			
			// ruleset
			for (int i = 0; i < this.aiRulesets.Count; i++)
			{
				if (this.aiRulesets[i].Setting.price.sellable 
					&& (aiTypes == null || aiTypes.Contains(this.aiRulesets[i].TypeID)))
				{
					list.Add(new ShopWrapperShortcut(this.aiRulesets[i], -1));
				}
			}
		}
		
		
		
		/// <summary>
		/// Entries are written only when the save-game menu enables that kind. The added-ID
		/// histories are written whenever they are non-empty.
		/// </summary>
		public DataObject SaveGame()
		{
			DataObject data = new DataObject();
			if (ORK.SaveGameMenu.aiBehaviours)
			{
				DataObject[] aiBehaviourData = new DataObject[this.aiBehaviours.Count];
				for (int i = 0; i < aiBehaviourData.Length; i++)
				{
					aiBehaviourData[i] = this.aiBehaviours[i].SaveGame();
				}
				data.Set("aiBehaviours", aiBehaviourData);
			}
			if (ORK.SaveGameMenu.aiRulesets)
			{
				DataObject[] aiRulesetData = new DataObject[this.aiRulesets.Count];
				for (int i = 0; i < aiRulesetData.Length; i++)
				{
					aiRulesetData[i] = this.aiRulesets[i].SaveGame();
				}
				data.Set("aiRulesets", aiRulesetData);
			}
			if (this.addedAIBehaviours.Count > 0)
			{
				data.Set("addedAIBehaviours", this.addedAIBehaviours.ToArray());
			}
			if (this.addedAIRulesets.Count > 0)
			{
				data.Set("addedAIRulesets", this.addedAIRulesets.ToArray());
			}
			return data;
		}
		
		/// <summary>
		/// Clear runs first, which also raises an inventory change, so null data leaves an empty
		/// collection.
		/// </summary>
		public void LoadGame(DataObject data)
		{
			this.Clear();
			if (data != null)
			{
				// The added-ID history is restored even when entries of that kind are not loaded.
				int[] addedIDs;
				data.Get("addedAIBehaviours", out addedIDs);
				if (addedIDs != null && addedIDs.Length > 0)
				{
					this.addedAIBehaviours.AddRange(addedIDs);
				}
				
				if (ORK.SaveGameMenu.aiBehaviours)
				{
					DataObject[] aiBehaviourData = data.GetFileArray("aiBehaviours");			
					if (aiBehaviourData != null)
					{
						for (int i = 0; i < aiBehaviourData.Length; i++)
						{
							AIBehaviourShortcut behaviour = new AIBehaviourShortcut();
							behaviour.LoadGame(aiBehaviourData[i]);
							// Entries whose ID is outside the configured behaviours are dropped.
							// Loaded IDs are merged into the history without duplicates.
							if (behaviour.ID >= 0 && behaviour.ID < ORK.AIBehaviours.Count)
							{
								this.aiBehaviours.Add(behaviour);
								if (!this.addedAIBehaviours.Contains(behaviour.ID))
								{
									this.addedAIBehaviours.Add(behaviour.ID);
								}
							}
						}
					}
				}
				
				
				
				// Reuses addedIDs for the ruleset history; Get overwrites it before it is read.
				data.Get("addedAIRulesets", out addedIDs);
				if (addedIDs != null && addedIDs.Length > 0)
				{
					this.addedAIRulesets.AddRange(addedIDs);
				}
				if (ORK.SaveGameMenu.aiRulesets)
				{
					DataObject[] aiRulesetData = data.GetFileArray("aiRulesets");			
					if (aiRulesetData != null)
					{
						for (int i = 0; i < aiRulesetData.Length; i++)
						{
							AIRulesetShortcut ruleset = new AIRulesetShortcut();
							ruleset.LoadGame(aiRulesetData[i]);
							// Out-of-range ruleset IDs are dropped, and kept ones are recorded as
							// added.
							if (ruleset.ID >= 0 && ruleset.ID < ORK.AIRulesets.Count)
							{
								this.aiRulesets.Add(ruleset);
								if (!this.addedAIRulesets.Contains(ruleset.ID))
								{
									this.addedAIRulesets.Add(ruleset.ID);
								}
							}
						}
					}
				}
			}
		}
	}
}
