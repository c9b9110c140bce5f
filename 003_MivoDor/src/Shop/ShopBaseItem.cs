using System;
using System.Collections.Generic;
using UnityEngine;

namespace MivoDor.Shop
{
	/// <summary>
	/// ShopBaseItem.
	/// </summary>
	[ORKEditorInfo]
	public class ShopBaseItem : BaseData
	{
		/// <summary>
		/// The chance for this item being sold in this shop.
		/// The chance check is true if a random float number between two values
		/// (default 0 and 100, you can change this in the game settings)
		/// is less or equal to this number.
		/// </summary>
		[ORKEditorHelp("Chance (%)", "The chance this item will be sold in this shop." +
			"\nThe chance check is true if a random float number between two values" +
			" (default 0 and 100, you can change this in the game settings)" +
			" is less or equal to this number.", "")]
		[ORKEditorInfo(separator=true, labelText="Sell Settings")]
		public float chance = 100;
		/// <summary>
		/// Only a defined quantity of the item will be available in the shop.
		/// If disabled, the item's quantity isn't limited (i.e. it can't be sold out).
		/// </summary>
		[ORKEditorHelp("Limit Quantity", "Only a defined quantity of the item will be available in the shop." +
			"\nIf disabled, the item's quantity isn't limited (i.e. it can't be sold out)." +
			"\nNot used for abilities - an ability can only be sold once per combatant (or group, when using group abilities).", "")]
		public bool limitQuantity = false;
		/// <summary>
		/// The available quantity.
		/// </summary>
		[ORKEditorInfo("Quantity", "The quantity that will be available in the shop.", "", endFoldout=true)]
		[ORKEditorLayout("limitQuantity", true, endCheckGroup=true)]
		public FloatValue quantityValue = new FloatValue(1);
		/// <summary>
		/// Override the price of the sold item.
		/// If disabled, the item's defined price is used.
		/// </summary>
		[ORKEditorHelp("Override Price", "Override the price of the sold item." +
			"\nIf disabled, the item's defined price is used.", "")]
		public bool overridePrice = false;
		/// <summary>
		/// The new price.
		/// </summary>
		[ORKEditorInfo("New Price", "Define the new price of this item." +
			"\nThe price is defined in the base currency (i.e. the first currency, index 0).", "", endFoldout=true)]
		[ORKEditorLayout("overridePrice", true, endCheckGroup=true)]
		public FloatValue priceValue = new FloatValue(0);
		/// <summary>
		/// The item will only be sold if defined variable conditions are met.
		/// If disabled, no variable conditions are used.
		/// </summary>
		[ORKEditorHelp("Use Variable Conditions", "The item will only be sold if defined variable conditions are met." +
			"\nIf disabled, no variable conditions are used.", "")]
		[ORKEditorInfo(separator=true)]
		public bool useVariableConditions = false;
		/// <summary>
		/// Variable conditions.
		/// </summary>
		[ORKEditorLayout("useVariableConditions", true, endCheckGroup=true, autoInit=true)]
		public VariableCondition variableCondition;

		/// <summary>
		/// The Constructor.
		/// </summary>
		public ShopBaseItem()
		{
		}

		/// <summary>
		/// Sets the data.
		/// </summary>
		/// <param name="data">Data.</param>
		public override void SetData(DataObject data)
		{
			// Base data loads first, so the flags checked below already hold their loaded values.
			base.SetData(data);
			// A plain int "quantity" is wrapped in a FloatValue, but only when limitQuantity is
			// set. Otherwise any existing quantityValue is kept.
			if (this.limitQuantity && data.Contains<int>("quantity"))
			{
				int val = 0;
				data.Get("quantity", ref val);
				this.quantityValue = new FloatValue(val);
			}
			// Same for "price": it is read only when overridePrice is set, and the price is in the
			// base currency.
			if (this.overridePrice && data.Contains<int>("price"))
			{
				int val = 0;
				data.Get("price", ref val);
				this.priceValue = new FloatValue(val);
			}
		}

		/// <summary>
		/// Determine if the item will be sold.
		/// </summary>
		/// <returns>True if the item will be sold.</returns>
		public bool CanSell()
		{
			// The random chance roll happens first, on every call. The variable conditions are
			// checked only when the roll passes and useVariableConditions is set, so
			// variableCondition is read only in that case. A chance of 100 passes with the default
			// 0 to 100 range, since the check is "less or equal".
			return ORK.GameSettings.CheckRandom(this.chance) && (useVariableConditions == false || this.variableCondition.CheckVariables());
		}

		/// <summary>
		/// Adds the shortcut to the shop if sold.
		/// </summary>
		/// <param name="list">List.</param>
		public virtual void AddShortcut(ref List<ShopWrapperShortcut> list)
		{
		}
	}
}
