using System.Collections.Generic;
using UnityEngine;

namespace MivoDor.Shop
{
	/// <summary>
	/// ShopArmor.
	/// </summary>
	[ORKEditorInfo(texturePath="Shops/ShopArmor")]
	public class ShopArmor : ShopBaseItem
	{
		/// <summary>
		/// The armor ID.
		/// </summary>
		[ORKEditorHelp("Armor", "Select the armor that will be sold.", "")]
		public int equipID;
		/// <summary>
		/// The level.
		/// </summary>
		[ORKEditorHelp("Level", "Select the level of the armor." +
			"\nIf the level exceeds the maximum level of the armor, the maximum level is used.", "")]
		[ORKEditorLimit(1, false)]
		public int level;

		/// <summary>
		/// THe default constructor.
		/// </summary>
		public ShopArmor()
		{
			// Level starts at 1 to match the editor limit of at least 1.
			this.equipID = 0;
			this.level = 1;
		}

		/// <summary>
		/// Adds the shortcut.
		/// </summary>
		/// <param name="list">List.</param>
		public override void AddShortcut(ref List<ShopWrapperShortcut> list)
		{
			// The chance and variable conditions are checked each time stock is built. An armor
			// that fails adds nothing.
			if (this.CanSell())
			{
				// A quantity of -1 means unlimited stock and a price of -1 means the armor's own
				// price. Both values come from the leader and are cast to int, which truncates
				// (2.7 becomes 2).
				list.Add(new ShopWrapperShortcut(
					new EquipShortcut(EquipSet.Armor, this.equipID, this.level,
			(this.limitQuantity ? (int)this.quantityValue.GetValue(ORK.Game.ActiveGroup.Leader) : -1)),
					(this.overridePrice ? (int)this.priceValue.GetValue(ORK.Game.ActiveGroup.Leader) : -1)));
			}
		}
	}
}
