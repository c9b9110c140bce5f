using System.Collections.Generic;

namespace MivoDor
{
	/// <summary>
	/// Collection to store the equipment.
	/// </summary>
	public abstract class EquipmentInventory : InventoryCollection<EquipShortcut>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.EquipmentInventory"/> class. 
		/// </summary>
		/// <param name="parent">Parent.</param>
		public EquipmentInventory(Inventory parent) : base(parent)
		{
		}

		/// <summary>
		/// Determines whether the inventory contains the specified item, level and quantity.
		/// </summary>
		/// <returns><c>true</c> if the item exists; otherwise, <c>false</c>.</returns>
		/// <param name="id">Item ID.</param>
		/// <param name="lvl">Item level.</param>
		/// <param name="quantity">Quantity.</param>
		public bool HasEquip(int id, int lvl, int quantity)
		{
			this.UpdateLists();
			int count = 0;
			List<EquipShortcut> list = this.itemList.Values;
			for (int i = 0; i < list.Count; i++)
			{
				if(list[i].ID == id)
				{
					// A level of -1 counts the item at any level.
					if(lvl == -1 || list[i].Level == lvl)
					{
						// Quantities are summed across stacks, so two stacks of 2 satisfy a
						// request for 3.
						count += list[i].Quantity;
						if(count >= quantity)
						{
							return true;
						}
					}
				}
			}
			return false;
		}
		
		/// <summary>
		/// Gets the item count with the specified ID and level in the inventory.
		/// </summary>
		/// <returns>The item count.</returns>
		/// <param name="id">Item ID.</param>
		/// <param name="level">Level.</param>
		public int GetCount(int id, int level)
		{
			int count = 0;
			this.UpdateLists();
			List<EquipShortcut> list = this.itemList.Values;
			for (int i = 0; i < list.Count; i++)
			{
				if(list[i].ID == id && (level == -1 || list[i].Level == level))
				{
					count += list[i].Quantity;
				}
			}
			return count;
		}

		/// <summary>
		/// Gets the specified item at the level.
		/// </summary>
		/// <returns>The item.</returns>
		/// <param name="id">Item ID.</param>
		/// <param name="level">Level.</param>
		public EquipShortcut Get(int id, int level)
		{
			this.UpdateLists();
			List<EquipShortcut> list = this.itemList.Values;
			for (int i = 0; i < list.Count; i++)
			{
				if(list[i].ID == id && list[i].Level == level)
				{
					return list[i];
				}
			}
			return null;
		}

		/// <summary>
		/// Gets the specified item, level and variables.
		/// </summary>
		/// <returns>The item.</returns>
		/// <param name="id">Identifier.</param>
		/// <param name="level">Level.</param>
		/// <param name="variableCondition">Variable condition.</param>
		public EquipShortcut Get(int id, int level, VariableCondition variableCondition)
		{
			this.UpdateLists();
			List<EquipShortcut> list = this.itemList.Values;
			for (int i = 0; i < list.Count; i++)
			{
				if(list[i].ID == id && 
				   list[i].Level == level &&
				   variableCondition.CheckVariables(list[i].Variables))
				{
					return list[i];
				}
			}
			return null;
		}
		
		/// <summary>
		/// Gets the specified item at the level and stores it in a list.
		/// </summary>
		/// <param name="id">Item ID.</param>
		/// <param name="level">Level.</param>
		/// <param name="quantity">Quantity.</param>
		/// <param name="list">List of found items.</param>
		public void Get(int id, int level, int quantity, ref List<IShortcut> list)
		{
			this.UpdateLists();
			List<EquipShortcut> list2 = this.itemList.Values;
			for (int i = 0; i < list2.Count; i++)
			{
				if(list2[i].ID == id && list2[i].Level == level)
				{
					// An exact match takes the stack as is; a larger stack is split and the new
					// part stored separately.
					if(list2[i].Quantity == quantity)
					{
						list.Add(list2[i]);
						break;
					}
					else if(list2[i].Quantity > quantity)
					{
						EquipShortcut shortcut = 
							list2[i].Split(quantity) as EquipShortcut;
						if(shortcut != null)
						{
							// The split part gets its GUID cleared before it is stored.
							shortcut.GUID = "";
							this.itemList.Add(shortcut);						
							list.Add(shortcut);
							break;
						}
					}
					else if(list2[i].Quantity < quantity)
					{
						// Smaller stacks are taken whole and the remainder is looked for in later
						// stacks; it may end short of the requested quantity.
						list.Add(list2[i]);
						quantity -= list2[i].Quantity;
						if(quantity <= 0)
						{
							break;
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Gets the items from the equipment part.
		/// </summary>
		/// <param name="partID">Part ID.</param>
		/// <param name="list">List.</param>
		public void GetByEquipmentPart(int partID, ref List<EquipShortcut> list)
		{
			this.UpdateLists();
			List<EquipShortcut> list2 = this.itemList.Values;
			for (int i = 0; i < list2.Count; i++)
			{
				// Entries without a setting are skipped; a partID of -1 matches every equipable
				// item.
				if(list2[i].Setting != null && 
				   ((partID == -1) || list2[i].Setting.IsEquipableOn(partID)))
				{
					list.Add(list2[i]);
				}
			}
		}
	}
}
