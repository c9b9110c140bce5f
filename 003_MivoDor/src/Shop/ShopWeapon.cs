using System.Collections.Generic;
using UnityEngine;

namespace MivoDor.Shop
{
	/// <summary>
	/// ShopWeapon.
	/// </summary>
	[ORKEditorInfo(texturePath="Shops/ShopWeapon")]
	public class ShopWeapon : ShopBaseItem
	{
		/// <summary>
		/// The weapon ID.
		/// </summary>
		[ORKEditorHelp("Weapon", "Select the weapon that will be sold.", "")]
		public int equipID;
		/// <summary>
		/// The level.
		/// </summary>
		[ORKEditorHelp("Level", "Select the level of the weapon." +
			"\nIf the level exceeds the maximum level of the weapon, the maximum level is used.", "")]
		[ORKEditorLimit(1, false)]
		public int level;

		/// <summary>
		/// THe default constructor.
		/// </summary>
		public ShopWeapon()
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
			// The chance and variable conditions are checked each time stock is built, so the
			// weapon may be missing from a given stock.
			if (this.CanSell())
			{
				// A quantity of -1 means unlimited stock and a price of -1 keeps the weapon's own
				// price. Float values are truncated by the int cast, e.g. 4.9 becomes 4.
				list.Add(new ShopWrapperShortcut(
					new EquipShortcut(EquipSet.Weapon, this.equipID, this.level,
			(this.limitQuantity ? (int)this.quantityValue.GetValue(ORK.Game.ActiveGroup.Leader) : -1)),
					(this.overridePrice ? (int)this.priceValue.GetValue(ORK.Game.ActiveGroup.Leader) : -1)));
			}
		}
	}
}
