using System.Collections.Generic;
using System.Text;
using UnityEngine;

using MivoDor.Behaviours;

namespace MivoDor.Events.Steps
{
	/// <summary>
	/// ORK Event Step: SetMoveAIWaypoints
	/// Sets or clears the waypoints of a combatant's move AI.
	/// </summary>
	[ORKEditorHelp("Set Move AI Waypoints", "Sets or clears the waypoints of a combatant's move AI.", "")]
	[ORKEventStep(typeof(BaseEvent))]
	[ORKNodeInfo("Movement/Move AI", "Combatant/Move AI")]
	public class SetMoveAIWaypointsStep : BaseEventStep
	{
		/// <summary>
		/// The game object of the character.
		/// </summary>
		[ORKEditorInfo(labelText="Moving Object")]
		public EventObjectSetting movingObject = new EventObjectSetting();
		/// <summary>
		/// Removes all waypoints from the move AI.
		/// </summary>
		[ORKEditorHelp("Clear Waypoints", "Removes all waypoints from the move AI.", "")]
		[ORKEditorInfo(separator=true, labelText="Waypoints")]
		public bool clear = false;
		/// <summary>
		/// Only shown in the editor when not clearing, since a cleared list has no order.
		/// </summary>
		[ORKEditorHelp("Random Order", "The waypoints will be used in random order.", "")]
		[ORKEditorLayout("clear", false)]
		public bool randomOrder = false;
		/// <summary>
		/// The waypoints to set.
		/// </summary>
		[ORKEditorArray(false, "Add Waypoint", "Adds a waypoint game object.", "",
			"Remove", "Removes this waypoint.", "", noRemoveCount=1, isMove=true, isCopy=true, foldout=true,
			foldoutText=new string[]{"Waypoint", "Define the waypoint that will be added.", ""})]
		[ORKEditorLayout(endCheckGroup=true)]
		public EventObjectSetting[] waypoint = new EventObjectSetting[]{new EventObjectSetting()};

		
		/// <summary>
		/// Invoked when the step is executed.
		/// </summary>
		/// <param name="baseEvent">Base event.</param>
		public override void Execute(BaseEvent baseEvent)
		{
			var usingObj = this.movingObject.GetObject(baseEvent);
			
			// Stays null when clearing, and is only passed on in the non-clear branch.
			List<GameObject> waypoints = null;
			
			if (!this.clear)
			{
				// With a single entry, its returned list is used as is. With several entries, the
				// results are joined in array order, e.g. entries yielding 2 and 3 objects give
				// one list of 5.
				if (this.waypoint.Length == 1)
				{
					waypoints = this.waypoint[0].GetObject(baseEvent);
				}
				else
				{
					waypoints = new List<GameObject>();
					for (int i = 0; i < this.waypoint.Length; i++)
					{
						waypoints.AddRange(this.waypoint[i].GetObject(baseEvent));
					}
				}
			}
			
			
			// The list is built once before this loop, so every move AI receives the same list
			// instance.
			for (int i = 0; i < usingObj.Count; i++)
			{
				var move = ComponentHelper.GetInChildren<MoveAIComponent>(usingObj[i]);
				if (move != null)
				{
					if (this.clear)
					{
						move.ClearWaypoints();
					}
					else
					{
						move.SetWaypoints(waypoints, this.randomOrder);
					}
				}
			}

			baseEvent.StepFinished(this.next);
		}
		
		/// <summary>
		/// Gets the node details to show in the editor.
		/// </summary>
		/// <returns>The node details.</returns>
		public override string GetNodeDetails()
		{
			// Editor summary, e.g. "<moving>: Clear" or "<moving>: <wp1>, <wp2>", with waypoint
			// infos joined by ", ".
			var details = new StringBuilder(this.movingObject.GetInfoText());
			if (this.clear)
			{
				details.Append(": Clear");
			}
			else
			{
				details.Append(": ");
				for (int i = 0; i < this.waypoint.Length; i++)
				{
					if (i > 0)
					{
						details.Append(", ");
					}
					details.Append(this.waypoint[i].GetInfoText());
				}
			}
			
			return details.ToString();
		}
	}
}
