using System.Collections.Generic;

namespace MivoDor
{
	/// <summary>
	/// Collection to store the crafting recipes.
	/// </summary>
	public class CraftingInventory : InventoryCollection<CraftingRecipeShortcut>
	{
		/// <summary>
		/// Occurs when the crafting list is changed.
		/// </summary>
		public event Notify CraftingListChanged
		{
			add
			{
				this.craftingListChangedHandler += value;
			}
			remove
			{
				this.craftingListChangedHandler -= value;
			}
		}
		
		private Notify	craftingListChangedHandler;
		
		
		
		/// <summary>
		/// List of container types.
		/// </summary>
		protected List<int> craftigType = new List<int>();

		/// <summary>
		/// List of new container types.
		/// </summary>
		protected List<int> newCraftigType = new List<int>();

		
		
		/// <summary>
		/// Staging list of ingredients for crafting, kept apart from the inventory's own item list;
		/// it changes only through the crafting list methods, which fire CraftingListChanged.
		/// </summary>
		private List<IShortcut> craftingItemList = new List<IShortcut>();
		
		
		
		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.CraftingInventory"/> class. 
		/// </summary>
		/// <param name="parent">Parent.</param>
		public CraftingInventory(Inventory parent) : base(parent)
		{
		}
		
		/// <summary>
		/// Gets the maximum count.
		/// </summary>
		/// <value>The maximum count.</value>
		protected override int MaxCount
		{
			get
			{
				// One slot per recipe defined in ORK.CraftingRecipes, so a recipe ID is always
				// below this count.
				return ORK.CraftingRecipes.Count;
			}
		}



		/// <summary>
		/// Clear this instance.
		/// </summary>
		public override void Clear()
		{
			// Both type caches are rebuilt by UpdateLists, so clearing them here keeps them from
			// outliving the recipes cleared by the base class.
			this.craftigType.Clear();
			this.newCraftigType.Clear();
			base.Clear();
		}



		/// <summary>
		/// Updates the list if data has changed.
		/// </summary>
		public override void UpdateLists()
		{
			// The type lists are a cache built from itemList; every add or remove sets dataChanged
			// so the next reader rebuilds them here.
			if(this.dataChanged)
			{
				this.craftigType.Clear();
				this.newCraftigType.Clear();
				this.itemType.Clear();
				this.newItemType.Clear();
				
				List<CraftingRecipeShortcut> list = this.itemList.Values;
				for (int i = 0; i < list.Count; i++)
				{
					// A recipe's item type is only recorded the first time its crafting type is
					// seen, so each crafting type adds at most one item type.
					if(!this.craftigType.Contains(list[i].TypeID))
					{
						this.craftigType.Add(list[i].TypeID);
						
						int itemID = list[i].ItemTypeID;
						if(!this.itemType.Contains(itemID))
						{
							this.itemType.Add(itemID);
						}
					}
					// Only new-content recipes feed the "new" lists, which HasNewCraftingTypes
					// reads to flag unseen recipes.
					if(list[i].IsNewContent)
						if(!this.newCraftigType.Contains(list[i].TypeID))
					{
						this.newCraftigType.Add(list[i].TypeID);
						
						int itemID = list[i].ItemTypeID;
						if(!this.newItemType.Contains(itemID))
						{
							this.newItemType.Add(itemID);
						}
					}
				}
				this.dataChanged = false;
			}
		}
		
		/// <summary>
		/// Determines whether the inventory contains the specified item and quantity.
		/// </summary>
		/// <param name="id">Item ID.</param>
		/// <param name="quantity">Quantity.</param>
		public override bool Contains(int id, int quantity)
		{
			List<CraftingRecipeShortcut> list = this.itemList.Values;
			for (int i = 0; i < list.Count; i++)
			{
				if(list[i].ID == id)
				{
					// A recipe that isn't consumed counts as present in any quantity; only
					// consumable recipes check the stored amount.
					return (list[i].Setting.consume ? list[i].Quantity >= quantity : true);
				}
			}
			return false;
		}
		
