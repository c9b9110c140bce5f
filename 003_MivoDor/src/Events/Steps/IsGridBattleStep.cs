/*
 * Branches the event on whether a battle system and a battle grid are both currently set,
 * continuing at 'Success' or at 'Failed'.
 */
using UnityEngine;
using MivoDor;
using MivoDor.Behaviours;


namespace MivoDor.Events.Steps
{
	[ORKEditorHelp("Is Grid Battle", "Checks if the current battle is a grid battle (i.e. using a 'Battle Grid' component).\n" +
		"If the battle uses a grid, 'Success' will be executed, otherwise (or not in battle) 'Failed'.", "")]
	[ORKEventStep(typeof(BaseEvent))]
	[ORKNodeInfo("Battle/Grid", "Check/Battle")]
	public class IsGridBattleStep : BaseEventCheckStep
	{

		public IsGridBattleStep()
		{

		}


		public override void Execute(BaseEvent baseEvent)
		{
			// A grid alone is not enough: if there is no battle system, the check fails.
			if (ORK.Battle.System != null && ORK.Battle.Grid != null)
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
