using System.Collections.Generic;

namespace MivoDor
{
	/// <summary>
	/// An inventory that items can be exchanged with.
	/// </summary>
	public interface IInventoryExchange
	{
		/// <summary>
		/// Fired when the inventory changes.
		/// </summary>
		event Notify Changed;

		/// <summary>
		/// The occupied space.
		/// </summary>
		float Space
		{
			get;
		}

		/// <summary>
		/// The total space.
		/// </summary>
		float TotalSpace
		{
			get;
		}

		/// <summary>
		/// Whether the inventory is empty.
		/// </summary>
		bool IsEmpty
		{
			get;
		}

		/// <summary>
		/// Gets the owner of the inventory.
		/// </summary>
		Combatant GetOwner();

		/// <summary>
		/// Gets the content displayed for the inventory.
		/// </summary>
		IContentSimple GetContent();

		/// <summary>
		/// Fires the changed event if the data of the checked parts changed.
		/// </summary>
		void CheckDataChanged(bool checkItems, bool checkWeapons, bool checkArmors, bool checkAIBehaviours, bool checkAIRulesets, bool checkCraftingRecipes);

		/// <summary>
		/// Adds the item types of the content to the list.
		/// </summary>
		void GetItemTypes(int parentType, ref List<int> list, bool onlySellable, bool addMoney, bool addEmptyMoney, bool addItems, bool addWeapons, bool addArmor, bool addAIBehaviours, bool addAIRulesets, bool addCraftingRecipes);

		/// <summary>
		/// Whether content of the item types is marked as new.
		/// </summary>
		bool HasNewItemTypes(bool checkParent, List<int> types, bool onlySellable, bool addItems, bool addWeapons, bool addArmor, bool addAIBehaviours, bool addAIRulesets, bool addCraftingRecipes);

		/// <summary>
		/// Whether content of an item type is in the inventory.
		/// </summary>
		bool HasItemType(bool checkParent, int typeID, bool onlySellable, bool addMoney, bool addEmptyMoney, bool addItems, bool addWeapons, bool addArmor, bool addAIBehaviours, bool addAIRulesets, bool addCraftingRecipes, bool checkNewContent);

		/// <summary>
		/// Adds the content of an item type to the list.
		/// </summary>
		void GetAll(bool addMoney, bool addEmptyMoney, bool addItems, bool addWeapons, bool addArmor, bool addAIBehaviours, bool addAIRulesets, bool addCraftingRecipes, int typeID, bool checkParent, ref List<IInventoryShortcut> list);

		/// <summary>
		/// Adds a shortcut through the access handler.
		/// </summary>
		bool AddAccess(IShortcut item, bool showNotification, bool showConsole, bool markNewContent);

		/// <summary>
		/// Removes a shortcut through the access handler.
		/// </summary>
		void RemoveAccess(IShortcut item, int quantity, bool showNotification, bool showConsole);

		/// <summary>
		/// Drops a shortcut through the access handler.
		/// </summary>
		void DropAccess(IShortcut item, int quantity, bool showNotification, bool showConsole);

		/// <summary>
		/// Whether the quantity of a shortcut can be added.
		/// </summary>
		bool CanCollect(IShortcut item, int quantity);

		/// <summary>
		/// Gets the quantity of a shortcut that can be added.
		/// </summary>
		int GetAllowedQuantity(IShortcut shortcut, int quantity);

		/// <summary>
		/// Gets the quantity of a shortcut in the inventory.
		/// </summary>
		int GetCount(IShortcut item);

		/// <summary>
		/// Gets the money of a currency.
		/// </summary>
		int GetMoney(int id);

		/// <summary>
		/// Whether there is enough money of a currency.
		/// </summary>
		bool HasEnoughMoney(int id, int quantity);

		/// <summary>
		/// Adds money through the access handler.
		/// </summary>
		void AddMoneyAccess(int id, int quantity, bool showNotification, bool showConsole);

		/// <summary>
		/// Removes money through the access handler.
		/// </summary>
		void SubMoneyAccess(int id, int quantity, bool showNotification, bool showConsole);
	}
}