		/// <summary>
		/// Gets the item count in the inventory.
		/// </summary>
		/// <returns>The Item count.</returns>
		/// <param name="id">Item ID.</param>
		public override int GetCount(int id)
		{
			List<CraftingRecipeShortcut> list = this.itemList.Values;
			for (int i = 0; i < list.Count; i++)
			{
				if(list[i].ID == id)
				{
					return list[i].Quantity;
				}
			}
			return 0;
		}
		
		/// <summary>
		/// Gets the specified item and quantity and stores it in a list.
		/// </summary>
		/// <param name="id">Item ID.</param>
		/// <param name="quantity">Quantity.</param>
		/// <param name="list">List of found items.</param>
		public override void Get(int id, int quantity, ref List<IShortcut> list)
		{
			this.UpdateLists();
			List<CraftingRecipeShortcut> list2 = this.itemList.Values;
			for (int i = 0; i < list2.Count; i++)
			{
				if(list2[i].ID == id)
				{
					// Returns the stored shortcut itself when its whole quantity is asked for or
					// less, and a copy sized to the request when more is held; only the first
					// match is used.
					if(list2[i].Quantity <= quantity)
					{
						list.Add(list2[i]);
					}
					else if(list2[i].Quantity > quantity)
					{
						list.Add(list2[i].GetCopy(quantity));
					}
					break;
				}
			}
		}
		
		/// <summary>
		/// Gets recipes that contains the specified crafting type.
		/// </summary>
		/// <returns>List of crafting recipes.</returns>
		/// <param name="typeID">Crafting type ID.</param>
		/// <param name="checkParent">If set to <c>true</c> check parent types.</param>
		public virtual List<CraftingRecipeShortcut> GetByCraftingType(int typeID, bool checkParent)
		{
			List<CraftingRecipeShortcut> result = new List<CraftingRecipeShortcut>();
			this.GetByCraftingType(typeID, checkParent, ref result);
			return result;
		}
		
		/// <summary>
		/// Gets recipes that contains the specified crafting type.
		/// </summary>
		/// <param name="typeID">Crafting type ID.</param>
		/// <param name="checkParent">If set to <c>true</c> check parent types.</param>
		/// <param name="list">List of crafting recipes.</param>
		public virtual void GetByCraftingType(int typeID, bool checkParent, ref List<CraftingRecipeShortcut> list)
		{
			List<CraftingRecipeShortcut> recipes = this.itemList.Values;
			for (int i = 0; i < recipes.Count; i++)
			{
				// A negative typeID matches every recipe.
				if(typeID < 0 || recipes[i].TypeID == typeID || 
				   (checkParent && ORK.CraftingTypes.Get(recipes[i].TypeID).IsSubTypeOf(typeID)))
				{
					list.Add(recipes[i]);
				}
			}
		}
		
		/// <summary>
		/// Checks the crafting type.
		/// </summary>
		/// <returns><c>true</c> if crafting type was found.</returns>
		/// <param name="checkParent">If set to <c>true</c> check parent.</param>
		/// <param name="typeID">Crafting type ID.</param>
		/// <param name="list">List.</param>
		protected virtual bool CheckCraftingType(bool checkParent, int typeID, List<int> list)
		{
			List<int> foundList = new List<int>();
			for (int i = 0; i < list.Count; i++)
			{
				// A typeID of -1 matches any recorded type.
				if(typeID == -1 || list[i] == typeID)
				{
					return true;
				}
				else if(checkParent)
				{
					// foundList remembers types already shown not to be subtypes, so a repeated
					// type is not looked up in ORK.CraftingTypes again.
					if(!foundList.Contains(list[i]))
					{
						if(ORK.CraftingTypes.Get(list[i]).IsSubTypeOf(typeID))
						{
							return true;
						}
						else
						{
							foundList.Add(list[i]);
						}
					}
				}
			}
			return false;
		}
		
