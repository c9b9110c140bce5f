using System.Collections.Generic;
using UnityEngine;

namespace MivoDor.Shop
{
	/// <summary>
	/// A combatant sold in a shop. Bought combatants join the player group.
	/// </summary>
	public class ShopCombatant : ShopBaseItem
	{
		/// <summary>
		/// The sold combatant.
		/// </summary>
		[ORKEditorInfo(labelText = "Combatant")]
		public CombatantInit combatant = new CombatantInit();

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.Shop.ShopCombatant"/> class.
		/// </summary>
		public ShopCombatant()
		{
		}

		/// <summary>
		/// Adds the shortcut to the shop if sold. A quantity of -1 means unlimited stock and a
		/// price of -1 keeps the own price.
		/// </summary>
		/// <param name="list">List.</param>
		public override void AddShortcut(ref List<ShopWrapperShortcut> list)
		{
			if(this.CanSell())
			{
				int quantity = this.limitQuantity ? (int)this.quantityValue.GetValue(ORK.Game.ActiveGroup.Leader, ORK.Game.ActiveGroup.Leader) : -1;
				list.Add(new ShopWrapperShortcut(new CombatantShortcut(this.combatant.Create(new Group(), false, Vector3.zero), quantity),
					this.overridePrice ? (int)this.priceValue.GetValue(ORK.Game.ActiveGroup.Leader, ORK.Game.ActiveGroup.Leader) : -1));
			}
		}
	}
}
