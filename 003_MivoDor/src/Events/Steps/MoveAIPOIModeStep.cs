using UnityEngine;

using MivoDor.Behaviours;

namespace MivoDor.Events.Steps
{
	/// <summary>
	/// ORK Event Step: MoveAIPOIMode
	/// Changes the point of interest of a combatant's move AI.
	/// </summary>
	[ORKEditorHelp("Move AI POI", "Changes the point of interest of a combatant's move AI.", "")]
	[ORKEventStep(typeof(BaseEvent))]
	[ORKNodeInfo("Movement/Move AI", "Combatant/Move AI")]
	public class MoveAIPOIModeStep : BaseEventStep
	{
		/// <summary>
		/// The object whose point of interest to modify.
		/// </summary>
		[ORKEditorInfo(labelText="Combatant")]
		public EventObjectSetting usedObject = new EventObjectSetting();
		/// <summary>
		/// Clears the current point of interest of the move ai.
		/// </summary>
		[ORKEditorHelp("Clear", "Remove the current point of interest.", "")]
		[ORKEditorInfo(separator=true, labelText="Point Of Interest")]
		public bool clear = false;
		/// <summary>
		/// The point of interest to set. Selection must have a Point Of Interest component. 
		/// </summary>
		[ORKEditorLayout("clear", false, endCheckGroup=true)]
		public EventObjectSetting pointOfInterest = new EventObjectSetting();

		
		/// <summary>
		/// Invoked when the step is executed.
		/// </summary>
		/// <param name="baseEvent">Base event.</param>
		public override void Execute(BaseEvent baseEvent)
		{
			// When clearing, the point of interest setting is not read and null is passed on
			// instead.
			var poi = this.clear ? null : ComponentHelper.Get<PointOfInterest>(
				this.pointOfInterest.GetObject(baseEvent));

			// When setting, a selection without a PointOfInterest component leaves every move AI
			// unchanged rather than clearing it.
			if (this.clear || poi != null)
			{
				var list = this.usedObject.GetCombatant(baseEvent);
				for (int i = 0; i < list.Count; i++)
				{
					// Null combatants and combatants without a move AI are skipped.
					if (list[i] != null && list[i].Object.MoveAI != null)
					{
						list[i].Object.MoveAI.SetPointOfInterest(poi);
					}
				}
			}
			
			baseEvent.StepFinished(this.next);
		}
		
		/// <summary>
		/// Gets a value indicating whether this <see cref="MivoDor.Events.Steps.MoveAIPOIModeStep"/> execute on stop.
		/// </summary>
		/// <value><c>true</c> if execute on stop; otherwise, <c>false</c>.</value>
		public override bool ExecuteOnStop
		{
			// Always true for this step. None of the other move AI steps here override it.
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Gets the node details to show in the editor.
		/// </summary>
		/// <returns>The node details.</returns>
		public override string GetNodeDetails()
		{
			return this.usedObject.GetInfoText() +
				(this.clear ? ": Clear" : ": " + this.pointOfInterest.GetInfoText());
		}
	}
}