		/// <summary>
		/// Determines if the inventory has new recipes from the specified crafting types.
		/// </summary>
		/// <returns><c>true</c> if new recipes are found; otherwise, <c>false</c>.</returns>
		/// <param name="checkParent">If set to <c>true</c> check parent.</param>
		/// <param name="types">Crafting types.</param>
		public virtual bool HasNewCraftingTypes(bool checkParent, List<int> types)
		{
			this.UpdateLists();
			// With no new recipes at all there is nothing to match, so the per-type checks are
			// skipped.
			if(this.newCraftigType.Count > 0)
			{
				for (int i = 0; i < types.Count; i++)
				{
					// Negative type IDs are skipped here, so the "any type" match of -1 in
					// CheckCraftingType cannot make every list report new content.
					if(types[i] >= 0)
						if(this.HasCraftingType(checkParent, types[i], true))
					{
						return true;
					}
				}
			}
			return false;
		}
		
		/// <summary>
		/// Determines whether the inventory has the specified crafting type.
		/// </summary>
		/// <returns><c>true</c> if crafting type was found; otherwise, <c>false</c>.</returns>
		/// <param name="checkParent">If set to <c>true</c> check parent.</param>
		/// <param name="typeID">Crafting type.</param>
		/// <param name="checkNewContent">If set to <c>true</c> check only new content.</param>
		public virtual bool HasCraftingType(bool checkParent, int typeID, bool checkNewContent)
		{
			this.UpdateLists();
			return this.CheckCraftingType(checkParent, typeID, checkNewContent ? this.newCraftigType : this.craftigType);
		}
		
		/// <summary>
		/// Gets list of crafting ID, existing inside of the inventory.
		/// </summary>
		/// <returns>The Crafting types.</returns>
		/// <param name="parentType">Parent type.</param>
		public virtual List<int> GetCraftingTypes(int parentType)
		{
			this.UpdateLists();
			List<int> result = new List<int>();
			for (int i = 0; i < this.craftigType.Count; i++)
			{
				// Each known type adds itself or its ancestors under parentType to result, so
				// sub-menus can be built from the types actually owned.
				ORK.CraftingTypes.Get(this.craftigType[i]).AddTypeToList(parentType, ref result);
			}
			return result;
		}
		
		/// <summary>
		/// Adds new item and handles new content.
		/// </summary>
		protected virtual void AddNewRecipe(CraftingRecipeShortcut shortcut, bool markNewContent)
		{
			this.AddToItemList(shortcut);
			
			// addedItems keeps every recipe ID ever learned, even after removal, so re-learning
			// uses the "each add" marking instead of the "first add" one.
			if(this.addedItems.Contains(shortcut.ID))
			{
				if(markNewContent)
				{
					MarkNewContent.CraftingRecipe.MarkEachAdd(shortcut);
				}
			}
			else
			{
				this.addedItems.Add(shortcut.ID);
				if(markNewContent)
				{
					MarkNewContent.CraftingRecipe.MarkFirstAdd(shortcut);
				}
			}
		}
		
		/// <summary>
		/// Adds all recipes of a crafting type.
		/// </summary>
		/// <param name="typeID">Crafting type ID.</param>
		/// <param name="checkParent">If set to <c>true</c> also check parent types.</param>
		/// <param name="quantity">Quantity.</param>
		/// <param name="showNotification">If set to <c>true</c> show notification.</param>
		/// <param name="showConsole">If set to <c>true</c> show console text.</param>
		public virtual void AddCraftingType(int typeID, bool checkParent, 
		                                    int quantity, 
		                                    bool showNotification, bool showConsole)
		{
			for (int i = 0; i < ORK.CraftingRecipes.Count; i++)
			{
				CraftingRecipe recipe = ORK.CraftingRecipes.Get(i);
				// Walks all defined recipes rather than the owned ones, so recipes not yet known
				// are added through the parent inventory.
				if(recipe.typeID == typeID || 
				   (checkParent && ORK.CraftingTypes.Get(recipe.typeID).IsSubTypeOf(typeID)))
				{
					this.parent.AddAccess(new CraftingRecipeShortcut(i, quantity),
					                            showNotification, showConsole, true);
				}
			}
		}
		
