using System.Collections.Generic;
using UnityEngine;

namespace MivoDor.Shop
{
	/// <summary>
	/// A quest sold in a shop.
	/// </summary>
	public class ShopQuest : ShopBaseItem
	{
		/// <summary>
		/// The quest ID.
		/// </summary>
		[ORKEditorHelp("Quest", "Select the quest that will be sold.", "")]
		[ORKEditorInfo(ORKDataType.Quest)]
		public int questID = 0;

		/// <summary>
		/// Whether the quest requirements are ignored when buying it.
		/// </summary>
		[ORKEditorHelp("Ignore Requirements", "The quest's requirements are ignored when the quest is bought.", "")]
		public bool ignoreRequirements = false;

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.Shop.ShopQuest"/> class.
		/// </summary>
		public ShopQuest()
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
				list.Add(new ShopWrapperShortcut(new QuestShortcut(this.questID, this.ignoreRequirements, quantity),
					this.overridePrice ? (int)this.priceValue.GetValue(ORK.Game.ActiveGroup.Leader, ORK.Game.ActiveGroup.Leader) : -1));
			}
		}
	}
}
