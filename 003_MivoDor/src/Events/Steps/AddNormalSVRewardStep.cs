using UnityEngine;
using MivoDor.Events;

namespace MivoDor.Events.Steps
{
	/// <summary>
	/// Adds normal status value rewards to the battle's gains.
	/// </summary>
	[ORKEditorHelp("Add Normal SV Reward", "Adds additional 'Normal' status value rewards to the battle's gains.", "")]
	[ORKEventStep(typeof(BaseEvent))]
	[ORKNodeInfo("Battle/Gains")]
	public class AddNormalSVRewardStep : BaseEventStep
	{
		/// <summary>
		/// The status id.
		/// </summary>
		public int statusID = 0;
		/// <summary>
		/// The used value.
		/// </summary>
		public EventFloat value = new EventFloat();

		/// <summary>
		/// The method called, when the step will be executed.
		/// </summary>
		/// <param name="baseEvent">Base event.</param>
		public override void Execute(BaseEvent baseEvent)
		{
			// The float is read when the step runs and cast to int, which truncates toward zero,
			// so 2.9 adds 2 and -1.5 adds -1.
			ORK.Battle.AddNormalStatusValue(this.statusID, (int)this.value.GetValue(baseEvent));

			// finish
			baseEvent.StepFinished(this.next);
		}

		/// <summary>
		/// Gets the node details.
		/// </summary>
		/// <returns>The node details.</returns>
		public override string GetNodeDetails()
		{
			// Shown in the editor node as the status value's name, then the amount's info text.
			return ORK.StatusValues.GetName(this.statusID) + ": " + this.value.GetInfoText();
		}
	}
}
