/*
 * Records one status value's changes in the battle statistics. Collect acts only when the changed
 * status matches statusID. It adds the change to the target's received totals and the user's given
 * totals under statisticKey, and with per-combatant tracking also to the entry each keeps for the
 * other. Received and Given sort a change by its sign, and the four flags choose which categories
 * count.
 */
using MivoDor.Behaviours;
using MivoDor.Formulas;

namespace MivoDor.Combatants
{
	/// <summary>
	/// Status value statistic settings class.
	/// </summary>
	public class StatusValueStatisticSettings : BaseData
	{
		[ORKEditorHelp("Statistic Key", 
				"The key used to identify the statistic this status value will contribute to.\n" +
				"The statistic key is used in formulas, battle AI and event system to access the collected statistic values.", ""),
		 ORKEditorInfo(expandWidth = true)]
		public string statisticKey = "";
		[ORKEditorHelp("Status Value", 
				"Select the status value that will contribute to the statistic.", ""),
		 ORKEditorInfo(ORKDataType.StatusValue)]
		public int statusID = 0;
		[ORKEditorHelp("Decrease Received", 
				"The status value contributes to receiving decreases (e.g. receiving damage).", ""),
		 ORKEditorInfo(separator = true)]
		public bool decreaseReceived = true;
		[ORKEditorHelp("Decrease Given", 
				"The status value contributes to giving decreases (e.g. dealing damage).", "")]
		public bool decreaseGiven = true;
		[ORKEditorHelp("Increase Received", 
				"The status value contributes to receiving increases (e.g. getting healed).", ""),
		 ORKEditorInfo(separator = true)]
		public bool increaseReceived = true;
		[ORKEditorHelp("Increase Given", 
				"The status value contributes to giving increases (e.g. healing others).", "")]
		public bool increaseGiven = true;
		
		
		public StatusValueStatisticSettings()
		{ }
		
		
		public void Collect(Combatant user, Combatant target, int statusID, int change, bool usePerCombatant)
		{
			if (this.statusID == statusID)
			{
				// The Statistic indexer creates an empty Values for a key it has not seen yet, so
				// the first change under a new key starts from zero.
				BattleStatistic.Values targetValues = target.Battle.Statistic[this.statisticKey];
				BattleStatistic.Values userValues = user.Battle.Statistic[this.statisticKey];
				
				this.Received(targetValues.Total, change);
				this.Given(userValues.Total, change);
				
				if(usePerCombatant)
				{
					// The target's per-combatant entry is keyed by the user and the user's entry
					// is keyed by the target, so each side records whom it dealt with.
					this.Received(targetValues.PerCombatant(user), change);
					this.Given(userValues.PerCombatant(target), change);
				}
			}
		}
		
		
		public void Received(ValueStatistic statistic, int change)
		{
			if (change < 0)
			{
				if (this.decreaseReceived)
				{
					// Subtracting a negative change adds its size: a change of -30 raises
					// DecreaseReceived by 30. A change of zero matches neither branch and records
					// nothing.
					statistic.DecreaseReceived -= change;
				}
			}
			else if(change > 0)
			{
				if (this.increaseReceived)
				{
					statistic.IncreaseReceived += change;
				}
			}
		}
		
		
		/// <summary>
		/// Works like Received but for the user's side, filling the two given counters.
		/// </summary>
		public void Given(ValueStatistic statistic, int change)
		{
			if (change < 0)
			{
				if (this.decreaseGiven)
				{
					statistic.DecreaseGiven -= change;
				}
			}
			else if(change > 0)
			{
				if (this.increaseGiven)
				{
					statistic.IncreaseGiven += change;
				}
			}
		}
	}
}