		/// <summary>
		/// Removes all recipes of a crafting types.
		/// </summary>
		/// <param name="typeID">Crafting type ID.</param>
		/// <param name="checkParent">If set to <c>true</c> also check parent types.</param>
		/// <param name="quantity">Quantity.</param>
		/// <param name="showNotification">If set to <c>true</c> show notification.</param>
		/// <param name="showConsole">If set to <c>true</c> show console text.</param>
		public virtual void RemoveCraftingType(int typeID, bool checkParent, 
		                                       int quantity, 
		                                       bool showNotification, bool showConsole)
		{
			List<CraftingRecipeShortcut> list = this.itemList.Values;
			for (int i = 0; i < list.Count; i++)
			{
				// recipe is read by position in the owned list rather than by ID and is not used
				// in the check below.
				CraftingRecipe recipe = ORK.CraftingRecipes.Get(i);
				// Recipes are removed through the parent while this list is being walked; when the
				// list returned by Values reflects removals, the entry after a removed one can be
				// skipped.
				if(list[i].TypeID == typeID || 
				   (checkParent && ORK.CraftingTypes.Get(list[i].TypeID).IsSubTypeOf(typeID)))
				{
					this.parent.RemoveAccess(list[i], quantity, 
					                               showNotification, showConsole);
				}
			}
		}
		
		
		
		/// <summary>
		/// Adds an item to the inventory.
		/// </summary>
		/// <param name="shortcut">Item shortcut.</param>
		/// <param name="showNotification">If set to <c>true</c> show notification.</param>
		/// <param name="showConsole">If set to <c>true</c> show console text.</param>
		/// <param name="markNewContent">If set to <c>true</c> mark new content.</param>
		public override bool Add(CraftingRecipeShortcut shortcut, bool showNotification, 
		                         bool showConsole, bool markNewContent)
		{
			bool added = false;
			int addedQuantity = shortcut.Quantity;
			
			// Consumable recipes stack: a repeat add raises the stored quantity and reports
			// against that stored entry, not the passed shortcut.
			if(shortcut.Setting.consume)
			{
				List<CraftingRecipeShortcut> list = this.itemList.Values;
				for (int i = 0; i < list.Count; i++)
				{
					if(list[i].ID == shortcut.ID)
					{
						list[i].Quantity += shortcut.Quantity;
						shortcut = list[i];
						
						if(markNewContent)
						{
							MarkNewContent.CraftingRecipe.MarkEachChange(list[i]);
						}
						added = true;
					}
				}
				if(!added)
				{
					this.AddNewRecipe(shortcut, markNewContent);
					added = true;
				}
			}
			else if(!this.Contains(shortcut.ID))
			{
				// A non-consumable recipe is only known or unknown, so its quantity is forced to
				// 1, and adding one already known changes nothing and returns false.
				shortcut.Quantity = 1;
				addedQuantity = 1;

				this.AddNewRecipe(shortcut, markNewContent);
				added = true;
			}
			
			if(added)
			{
				this.FireAdded(shortcut, addedQuantity, 
				               showNotification, showConsole, markNewContent);
				this.AddNotification(shortcut, addedQuantity, 
				                     showNotification, showConsole);
			}
			return added;
		}
		
