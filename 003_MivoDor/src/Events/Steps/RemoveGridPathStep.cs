/*
 * Event step that removes cells from the current action's grid path, choosing the next cell, the
 * last cell or all cells through cellSelection, and then always continues to next.
 */
using UnityEngine;
using MivoDor.Behaviours;

namespace MivoDor.Events.Steps
{
	[ORKEditorHelp("Remove Grid Path", "Removes the next (or all) cell of a move action's grid path.", "")]
	[ORKEventStep(typeof(MivoDor.Events.BattleEvent))]
	[ORKNodeInfo("Battle/Grid Path")]
	public class RemoveGridPathStep : BaseEventStep
	{
		[ORKEditorHelp("Cell Selection", "Select which cell will be removed:\n" +
			"- Next: The next cell of the path.\n" +
			"- Last: The last cell of the path.\n\n" +
			"- All: All cells of the path.", "")]
		public GridPathCellSelection cellSelection = GridPathCellSelection.Next;
		
		public RemoveGridPathStep()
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
					// RemoveCell decides from the selection value which cells go. Nothing happens
					// when there is no action or path.
					battleEvent.Action.GridPath.RemoveCell(this.cellSelection);
				}
			}
			baseEvent.StepFinished(this.next);
		}

		public override string GetNodeDetails()
		{
			// Node label is the enum name, e.g. "Next".
			return this.cellSelection.ToString();
		}
	}
}
