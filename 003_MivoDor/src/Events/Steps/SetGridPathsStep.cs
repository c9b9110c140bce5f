/*
 * Event step that builds a new grid path for the current battle action from a mover, a set of
 * objects and a move cost. The new path replaces any path the action already had. The mover is the
 * first combatant from moverObject, and the path cells come from usedObject's objects through
 * BattleGridHelper.GetCells.
 */
using System.Collections.Generic;
using MivoDor.Events;
using MivoDor.Behaviours;

namespace MivoDor.Events.Steps
{
	[ORKEditorHelp("Set Grid Path", "Sets the action's grid path.", "")]
	[ORKEventStep(typeof(MivoDor.Events.BattleEvent))]
	[ORKNodeInfo("Battle/Grid Path")]
	public class SetGridPathsStep : BaseEventStep
	{
		[ORKEditorInfo(labelText = "Move Cost")]
		public EventFloat moveCost = new EventFloat();

		[ORKEditorInfo(separator = true, labelText = "User Object")]
        public EventObjectSetting moverObject = new EventObjectSetting();

		[ORKEditorInfo(separator = true, labelText = "Grid Path Objects")]
        public EventObjectSetting usedObject = new EventObjectSetting();
		
		public SetGridPathsStep()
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

				if (battleEvent.Action != null)
				{
					Combatant user = this.moverObject.GetFirstCombatant(baseEvent);
					// Without a mover, the action's existing path is left untouched.
					if (user != null)
					{
						List<BattleGridCellComponent> elemList = BattleGridHelper.GetCells(this.usedObject.GetObject(baseEvent));
						// The move cost is read from the event when the step runs, so it can
						// differ from one event to the next.
						battleEvent.Action.GridPath = new GridPath(user, elemList, this.moveCost.GetValue(baseEvent));
					}
				}
			}
			baseEvent.StepFinished(this.next);
		}

		public override string GetNodeDetails()
		{
			return this.moverObject.GetInfoText() + ": " + this.usedObject.GetInfoText() + ", cost " + this.moveCost.GetInfoText();
		}
	}
}