		/// <summary>
		/// Removes an item from the inventory.
		/// </summary>
		/// <param name="shortcut">Item shortcut.</param>
		/// <param name="quantity">Quantity.</param>
		/// <param name="showNotification">If set to <c>true</c> show notification.</param>
		/// <param name="showConsole">If set to <c>true</c> show console text.</param>
		public override void Remove(CraftingRecipeShortcut shortcut, int quantity, 
		                            bool showNotification, bool showConsole)
		{
			if(shortcut != null)
			{
				// A quantity of -1 removes the whole amount the passed shortcut holds.
				if (quantity == -1)
				{
					quantity = shortcut.Quantity;
				}
				List<CraftingRecipeShortcut> list = this.itemList.Values;
				for (int i = 0; i < list.Count; i++)
				{
					if(list[i].ID == shortcut.ID)
					{
						CraftingRecipeShortcut remShortcut = list[i];
						if(list[i].Quantity <= quantity)
						{
							// Clamped to what was stored, so the notification reports the amount
							// actually removed; e.g. holding 3 and removing 5 reports 3.
							quantity = list[i].Quantity;
							this.itemList.Remove(list[i]);
						}
						else
						{
							list[i].Quantity -= quantity;
						}
						this.RemoveNotification(remShortcut, quantity, 
						                        showNotification, showConsole);
						break;
					}
				}
			}
		}
		
		
		/// <summary>
		/// Adds the crafting item delegate.
		/// </summary>
		/// <returns><c>true</c>, if crafting item delegate was added, <c>false</c> otherwise.</returns>
		public bool AddCraftingItemDelegate(IShortcut item, bool showNotification, 
		                                    bool showConsole, bool markNewContent)
		{
			// Matches the add-delegate signature but ignores the flags; it always returns true and
			// routes the item to the owner's crafting list.
			ORK.Access.Inventory.AddToCraftingList(this.parent.GetOwner(), item);
			return true;
		}
		
		/// <summary>
		/// Adds the item to the crafting list.
		/// </summary>
		/// <param name="item">Item.</param>
		/// <param name="removeFromInventory">Remove the item from the inventory.</param>
		public void AddToCraftingList(IShortcut item, bool removeFromInventory)
		{
			// Added before the inventory removal, so the item is staged even if the removal
			// changes its quantity.
			ShortcutHelper.Add(this.craftingItemList, item, true);
			if(removeFromInventory)
			{
				// Removes the item's full quantity from the inventory, with notification and
				// console text shown.
				this.parent.RemoveAccess(item, item.Quantity, true, true);
			}
			this.FireCraftingListChanged();
		}

		/// <summary>
		/// Removes an item from the crafting list.
		/// </summary>
		/// <param name="item">Item.</param>
		/// <param name="addToInventory">Add the item to the inventory.</param>
		public void RemoveFromCraftingList(IShortcut item, bool addToInventory)
		{
			if(this.craftingItemList.Contains(item))
			{
				this.craftingItemList.Remove(item);
				if(addToInventory)
				{
					// Returned items are added back without notification, console text or
					// new-content marking.
					this.parent.AddAccess(item, false, false, false);
				}
				this.FireCraftingListChanged();
			}
		}

		/// <summary>
		/// Gets the crafting item list.
		/// </summary>
		/// <returns>The crafting item list.</returns>
		public List<IShortcut> GetCraftingItemList()
		{
			// A copy, so callers can't change the staging list without the change event firing.
			return new List<IShortcut>(this.craftingItemList);
		}

		/// <summary>
		/// Gets an item from crafting item list.
		/// </summary>
		/// <returns>The from crafting item list.</returns>
		/// <param name="guid">GUID.</param>
		public IShortcut GetFromCraftingItemList(string guid)
		{
			for (int i = 0; i < this.craftingItemList.Count; i++)
			{
				// Every staged entry is cast to IGUID, so the list must hold only shortcuts that
				// implement it.
				if(((IGUID)craftingItemList[i]).GUID == guid)
				{
					return craftingItemList[i];
				}
			}
			return null;
		}

