namespace MivoDor
{
	/// <summary>
	/// Routes inventory changes (items, money, crafting) to the inventory.
	/// </summary>
	public class InventoryAccessHandler
	{
		/// <summary>
		/// Creates the handler.
		/// </summary>
		public InventoryAccessHandler()
		{
		}

		/// <summary>
		/// Adds an item, weapon, armor, money etc. to the inventory.
		/// </summary>
		/// <returns><c>true</c> if it was added.</returns>
		public virtual bool Add(Inventory inventory, IShortcut item, bool showNotification, bool showConsole,
			bool markNewContent)
		{
			return inventory.Add(item, showNotification, showConsole, markNewContent);
		}

		/// <summary>
		/// Removes a quantity of an item from the inventory.
		/// </summary>
		public virtual void Remove(Inventory inventory, IShortcut item, int quantity, bool showNotification,
			bool showConsole)
		{
			inventory.Remove(item, quantity, showNotification, showConsole);
		}

		/// <summary>
		/// Drops a quantity of an item from the inventory.
		/// </summary>
		public virtual void Drop(Inventory inventory, IShortcut item, int quantity, bool showNotification,
			bool showConsole)
		{
			inventory.Drop(item, quantity, showNotification, showConsole);
		}

		/// <summary>
		/// Sets the money of a currency.
		/// </summary>
		public virtual void SetMoney(Inventory inventory, int currencyID, int quantity, bool showNotification,
			bool showConsole)
		{
			inventory.SetMoney(currencyID, quantity, showNotification, showConsole);
		}

		/// <summary>
		/// Adds money of a currency.
		/// </summary>
		public virtual void AddMoney(Inventory inventory, int currencyID, int quantity, bool showNotification,
			bool showConsole)
		{
			inventory.AddMoney(currencyID, quantity, showNotification, showConsole);
		}

		/// <summary>
		/// Subtracts money of a currency.
		/// </summary>
		public virtual void SubMoney(Inventory inventory, int currencyID, int quantity, bool showNotification,
			bool showConsole)
		{
			inventory.SubMoney(currencyID, quantity, showNotification, showConsole);
		}

		/// <summary>
		/// Removes everything of an item type from the inventory.
		/// </summary>
		public virtual void RemoveItemType(Inventory inventory, int typeID, bool removeSubTypes,
			bool removeMoney, bool removeItems, bool removeWeapons, bool removeArmors,
			bool showNotification, bool showConsole)
		{
			inventory.RemoveItemType(typeID, removeSubTypes, removeMoney, removeItems, removeWeapons,
				removeArmors, showNotification, showConsole);
		}

		/// <summary>
		/// Moves an item from the combatant's inventory to its crafting list.
		/// </summary>
		public virtual void AddToCraftingList(Combatant combatant, IShortcut item)
		{
			combatant.Inventory.Crafting.AddToCraftingList(item, true);
		}

		/// <summary>
		/// Moves an item from the combatant's crafting list back to its inventory.
		/// </summary>
		public virtual void RemoveFromCraftingList(Combatant combatant, IShortcut item)
		{
			combatant.Inventory.Crafting.RemoveFromCraftingList(item, true);
		}

		/// <summary>
		/// Moves all items of the combatant's crafting list back to its inventory.
		/// </summary>
		public virtual void ClearCraftingList(Combatant combatant)
		{
			combatant.Inventory.Crafting.ClearCraftingList(true);
		}

		/// <summary>
		/// Creates items from the combatant's crafting list.
		/// </summary>
		public virtual void CreateFromCraftingList(Combatant combatant, CraftingListCreationType creationType,
			bool consumeUnused, bool onlyKnownRecipes, Notify finished)
		{
			combatant.Inventory.Crafting.CreateFromCraftingList(combatant, creationType, consumeUnused,
				onlyKnownRecipes, finished);
		}

		/// <summary>
		/// Uses a crafting recipe to create its items.
		/// </summary>
		public virtual void UseCraftingRecipe(Combatant combatant, int recipeID, NotifyBool notify)
		{
			ORK.CraftingRecipes.Get(recipeID).CreateItem(combatant, notify);
		}
	}
}
