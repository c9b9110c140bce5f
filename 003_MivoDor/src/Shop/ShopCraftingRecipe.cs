using System.Collections.Generic;
using UnityEngine;

namespace MivoDor.Shop
{
	/// <summary>
	/// A crafting recipe sold in a shop.
	/// </summary>
	public class ShopCraftingRecipe : ShopBaseItem
	{
		/// <summary>
		/// The crafting recipe ID.
		/// </summary>
		[ORKEditorHelp("Crafting Recipe", "Select the crafting recipe that will be sold.", "")]
		[ORKEditorInfo(ORKDataType.CraftingRecipes)]
		public int recipeID = 0;

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.Shop.ShopCraftingRecipe"/> class.
		/// </summary>
		public ShopCraftingRecipe()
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
				list.Add(new ShopWrapperShortcut(new CraftingRecipeShortcut(this.recipeID, quantity),
					this.overridePrice ? (int)this.priceValue.GetValue(ORK.Game.ActiveGroup.Leader, ORK.Game.ActiveGroup.Leader) : -1));
			}
		}
	}
}
