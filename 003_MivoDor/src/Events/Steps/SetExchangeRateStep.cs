/*
 * Event step that sets the exchange rate of one currency through ORK.Game.SetExchangeRate and then
 * continues with the next step.
 */
using UnityEngine;
using MivoDor;
using MivoDor.Events;

namespace MivoDor.Events.Steps
{
	[ORKEditorHelp("Set Exchange Rate", "Set a currency's exchange rate.\n" +
		"The base currency (i.e. the first currency, index 0) will be used to calculate money exchanges.", "")]
	[ORKEventStep(typeof(BaseEvent)), ORKNodeInfo("Combatant/Inventory", "Game/Game")]
	public class SetExchangeRateStep : BaseEventStep
	{
		[ORKEditorHelp("Currency", "Select the currency that will be set.\n" +
			"Please note that you can't change the base currency's exchange rate - regardless " +
			"of your setting, this will always be set to 1.", "")]
		public int currencyID;

		[ORKEditorInfo(separator=true, labelText="Exchange Rate",
			label=new string[] {"The lowest possible value is 0.0001!"})]
		public EventFloat exchangeRate;

		public SetExchangeRateStep()
		{
			this.currencyID = 0;
			this.exchangeRate = new EventFloat(1.0f);
		}

		public override void Execute(BaseEvent baseEvent)
		{
			// The rate is an EventFloat evaluated at execution time, so it can differ between runs
			// of the same event; this step passes it on with no range check of its own.
			ORK.Game.SetExchangeRate(
				this.currencyID,
				this.exchangeRate.GetValue(baseEvent));

			baseEvent.StepFinished(this.next);
		}

		public override string GetNodeDetails()
		{
			// Node text is the currency name followed by the rate's info text.
			return(ORK.Currencies.GetName(this.currencyID) + " " +
				   this.exchangeRate.GetInfoText());
		}
	}
}
