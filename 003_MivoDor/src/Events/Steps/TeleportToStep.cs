using MivoDor.AI;
using UnityEngine;
using UnityEngine.UI;

namespace MivoDor.Events.Steps
{
	/// <summary>
	/// Only registered for game events; the teleport happens after the event has ended.
	/// </summary>
	[ORKEditorHelp("Teleport To", "Teleports the player group to a teleport target.\n" +
	                              "The event will end after the teleport.")]
	[ORKEventStep(typeof(GameEvent))]
	[ORKNodeInfo("Game/Player", "Game/Scene")]
	public class TeleportToStep : BaseEventStep
	{
		public TeleportToStep()
		{
			// Teleport target 0 is the default.
			this.teleport = 0;
		}
		
		[ORKEditorHelp("Teleport To", "Select the teleport target the player group will be teleported to.\n" +
		                              "The teleports conditions are ignored (i.e. " +
		                              "the player group will be teleported even if the variable conditions of " +
		                              "the teleport are not valid).")]
		public int teleport;
		
		
		/// <summary>
		/// Sets the data for this class instance.
		/// </summary>
		/// <param name="data">Stored data of this class.</param>
		public override void SetData(DataObject data)
		{
			base.SetData(data);
			
			// The target is only overwritten when an int "id" entry exists; otherwise the current
			// value is kept.
			if (data.Contains<int>("id"))
			{
				data.Get("id", ref this.teleport);
			}
		}
		
		/// <summary>
		/// Executes this step.
		/// </summary>
		/// <param name="baseEvent">Reference to the event that executed this step.</param>
		public override void Execute(BaseEvent baseEvent)
		{
			// Only a GameEvent can take a teleport ID. For every event type, finishing with
			// step.Length points past the last step, which ends the event.
			if (baseEvent is GameEvent)
			{
				((GameEvent) baseEvent).SetTeleportID(this.teleport);
			}
			
			// No next node because game event
			baseEvent.StepFinished(baseEvent.step.Length);
		}
		
		/// <summary>
		/// Returns the node details.
		/// </summary>
		/// <returns>The node details.</returns>
		public override string GetNodeDetails()
		{
			return ORK.Teleports.GetName(this.teleport);
		}
	}
}
