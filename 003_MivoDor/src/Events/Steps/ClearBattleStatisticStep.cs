/*
 * Event step that resets battle statistic values on the combatants chosen by usedObject, either
 * all of their values or only those under statisticKey. Nothing is cleared while battle statistics
 * are turned off in the battle settings.
 */
using System.Collections.Generic;
using MivoDor.Events;

namespace MivoDor.Events.Steps
{
	[ORKEditorHelp("Clear Battle Statistic", "Clears/resets the values of a combatant's battle statistics.", "")]
	[ORKEventStep(typeof(MivoDor.Events.BaseEvent))]
	[ORKNodeInfo("Battle/Statistics", "Combatant/Statistics")]
	public class ClearBattleStatisticStep : BaseEventStep
	{
		[ORKEditorHelp("Clear All", "Clear all statistic values.\nIf disabled, " +
			"only a defined statistic key's values will be cleared", "")]
		public bool clearAll = false;
		
		[ORKEditorHelp("Statistic Key", "The key used to identify the statistic values.", "")]
		[ORKEditorInfo(expandWidth = true)]
		[ORKEditorLayout("clearAll", false, endCheckGroup = true)]
		public string statisticKey = "";

		[ORKEditorInfo(separator = true, labelText = "Combatant")]
		public EventObjectSetting usedObject = new EventObjectSetting();

		public ClearBattleStatisticStep()
		{

		}

		/// <summary>
		/// Executes the step.
		/// </summary>
		/// <param name="baseEvent">Used event.</param>
		public override void Execute(BaseEvent baseEvent)
		{
			if (ORK.Battle.Settings.battleStatistics.useStatictics)
			{
				List<Combatant> list = this.usedObject.GetCombatant(baseEvent);
				for (int n = 0; n < list.Count; n++)
				{
					// Null entries in the combatant list are skipped, so a partly empty selection
					// still clears the rest.
					if (list[n] != null)
					{
						if (this.clearAll)
						{
							list[n].Battle.Statistic.Clear();
						}
						else
						{
							list[n].Battle.Statistic.Clear(this.statisticKey);
						}
					}
				}
			}
			// Reached in every case, including when statistics are off, so this step never takes a
			// failure branch.
			baseEvent.StepFinished(this.next);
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
			// Node label, e.g. the combatant info text followed by ": All" or ": " and the key.
			return this.usedObject.GetInfoText() + ": " + (this.clearAll ? "All" : this.statisticKey);
		}
	}
}
