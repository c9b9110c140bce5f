using System.Collections.Generic;

namespace MivoDor
{
	/// <summary>
	/// Counts used and created items of the running game; saved with save games and shown
	/// through statistic text codes.
	/// </summary>
	public class GameStatistic : BaseData
	{
		private int usedTotal = 0;

		private Dictionary<int, int> usedItems = new Dictionary<int, int>();

		private int createdTotal = 0;

		private Dictionary<ItemDropType, Dictionary<int, int>> created = new Dictionary<ItemDropType, Dictionary<int, int>>();

		/// <summary>
		/// Creates the statistic.
		/// </summary>
		public GameStatistic()
		{
		}

		/// <summary>
		/// Resets all counts.
		/// </summary>
		public void Clear()
		{
			this.usedTotal = 0;
			this.usedItems.Clear();
			this.createdTotal = 0;
			this.created.Clear();
		}

		/// <summary>
		/// Counts one use of an item.
		/// </summary>
		/// <param name="itemID">The item ID.</param>
		public void ItemUsed(int itemID)
		{
			this.usedTotal++;
			this.usedItems[itemID] = this.GetUsed(itemID) + 1;
		}

		/// <summary>
		/// Counts created items, weapons, armors and the rest (e.g. by crafting).
		/// </summary>
		/// <param name="id">The ID of the created thing.</param>
		/// <param name="quantity">The created quantity.</param>
		/// <param name="type">The type of the created thing.</param>
		public void ItemCreated(int id, int quantity, ItemDropType type)
		{
			this.createdTotal += quantity;
			Dictionary<int, int> list = null;
			if(!this.created.TryGetValue(type, out list))
			{
				list = new Dictionary<int, int>();
				this.created.Add(type, list);
			}
			list[id] = this.GetCreated(id, type) + quantity;
		}

		/// <summary>
		/// The number of uses of an item.
		/// </summary>
		public int GetUsed(int itemID)
		{
			int count = 0;
			this.usedItems.TryGetValue(itemID, out count);
			return count;
		}

		/// <summary>
		/// The created quantity of an item, weapon, armor etc.
		/// </summary>
		public int GetCreated(int id, ItemDropType type)
		{
			int count = 0;
			Dictionary<int, int> list = null;
			if(this.created.TryGetValue(type, out list))
			{
				list.TryGetValue(id, out count);
			}
			return count;
		}

		/// <summary>
		/// Replaces the statistic text codes in a text.
		/// </summary>
		/// <param name="text">The text.</param>
		public void GetStatisticText(ref string text)
		{
			text = text.Replace(TextCode.Statistic_UsedTotal, this.usedTotal.ToString());
			text = text.Replace(TextCode.Statistic_CreatedTotal, this.createdTotal.ToString());

			int id = TextHelper.NextSpecial(ref text, TextCode.Statistic_UsedItem, 0);
			while(id != -2)
			{
				text = text.Replace(TextCode.Statistic_UsedItem + id + "#", this.GetUsed(id).ToString());
				id = TextHelper.NextSpecial(ref text, TextCode.Statistic_UsedItem, 0);
			}
			this.ReplaceCreated(ref text, TextCode.Statistic_CreatedItem, ItemDropType.Item);
			this.ReplaceCreated(ref text, TextCode.Statistic_CreatedWeapon, ItemDropType.Weapon);
			this.ReplaceCreated(ref text, TextCode.Statistic_CreatedArmor, ItemDropType.Armor);
			this.ReplaceCreated(ref text, TextCode.Statistic_CreatedAIBehaviour, ItemDropType.AIBehaviour);
			this.ReplaceCreated(ref text, TextCode.Statistic_CreatedAIRuleset, ItemDropType.AIRuleset);
			this.ReplaceCreated(ref text, TextCode.Statistic_CreatedCraftingRecipe, ItemDropType.CraftingRecipe);
		}

		private void ReplaceCreated(ref string text, string code, ItemDropType type)
		{
			int id = TextHelper.NextSpecial(ref text, code, 0);
			while(id != -2)
			{
				text = text.Replace(code + id + "#", this.GetCreated(id, type).ToString());
				id = TextHelper.NextSpecial(ref text, code, 0);
			}
		}

		#region Save game
		/// <summary>
		/// Stores the counts in a data object.
		/// </summary>
		public DataObject SaveGame()
		{
			DataObject data = new DataObject();
			data.Set("usedTotal", this.usedTotal);
			data.Set("createdTotal", this.createdTotal);
			data.Set("used", this.SaveList(this.usedItems));
			foreach(KeyValuePair<ItemDropType, Dictionary<int, int>> pair in this.created)
			{
				data.Set("created" + pair.Key.ToString(), this.SaveList(pair.Value));
			}
			return data;
		}

		/// <summary>
		/// Loads the counts from a data object.
		/// </summary>
		public void LoadGame(DataObject data)
		{
			this.Clear();
			if(data != null)
			{
				data.Get("usedTotal", ref this.usedTotal);
				data.Get("createdTotal", ref this.createdTotal);
				this.LoadList(data.GetFile("used"), this.usedItems);
				foreach(ItemDropType type in System.Enum.GetValues(typeof(ItemDropType)))
				{
					DataObject list = data.GetFile("created" + type.ToString());
					if(list != null)
					{
						Dictionary<int, int> counts = new Dictionary<int, int>();
						this.LoadList(list, counts);
						this.created.Add(type, counts);
					}
				}
			}
		}

		private DataObject SaveList(Dictionary<int, int> list)
		{
			DataObject data = new DataObject();
			int[] ids = new int[list.Count];
			int[] counts = new int[list.Count];
			int index = 0;
			foreach(KeyValuePair<int, int> pair in list)
			{
				ids[index] = pair.Key;
				counts[index] = pair.Value;
				index++;
			}
			data.Set("ids", ids);
			data.Set("counts", counts);
			return data;
		}

		private void LoadList(DataObject data, Dictionary<int, int> list)
		{
			if(data != null)
			{
				int[] ids = null;
				int[] counts = null;
				data.Get("ids", out ids);
				data.Get("counts", out counts);
				if(ids != null && counts != null)
				{
					for(int i = 0; i < ids.Length && i < counts.Length; i++)
					{
						list[ids[i]] = counts[i];
					}
				}
			}
		}
		#endregion
	}
}
