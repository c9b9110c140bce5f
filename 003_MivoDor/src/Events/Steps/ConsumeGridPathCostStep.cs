/*
 * Event step that asks the current action's grid path to consume its move cost and then always
 * continues to next. Events without a battle action or path pass straight through.
 */
using MivoDor.Events;
using MivoDor.Behaviours;

namespace MivoDor.Events.Steps
{
	[ORKEditorHelp("Consume Grid Path Cost", "Consumes the move costs of the grid path.\n" +
		"The costs will be set to 0 afterwards, i.e. move costs can't be consumed a 2nd time.", "")]
	[ORKEventStep(typeof(MivoDor.Events.BattleEvent))]
	[ORKNodeInfo("Battle/Grid Path")]
	public class ConsumeGridPathCostStep : BaseEventStep
	{
		public ConsumeGridPathCostStep()
		{

		}

		/// <summary>
		/// Executes the step.
		/// </summary>
		/// <param name="baseEvent">Used event.</param>
		public override void Execute(BaseEvent baseEvent)
		{
			if (baseEvent is BattleEvent)
			{
				BattleEvent battleEvent = baseEvent as BattleEvent;
				if (battleEvent.Action != null && battleEvent.Action.GridPath != null)
				{
					// Runs only when both the action and its path exist; otherwise nothing is
					// charged.
					battleEvent.Action.GridPath.ConsumeMoveCost();
				}
			}
			baseEvent.StepFinished(this.next);
		}
	}
}