		/// <summary>
		/// Clears the crafting list.
		/// </summary>
		/// <param name="addToInventory">Add the item to the inventory.</param>
		public void ClearCraftingList(bool addToInventory)
		{
			if(addToInventory)
			{
				// Items go back to the inventory before the list is cleared; with false they are
				// dropped, which consumes the leftover ingredients.
				this.parent.Add(this.craftingItemList, false, false);
			}
			this.craftingItemList.Clear();
			this.FireCraftingListChanged();
		}
		
		/// <summary>
		/// Create items that are in the crafting list.
		/// </summary>
		/// <param name="combatant">Combatant.</param>
		/// <param name="creationType">Creation type.</param>
		/// <param name="consumeUnused">If set to <c>true</c> consume quantity.</param>
		/// <param name="onlyKnownRecipes">If set to <c>true</c> only uses recipes the character already knows.</param>
		/// <param name="finished">Finished.</param>
		public void CreateFromCraftingList(Combatant combatant, 
		                                   CraftingListCreationType creationType,
		                                   bool consumeUnused, bool onlyKnownRecipes,
		                                   Notify finished)
		{
			NotifyBool call = null;

			if(onlyKnownRecipes)
			{
				CraftingRecipeShortcut shortcut = 
					this.GetFirstCraftableShortcut(combatant, creationType);
				if(shortcut != null)
				{
					// The callback runs after the item is created; in Multi mode it recurses to
					// craft again from what is left, otherwise it ends by clearing the list.
					call = (crafted) =>
					{
						if(CraftingListCreationType.Multi == creationType)
						{
							this.CreateFromCraftingList(combatant, creationType, 
							                            consumeUnused, onlyKnownRecipes, finished);
						}
						else
						{
							// consumeUnused keeps leftover ingredients from being returned to the
							// inventory.
							this.ClearCraftingList(!consumeUnused);
							if(null != finished)
							{
								finished.Invoke();
							}
						}
					};
					
					shortcut.Setting.CreateItem(combatant, 
					                            this.craftingItemList, 
					                            creationType, call);
				}
			}
			else
			{
				CraftingRecipe setting = 
					this.GetFirstCraftableSetting(combatant, creationType);
				if(setting != null)
				{
					// Read before crafting, so a recipe unknown at that point is learned only if
					// this craft succeeds.
					bool hasRecipe = this.Contains(setting.ID);
					CraftingRecipeShortcut shortcut = 
						new CraftingRecipeShortcut(setting.ID, 1);
					call = (crafted) =>
					{
						// Non-short-circuit &; both operands are plain bools, so the result is the
						// same as &&.
						if(!hasRecipe & crafted)
						{
							this.parent.AddAccess(shortcut, true, true, true);
						}
						if(CraftingListCreationType.Multi == creationType)
						{
							this.CreateFromCraftingList(combatant, creationType, 
							                            consumeUnused, onlyKnownRecipes, finished);
						}
						else
						{
							this.ClearCraftingList(!consumeUnused);
							if(null != finished)
							{
								finished.Invoke();
							}
						}
					};

					setting.CreateItem(combatant, 
					                   this.craftingItemList, 
					                   creationType, call);
				}
			}

			// no valid item was created, stop
			if(null == call)
			{
				this.ClearCraftingList(!consumeUnused);
				if(null != finished)
				{
					finished.Invoke();
				}
			}
		}


		/// <summary>
		/// Fires the crafting list changed.
		/// </summary>
		public void FireCraftingListChanged()
		{
			if(null != this.craftingListChangedHandler)
			{
				this.craftingListChangedHandler.Invoke();
			}
		}
		
