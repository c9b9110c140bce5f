using UnityEngine;

using MivoDor.Events;

namespace MivoDor.Events.Steps
{
	/// <summary>
	/// Hide Grid Highlights step.
	/// </summary>
	[ORKEditorHelp("Hide Grid Highlights", "Hides or shows the battle grid highlights.", "")]
	[ORKEventStep(typeof(BaseEvent))]
	[ORKNodeInfo("Battle/Grid")]
	public class HideGridHighlightsStep : BaseEventStep
	{
		[ORKEditorHelp("Hide/Show", "If enabled, grid highlights will be hidden.\n"
		               + "If disabled, grid highlights will be shown (again).", "")]
		public bool hide = true;

		/// <summary>
		/// Creates the default instance of the <see cref="HideGridHighlightsStep"/> class.
		/// </summary>
		public HideGridHighlightsStep()
		{

		}

		/// <summary>
		/// Called when the step will be executed.
		/// </summary>
		/// <param name="baseEvent">The event the step belongs to.</param>
		public override void Execute(BaseEvent baseEvent)
		{
			// The flag is kept on the battle system, so it stays set after the event ends until
			// another step or code changes it.
			ORK.BattleSystem.gridHighlights.HideGridHighlights = this.hide;
			baseEvent.StepFinished(this.next);
		}

		/// <summary>
		/// Gets the node details.
		/// </summary>
		public override string GetNodeDetails()
		{
			// Details show only the chosen direction.
			return this.hide ? "Hide" : "Show";
		}
	}
}
