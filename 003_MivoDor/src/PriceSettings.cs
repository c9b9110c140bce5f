/*
 * Holds an item's buy and sell price settings and works out prices for a combatant. SetData loads
 * stored data through the base class, then converts stored int prices into FloatValue fields.
 * GetBuyPrice evaluates the buy value. GetSellPrice gives 0 unless the item is sellable, otherwise
 * it takes either a percentage of the buy value or the sell value itself. Both prices are clamped
 * at zero.
 */
using MivoDor;
using System;

namespace MivoDor
{
	/// <summary>
	/// Container class for item prices.
	/// </summary>
	public class PriceSettings : BaseData
	{
		/// <summary>
		/// PRICE SETTINGS
		/// </summary>
		public PriceSettings()
			: base()
		{	
		}



		/// <summary>
		/// Sets the given data.
		/// </summary>
		/// <param name="data">The given data.</param>
		public override void SetData(DataObject data)
		{
			base.SetData(data);

			// The int price keys are only read when an int buyPrice is present; otherwise both
			// price fields keep their current values.
			if (data.Contains<int>("buyPrice"))
			{
				int value = 0;
				data.Get("buyPrice", ref value);
				this.buyPriceValue = new FloatValue(value);
				
				// Reset to 50 before reading sellPrice so the buy price is not carried over as its
				// starting value.
				value = 50;
				data.Get("sellPrice", ref value);
				this.sellPriceValue = new FloatValue(value);
			}
		}



		[ORKEditorInfo("Buy Price", "The price the item is sold for in shops.\n" + 
			"The price is always defined in the base currency (i.e. the first currency, index 0).\n" +
			"Can't be below 0.\n" +
			"The item is available as (local) selected data with the key 'action'.", "", endFoldout = true)]
		public FloatValue buyPriceValue = new FloatValue(50);

		[ORKEditorHelp("Sellable", "The item can be sold in shops.", "")]
		public bool sellable = false;
		[ORKEditorInfo("Sell Price", "The price the item can be sold for.\n" +
			"Can't be below 0.\n" +
			"The item is available as (local) selected data with the key 'action'.", "", endFoldout = true)]
		[ORKEditorLayout("sellable", true)]
		public FloatValue sellPriceValue = new FloatValue(50);
		
		[ORKEditorHelp("Sell In", "Select how the sell price is used.\n" +
			"- Percent: The sell price value is used as percent of the buy price.\n" +
			"- Value: The sell price value is used as sell price.", "")]
		[ORKEditorInfo(isEnumToolbar = true, toolbarWidth = 75)]
		public ValueSetter sellSetter = ValueSetter.Percent;

		[ORKEditorHelp("Rounding", "Rounds the price:\n" + 
			"- None: No rounding.\n" +
			"- Ceil: The value will be rounded up (e.g. 14.2 will become 15).\n" +
			"- Floor: The value will be rounded down (e.g. 14.8 will become 14).\n" +
			"- Round: The value will be rounded to the nearest integer (e.g. 14.2 will become 14, 14.8 will become 15).", "")]
		[ORKEditorLayout("sellSetter", ValueSetter.Percent, endCheckGroup = true, endGroups = 2)]
		public Rounding rounding = Rounding.Round;



		/// <summary>
		/// Returns the buy price.
		/// Can't be negative.
		/// </summary>
		public int GetBuyPrice(Combatant user, VariableHandler localVariables, SelectedDataHandler selectedData)
		{
			// The cast truncates toward zero, e.g. 14.8 becomes 14 and -3.5 becomes -3, which is
			// then clamped to 0.
			int price = (int)this.buyPriceValue.GetValue(user, user, localVariables, selectedData);
			return price < 0 ? 0 : price;
		}

		/// <summary>
		/// Returns the sell price.
		/// Can't be negative.
		/// </summary>
		public int GetSellPrice(Combatant user, VariableHandler localVariables, SelectedDataHandler selectedData)
		{
			int price = 0;
			if (this.sellable)
			{
				if (this.sellSetter == ValueSetter.Percent)
				{
					// Buy 45 with sell 50 gives 22.5, which Ceil turns into 23 and Floor into 22.
					price = (int)ValueHelper.GetRounded(
						this.buyPriceValue.GetValue(user, user, localVariables, selectedData)
						* this.sellPriceValue.GetValue(user, user, localVariables, selectedData) / 100,
						this.rounding);
				}
				else if (ValueSetter.Value == this.sellSetter)
				{
					// In Value mode no rounding setting applies, so the cast truncates any
					// fraction.
					price = (int)this.sellPriceValue.GetValue(user, user, localVariables, selectedData);
				}
			}
			// Items that are not sellable, and negative results, both give 0.
			return price < 0 ? 0 : price;
		}
	}
}
