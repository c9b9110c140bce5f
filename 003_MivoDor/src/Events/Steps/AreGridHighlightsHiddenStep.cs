using UnityEngine;
using UnityEngine.UI;

using MivoDor.Events;

namespace MivoDor.Events.Steps
{
	/// <summary>
	/// Are Grid Highlights Hidden step.
	/// </summary>
	[ORKEditorHelp("Are Grid Highlights Hidden", "Checks if battle grid highlights are hidden.\n"
	               + "If the grid highlights are hidden, 'Success' will be executed, otherwise 'Failed'.", "")]
	[ORKEventStep(typeof(BaseEvent))]
	[ORKNodeInfo("Battle/Grid")]
	public class AreGridHighlightsHiddenStep : BaseEventCheckStep
	{
		/// <summary>
		/// Creates the default instance of the <see cref="AreGridHighlightsHiddenStep"/> class.
		/// </summary>
		public AreGridHighlightsHiddenStep()
		{

		}

		/// <summary>
		/// Called when the step will be executed.
		/// </summary>
		/// <param name="baseEvent">The event the step belongs to.</param>
		public override void Execute(BaseEvent baseEvent)
		{
			// Reads the same flag that HideGridHighlightsStep sets.
			if (ORK.BattleSystem.gridHighlights.HideGridHighlights)
			{
				// Hidden highlights continue on 'next', shown ones on 'nextFail'.
				baseEvent.StepFinished(this.next);
			}
			else
			{
				baseEvent.StepFinished(this.nextFail);
			}
		}
	}
}
