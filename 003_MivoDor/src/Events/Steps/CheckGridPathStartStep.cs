/*
 * Event step that branches a battle event on whether the current action's grid path has a valid
 * start. It reads the action's path, passes the test to CheckValidStart, and finishes with the
 * success or failure branch. A non-battle event, a missing action or a missing path all take the
 * failure branch.
 */
using MivoDor.Events;
using MivoDor.Behaviours;

namespace MivoDor.Events.Steps
{
	[ORKEditorHelp("Check Grid Path Start", "Checks if the grid path has a valid start (i.e. a neighbouring cell).\n" +
		"This will remove cells from the start of the path that are not neighbouring to the path user's " +
		"cell and end the path when no neighbouring cell is found.\n" +
		"If the check is valid, 'Success' will be executed, otherwise 'Failed'.", "")]
	[ORKEventStep(typeof(MivoDor.Events.BattleEvent))]
	[ORKNodeInfo("Battle/Grid Path", "Check/Battle")]
	public class CheckGridPathStartStep : BaseEventCheckStep
	{
		public CheckGridPathStartStep()
		{

		}

		/// <summary>
		/// Executes the step.
		/// </summary>
		/// <param name="baseEvent">Used event.</param>
		public override void Execute(BaseEvent baseEvent)
		{
			// Stays false unless a path exists and reports a valid start.
			bool valid = false;
			if (baseEvent is BattleEvent)
			{
				BattleEvent battleEvent = baseEvent as BattleEvent;
				if (battleEvent.Action != null && battleEvent.Action.GridPath != null)
				{
					valid = battleEvent.Action.GridPath.CheckValidStart();
				}
			}
			if (valid)
			{
				baseEvent.StepFinished(this.next);
			}
			else
			{
				baseEvent.StepFinished(this.nextFail);
			}
		}
	}
}
