using System.Collections.Generic;
using UnityEngine;

namespace MivoDor.Shop
{
	/// <summary>
	/// An AI behaviour sold in a shop.
	/// </summary>
	public class ShopAIBehaviour : ShopBaseItem
	{
		/// <summary>
		/// The AI behaviour ID.
		/// </summary>
		[ORKEditorHelp("AI Behaviour", "Select the AI behaviour that will be sold.", "")]
		[ORKEditorInfo(ORKDataType.AIBehaviours)]
		public int aiBehaviourID = 0;

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.Shop.ShopAIBehaviour"/> class.
		/// </summary>
		public ShopAIBehaviour()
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
				list.Add(new ShopWrapperShortcut(new AIBehaviourShortcut(this.aiBehaviourID, quantity),
					this.overridePrice ? (int)this.priceValue.GetValue(ORK.Game.ActiveGroup.Leader, ORK.Game.ActiveGroup.Leader) : -1));
			}
		}
	}
}