		/// <summary>
		/// Gets the first craftable shortcut.
		/// </summary>
		/// <returns>The first craftable shortcut.</returns>
		/// <param name="combatant">Combatant.</param>
		/// <param name="creationType">Creation type.</param>
		private CraftingRecipeShortcut GetFirstCraftableShortcut(Combatant combatant, 
		                                                         CraftingListCreationType creationType)
		{
			List<CraftingRecipeShortcut> list = this.itemList.Values;
			for (int i = 0; i < list.Count; i++)
			{
				// Returns the first owned recipe in list order that the staged items allow, so
				// list order decides priority when several match.
				if(list[i].Setting.CanCreate(combatant, this.craftingItemList, 
				                                     creationType))
				{
					return list[i];
				}
			}
			return null;
		}
		
		/// <summary>
		/// Gets the first craftable setting.
		/// </summary>
		/// <returns>The first craftable setting.</returns>
		/// <param name="combatant">Combatant.</param>
		/// <param name="creationType">Creation type.</param>
		private CraftingRecipe GetFirstCraftableSetting(Combatant combatant,
		                                                CraftingListCreationType  creationType)
		{
			for (int i = 0; i < ORK.CraftingRecipes.Count; i++)
			{
				CraftingRecipe setting = ORK.CraftingRecipes.Get(i);
				// A recipe that is not consumed can be crafted without being owned; a consumable
				// one must already be known.
				if((this.Contains(i) || !setting.consume) &&
				    setting.CanCreate(combatant, this.craftingItemList,
				   	                   creationType))
				{
					return setting;
				}
			}
			return null;
		}



		/// <summary>
		/// Adds the notification.
		/// </summary>
		/// <param name="shortcut">Shortcut.</param>
		/// <param name="addedQuantity">Added quantity.</param>
		/// <param name="showNotification">show notification.</param>
		/// <param name="showConsole">show console text.</param>
		public override void AddNotification(CraftingRecipeShortcut shortcut, int addedQuantity, 
		                                     bool showNotification, bool showConsole)
		{
			// Notification
			if(this.parent.showNotifications & showNotification)
			{
				// own notification
				if(shortcut.Setting.ownNotifications)
				{
					shortcut.Setting.learnedNotification.Show(this.parent.GetOwner(), 
					                                          shortcut.Setting, 
					                                          addedQuantity);
				}
				// generic
				else
				{
					ORK.InventorySettings.notifications.recipeLearned.Show(this.parent.GetOwner(), 
					                                                       shortcut.Setting, 
					                                                       addedQuantity);
				}
			}
			// Console text
			if(showConsole && ORK.ConsoleSettings.displayInventory && 
			   this.parent.IsPlayerOwned())
			{
				// own console text
				if(shortcut.Setting.ownConsoleLearning)
				{
					shortcut.Setting.consoleLearning.PrintLearnRange(
						this.parent.GetOwner(), shortcut, shortcut.FormatQuantity(addedQuantity));
				}
				// generic
				else
				{
					ORK.ConsoleSettings.learnCraftingRecipe.PrintLearnRange(
						this.parent.GetOwner(), shortcut, shortcut.FormatQuantity(addedQuantity));
				}
			}
			
			// Marks the type caches stale and tells the parent; quantity is passed as a positive
			// change.
			this.dataChanged = true;
			this.parent.FireChanged(ItemDropType.CraftingRecipe, shortcut.ID, 
			                        0, addedQuantity,
			                        shortcut, showNotification, showConsole);
		}
		
