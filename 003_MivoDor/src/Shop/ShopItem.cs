using System.Collections.Generic;
using UnityEngine;

namespace MivoDor.Shop
{
	/// <summary>
	/// ShopItem.
	/// </summary>
	[ORKEditorInfo(texturePath="Shops/ShopItem")]
	public class ShopItem : ShopBaseItem
	{
		/// <summary>
		/// The item ID.
		/// </summary>
		[ORKEditorHelp("Item", "Select the item that will be sold.", "")]
		[ORKEditorInfo(ORKDataType.Item)]
		public int itemID = 0;

		/// <summary>
		/// The Constructor.
		/// </summary>
		public ShopItem()
		{
		}

		/// <summary>
		/// Adds the shortcut to the shop if sold.
		/// </summary>
		/// <param name="list">List.</param>
		public override void AddShortcut(ref List<ShopWrapperShortcut> list)
		{
			// A quantity of -1 means unlimited stock and a price of -1 keeps the item's own price.
			// Both values are evaluated for the active group's leader and cast to int, which
			// truncates.
			if (this.CanSell())
			{
				list.Add(new ShopWrapperShortcut(
					new ItemShortcut(this.itemID,
			(this.limitQuantity ? (int)this.quantityValue.GetValue(ORK.Game.ActiveGroup.Leader) : -1)),
					(this.overridePrice ? (int)this.priceValue.GetValue(ORK.Game.ActiveGroup.Leader) : -1)));
			}
		}
	}
}
