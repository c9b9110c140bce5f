/*
 * Event check step that compares the player groups' current maximum battle reserve size against
 * the configured value check and branches to 'Success' or 'Failed'.
 */
using UnityEngine;
using MivoDor;

namespace MivoDor.Events.Steps
{
	[ORKEditorHelp("Check Max Battle Reserve", 
	               "Checks the current maximum battle reserve size of player groups.\n" +
	               "If the check is valid, 'Success' will be executed next, otherwise 'Failed'.", "")]
	[ORKEventStep(typeof(BaseEvent))]
	[ORKNodeInfo("Game/Player Group", "Combatant/Player Group")]
	public class CheckMaxBattleReserveStep : BaseEventCheckStep 
	{

		public EventValueCheck check = new EventValueCheck();


		public override void Execute(BaseEvent baseEvent)
		{
			// A passing check continues at next, a failing one at nextFail.
			if (this.check.Check(ORK.Battle.PlayerMaxBattleReserveSize, baseEvent))
			{
				baseEvent.StepFinished(this.next);
			}
			else
				baseEvent.StepFinished(this.nextFail);
		}
		
		public override string GetNodeDetails()
		{
			// The editor node text comes entirely from the check's own description.
			return this.check.GetInfoText();
		}
	}
}
