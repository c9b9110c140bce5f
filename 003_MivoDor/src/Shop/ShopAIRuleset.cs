using System.Collections.Generic;
using UnityEngine;

namespace MivoDor.Shop
{
	/// <summary>
	/// An AI ruleset sold in a shop.
	/// </summary>
	public class ShopAIRuleset : ShopBaseItem
	{
		/// <summary>
		/// The AI ruleset ID.
		/// </summary>
		[ORKEditorHelp("AI Ruleset", "Select the AI ruleset that will be sold.", "")]
		[ORKEditorInfo(ORKDataType.AIRulesets)]
		public int aiRulesetID = 0;

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.Shop.ShopAIRuleset"/> class.
		/// </summary>
		public ShopAIRuleset()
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
				list.Add(new ShopWrapperShortcut(new AIRulesetShortcut(this.aiRulesetID, quantity),
					this.overridePrice ? (int)this.priceValue.GetValue(ORK.Game.ActiveGroup.Leader, ORK.Game.ActiveGroup.Leader) : -1));
			}
		}
	}
}
