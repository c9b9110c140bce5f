/*
 * Event step that ends the current action's grid path by calling its End method and then always
 * moves on to next. It does nothing when the event is not a battle event or has no action or path.
 */
using MivoDor.Events;
using MivoDor.Behaviours;

namespace MivoDor.Events.Steps
{
	[ORKEditorHelp("End Grid Path", "Ends using a grid path - consumes the move cost and "+
		"sets the mover's grid cell.\nAutomatically used by grid move actions.", "")]
	[ORKEventStep(typeof(MivoDor.Events.BattleEvent))]
	[ORKNodeInfo("Battle/Grid Path")]
	public class EndGridPathsStep : BaseEventStep
	{
		public EndGridPathsStep()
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
					// End is called on the path, but this step leaves the action's reference to
					// the path in place.
					battleEvent.Action.GridPath.End();
				}
			}
			baseEvent.StepFinished(this.next);
		}
	}
}
