using UnityEngine;

using MivoDor.Behaviours;

namespace MivoDor.Events.Steps
{
	/// <summary>
	/// ORK Event Step: StopMoveAI
	/// Stops a combatant's current move AI action (e.g. stops hunting).
	/// </summary>
	[ORKEditorHelp("Stop Move AI", "Stops the current action of a combatant's move AI (e.g. stops hunting).\n" +
	               "The move AI's settings will kick in afterwards, e.g. start following waypoints.", "")]
	[ORKEventStep(typeof(BaseEvent))]
	[ORKNodeInfo("Movement/Move AI", "Combatant/Move AI")]
	public class StopMoveAIStep : BaseEventStep
	{
		/// <summary>
		/// The object whose move AI action to stop.
		/// </summary>
		[ORKEditorInfo(labelText="Moving Object")]
		public EventObjectSetting movingObject = new EventObjectSetting();

		
		/// <summary>
		/// Invoked when the step is executed.
		/// </summary>
		/// <param name="baseEvent">Base event.</param>
		public override void Execute(BaseEvent baseEvent)
		{
			var usingObj = this.movingObject.GetObject(baseEvent);
			for (int i = 0; i < usingObj.Count; i++)
			{
				// Objects without a MoveAIComponent in their children are skipped. An empty
				// selection stops nothing.
				var move = ComponentHelper.GetInChildren<MoveAIComponent>(usingObj[i]);
				if (move != null)
				{
					move.Stop();
				}
			}
			
			// The event continues regardless of how many move AIs were found and stopped.
			baseEvent.StepFinished(this.next);
		}
		
		/// <summary>
		/// Gets the node details to show in the editor.
		/// </summary>
		/// <returns>The node details.</returns>
		public override string GetNodeDetails()
		{
			return this.movingObject.GetInfoText();
		}
	}
}
