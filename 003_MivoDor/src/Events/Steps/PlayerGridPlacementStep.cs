/*
 * Starts the combatant placement selection from the current battle's grid settings and waits for
 * its result. Execute hands Callback to combatantPlacement.Start, and Callback later continues the
 * stored event at 'Success' when placement finished, or at 'Failed' otherwise. If there is no
 * battle system or no grid, the step fails at once.
 */
using UnityEngine;
using MivoDor;
using MivoDor.Behaviours;


namespace MivoDor.Events.Steps
{
	[ORKEditorHelp("Player Grid Placement", "Starts the grid placement selection for player combatants.\n" +
		"If the placement was finished, 'Success' will be executed, otherwise (e.g. canceled or not in a grid battle) 'Failed'.", "")]
	[ORKEventStep(typeof(BaseEvent))]
	[ORKNodeInfo("Battle/Grid")]
	public class PlayerGridPlacementStep : BaseEventCheckStep
	{

		[ORKEditorHelp("Allow Cancel", "The player can cancel the combatant selection (or cell selection, if not using combatant selection).\n" +
			"This will execute the 'Failed' next slot.", "")]
		public bool allowCancel = false;

		[ORKEditorHelp("Cancel Reset", "Cancelling the combatant selection will reset any placements.\n" +
			"If disabled, cancelling will keep the already placed combatants.", "")]
		[ORKEditorLayout("allowCancel", true)]
		public bool cancelReset = true;

		[ORKEditorHelp("Needs 1 Placed", "Cancelling is only possible after at least one combatant has been placed.", "")]
		[ORKEditorLayout("cancelReset", false, endCheckGroup = true, endGroups = 2)]
		public bool needsOnePlaced = true;


		/// <summary>
		/// The event that last ran this step. It is kept because Callback receives only a bool and
		/// must know which event to continue; each Execute overwrites it.
		/// </summary>
		private BaseEvent baseEvent;


		public PlayerGridPlacementStep()
		{

		}

		public override void Execute(BaseEvent baseEvent)
		{
			if (ORK.Battle.System != null && ORK.Battle.Grid != null)
			{
				this.baseEvent = baseEvent;
                // The three cancel options are forwarded unchanged. StepFinished is not called
                // here, so the event waits until Callback runs.
                ORK.Battle.SystemSettings.gridSettings.combatantPlacement.Start(this.Callback, 
					this.allowCancel, this.cancelReset, this.needsOnePlaced);
			}
			else
			{
				baseEvent.StepFinished(this.nextFail);
			}
		}
		
		private void Callback(bool finished)
		{
			// If no event has been stored, the result is ignored.
			if (this.baseEvent != null)
			{
				if (finished)
				{
					this.baseEvent.StepFinished(this.next);
				}
				else
				{
					this.baseEvent.StepFinished(this.nextFail);
				}
			}
		}
		
	}
}