		/// <summary>
		/// Removes the notification.
		/// </summary>
		/// <param name="shortcut">Shortcut.</param>
		/// <param name="removedQuantity">Removed quantity.</param>
		/// <param name="showNotification">show notification.</param>
		/// <param name="showConsole">show console text.</param>
		public override void RemoveNotification(CraftingRecipeShortcut shortcut, int removedQuantity, 
		                                        bool showNotification, bool showConsole)
		{
			// Notification
			if(this.parent.showNotifications & showNotification)
			{
				// own notification
				if(shortcut.Setting.ownNotifications)
				{
					shortcut.Setting.forgottenNotification.Show(this.parent.GetOwner(), 
					                                            shortcut.Setting, 
					                                            removedQuantity);
				}
				// generic
				else
				{
					ORK.InventorySettings.notifications.recipeForgotten.Show(this.parent.GetOwner(), 
					                                                         shortcut.Setting, 
					                                                         removedQuantity);
				}
			}
			// Console text
			if(showConsole && ORK.ConsoleSettings.displayInventory && 
			   this.parent.IsPlayerOwned())
			{
				// own console text
				if(shortcut.Setting.ownConsoleForgetting)
				{
					shortcut.Setting.consoleForgetting.PrintForgetRange(
						this.parent.GetOwner(), shortcut, shortcut.FormatQuantity(removedQuantity));
				}
				// generic
				else
				{
					ORK.ConsoleSettings.forgetCraftingRecipe.PrintForgetRange(
						this.parent.GetOwner(), shortcut, shortcut.FormatQuantity(removedQuantity));
				}
			}
			
			this.dataChanged = true;
			// The removed amount is sent negated so listeners see a decrease.
			this.parent.FireChanged(ItemDropType.CraftingRecipe, shortcut.ID, 
			                        0, -removedQuantity,
			                        shortcut, 
			                        showNotification, showConsole);
		}



		/// <summary>
		/// Loads the game.
		/// </summary>
		/// <param name="data">Data.</param>
		public override void LoadGame(DataObject data)
		{
			// Clears first so loading always replaces the current recipes, even when data is null.
			this.Clear();

			if(null != data)
			{
				// Saves holding an "itemList" array use the base format; the branches below read
				// the older "craftingRecipes" and "recipes" formats.
				if(data.ContainsArray<DataObject>("itemList"))
				{
					base.LoadGame(data);
				}
				else
				{
					// added recipes ids
					int[] arrAddedRecipes = null;
					data.Get("addedRecipes", out arrAddedRecipes);
					if(arrAddedRecipes != null && arrAddedRecipes.Length > 0)
					{
						this.addedItems.AddRange(arrAddedRecipes);
					}

					// crafting recipe file loading
					DataObject[] arrCraftingRecipes = 
						data.GetFileArray("craftingRecipes");
					if(arrCraftingRecipes != null)
					{
						for (int i = 0; i < arrCraftingRecipes.Length; i++)
						{
							CraftingRecipeShortcut shortcut = 
								new CraftingRecipeShortcut();
							shortcut.LoadGame(arrCraftingRecipes[i]);
							
							// IDs outside the defined recipes are dropped so later
							// ORK.CraftingRecipes lookups stay in range.
							if(shortcut.ID >= 0 && shortcut.ID < ORK.CraftingRecipes.Count)
							{
								this.itemList.Add(shortcut);

								if(!this.addedItems.Contains(shortcut.ID))
								{
									this.addedItems.Add(shortcut.ID);
								}
							}
						}
					}
					// crafting recipe id array loading
					else if(data.ContainsArray<int>("recipes"))
					{
						int[] arrCraftingRecipes2;
						data.Get("recipes", out arrCraftingRecipes2);
						if(arrCraftingRecipes2 != null)
						{
							for (int i = 0; i < arrCraftingRecipes2.Length; i++)
							{
								if(arrCraftingRecipes2[i] >= 0 && 
								   arrCraftingRecipes2[i] < ORK.CraftingRecipes.Count)
								{
									// The plain ID array form stores no quantities, so each recipe
									// is loaded with quantity 1.
									this.itemList.Add(new 
									                  CraftingRecipeShortcut(arrCraftingRecipes2[i], 1));

									if(!this.addedItems.Contains(arrCraftingRecipes2[i]))
									{
										this.addedItems.Add(arrCraftingRecipes2[i]);
									}
								}
							}
						}
					}
					// Direct itemList writes bypass the notifications, so the caches are marked
					// stale here.
					this.dataChanged = true;
				}
			}
		}
	}
}
