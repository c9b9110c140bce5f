/*
 * Rewrites one battle statistic value on each chosen combatant and then always moves on to the
 * next step. The value changed is either the combatant's total record or its record against each
 * combatant of a second set. Execute picks the combatants and records, and Change reads the
 * selected source value, applies the operator with the event value and writes the result back.
 * Nothing changes when battle statistics are off, or when per-combatant mode is selected but
 * per-combatant statistics are off.
 */
using MivoDor;
using MivoDor.Combatants;
using MivoDor.Events;

namespace MivoDor.Events.Steps
{
	[ORKEditorHelp("Change Battle Statistic", "Changes a combatant's battle statistic value.", ""),
	 ORKEventStep(typeof(BaseEvent)), ORKNodeInfo("Battle/Statistics", "Combatant/Statistics")]
	public class ChangeBattleStatisticStep : BaseEventStep
	{
		/// <summary>
		/// Shown in the editor only while useTotalChange is false, and read only in that mode.
		/// </summary>
		[ORKEditorLayout("useTotalChange", false, endCheckGroup = true)]
		public EventObjectSetting otherObject = new EventObjectSetting();
		
		[ORKEditorHelp("Statistic Key", "The key used to identify the statistic value.", ""),
		 ORKEditorInfo(expandWidth = true)]
		public string statisticKey = "";
		[ORKEditorHelp("Value Source", "Select which statistic value will be used:" +
		               "\n- Decrease Received: A value decrease the combatant received (e.g. received damage)." +
		               "\n- Decrease Given: A value decrease the combatant gave (e.g. dealt damage)." +
		               "\n- Increase Received: A value increase the combatant received (e.g. getting healed)." +
		               "\n- Increase Given: A value increase the combatant gave (e.g. healing others).", "")]
		public ValueStatistic.Source valueSource = ValueStatistic.Source.DecreaseReceived;
		[ORKEditorHelp("Operator", "Defines how the statistic value will be changed:" +
		               "\n- Add: Adds the value to the current value." +
		               "\n- Sub: Subtracts the value from the current value." +
		               "\n- Multiply: Multiplies the current value with the value." +
		               "\n- Divide: Divides the current value by the value." +
		               "\n- Modulo: Uses the modulo operator, current value % the value." +
		               "\n- Power Of: The current value to the power of the value." +
		               "\n- Log: The current value is used in a logarithmic calculation with the value as base." +
		               "\n- Set: Sets the current value to the value.", "")]
		public FormulaOperator floatOperator = FormulaOperator.Set;
		/// <summary>
		/// Read again for every statistic changed, and truncated to an int in Change, so 2.7 acts
		/// as 2.
		/// </summary>
		public EventFloat value = new EventFloat();
		
		[ORKEditorInfo(separator = true, labelText = "Combatant")]
		public EventObjectSetting usedObject = new EventObjectSetting();

		[ORKEditorHelp("Use Total Change", "Use the total change the combatant registered." +
		               "\nIf disabled, uses the change registered from another combatant (requires using 'Per Combatant' statistics).", "")]
		[ORKEditorInfo(separator = true)]
		public bool useTotalChange = true;
		
		public ChangeBattleStatisticStep()
		{
		}
		
		public override void Execute(BaseEvent baseEvent)
		{
			// Total mode needs statistics on; per-combatant mode also needs per-combatant tracking
			// on. Failing this guard skips all changes, but the step still finishes below.
			if (ORK.Battle.Settings.battleStatistics.useStatictics && (useTotalChange || 
			                                                           ORK.Battle.Settings.battleStatistics.usePerCombatant))
			{
				var list = this.usedObject.GetCombatant(baseEvent);
				// The other combatants are only read in per-combatant mode, so otherObject is
				// not read while useTotalChange is true.
				var other = this.useTotalChange ? null : this.otherObject.GetCombatant(baseEvent);
				
				for (int i = 0; i < list.Count; i++)
				{
					if (list[i] != null)
					{
						if (this.useTotalChange)
						{
							// All combatants use the same statisticKey, so each gets its own total
							// record under that key changed once.
							this.Change(list[i].Battle.Statistic[this.statisticKey].Total, baseEvent);
						}
						else
						{
							// Each pairing of a listed combatant with a non-null other combatant
							// gets a separate change, so 2 combatants and 3 others give 6 changes.
							for (int j = 0; j < other.Count; j++)
							{
								if (other[j] != null)
								{
									this.Change(list[i].Battle.Statistic[this.statisticKey].PerCombatant(other[j]),
									            baseEvent);
								}
							}
						}
					}
				}
			}
			
			baseEvent.StepFinished(this.next);
		}
		
		private void Change(ValueStatistic statistic, BaseEvent baseEvent)
		{
			// Read, compute, write back as an int: with Add, a stored 10 and an event value of 2.9
			// gives 10 + 2 = 12; with Set and 5 it stores 5.
			int value = statistic.GetValue(this.valueSource);
			ValueHelper.UseOperator(ref value, (int)this.value.GetValue(baseEvent), this.floatOperator);
			statistic.SetValue(this.valueSource, value);
		}
		
		public override bool ExecuteOnStop
		{
			get
			{
				return true;
			}
		}
		
		public override string GetNodeDetails()
		{
			return this.usedObject.GetInfoText() + ": " + this.statisticKey + " " + this.valueSource + 
				" " + this.floatOperator + " " + this.value.GetInfoText();
		}
	}
}
