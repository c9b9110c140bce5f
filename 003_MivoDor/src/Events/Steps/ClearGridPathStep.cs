/*
 * Event step that detaches the grid path from a battle event's current action by setting it to
 * null, without consuming any move cost, and then always continues to next.
 */
using UnityEngine;
using MivoDor.Behaviours;

namespace MivoDor.Events.Steps
{
	[ORKEditorHelp("Clear Grid Path", "Removes the grid path.\n" +
		"Doesn't consume grid move costs.", "")]
	[ORKEventStep(typeof(MivoDor.Events.BattleEvent))]
	[ORKNodeInfo("Battle/Grid Path")]
	public class ClearGridPathStep : BaseEventStep
	{
		public ClearGridPathStep()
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
					// After this, later grid path steps find no path and skip their work or fail.
					battleEvent.Action.GridPath = null;
				}
			}
			baseEvent.StepFinished(this.next);
		}
	}
}
