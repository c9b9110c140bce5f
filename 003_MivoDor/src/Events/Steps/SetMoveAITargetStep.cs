/*
 * Sets the target and movement mode of the move AI on each selected moving object. Execute
 * resolves the moving objects, then looks for the first combatant in the target setting and only
 * falls back to the first plain game object when no combatant is found, so a combatant target
 * takes priority over an object target. Objects without a MoveAIComponent in their hierarchy are
 * skipped. The event continues with the next step whether or not any target was set.
 */
using UnityEngine;

using MivoDor.Behaviours;

namespace MivoDor.Events.Steps
{
	/// <summary>
	/// ORK Event Step: SetMoveAITarget
	/// Sets the target of a combatant's move AI.
	/// </summary>
	[ORKEditorHelp("Set Move AI Target", "Sets the target of a combatant's move AI.\n" +
	               "The move AI's settings will kick in afterwards, e.g. when using 'Hunt' mode, the hunting settings will be used.", "")]
	[ORKEventStep(typeof(BaseEvent))]
	[ORKNodeInfo("Movement/Move AI", "Combatant/Move AI")]
	public class SetMoveAITargetStep : BaseEventStep
	{
		/// <summary>
		/// The object to set.
		/// </summary>
		[ORKEditorInfo(labelText="Moving Combatant")]
		public EventObjectSetting movingObject = new EventObjectSetting();
		/// <summary>
		/// The mode of movement.
		/// </summary>
		[ORKEditorHelp("Movement Mode", "Select the mode of movement:\n" +
		               "- Idle: The moving combatant will be idle.\n" +
		               "- Waypoint: The moving combatant will move to the target as a waypoint.\n" +
		               "- Follow: The moving combatant will follow the target.\n" +
		               "- GiveWay: The moving combatant will move out of the way of the target.\n" +
		               "- Hunt: The moving combatant will hunt the target.\n" +
		               "- Flee: The moving combatant will flee from the target.\n" +
		               "- Caution Hunt: The moving combatant is cautious and hunts of the target.\n" +
			           "- Caution Flee: The moving combatant is cautious and flees from the target.\n" +
		               "- Protect: The moving combatant protects group members from the target.", "")]
		public MoveAIMode moveAIMode = MoveAIMode.Hunt;
		/// <summary>
		/// The target to set.
		/// </summary>
		[ORKEditorInfo(separator=true, labelText="Target Object")]
		[ORKEditorLayout("moveAIMode", MoveAIMode.Idle, elseCheckGroup=true, endCheckGroup=true)]
		public EventObjectSetting targetObject = new EventObjectSetting();

		
		/// <summary>
		/// Invoked when the step is executed.
		/// </summary>
		/// <param name="baseEvent">Base event.</param>
		public override void Execute(BaseEvent baseEvent)
		{
			// The moving objects are resolved once, before either branch, and the same list is
			// used by whichever branch runs.
			var usingObj = this.movingObject.GetObject(baseEvent);
			
			// When a combatant is found, the object lookup in the else branch is never evaluated,
			// even if the target setting also resolves to plain game objects.
			var combatant = this.targetObject.GetFirstCombatant(baseEvent);
			if (combatant != null)
			{
				for (int i = 0; i < usingObj.Count; i++)
				{
					// GetInChildren lets the move AI component sit on a child of the selected
					// object rather than only on the object itself.
					var move = ComponentHelper.GetInChildren<MoveAIComponent>(usingObj[i]);
					if (move != null)
					{
						move.SetTarget(combatant, this.moveAIMode);
					}
				}
			}
			else
			{
				// Only reached when no combatant was found. If there is no object either, no move
				// AI is changed.
				var target = this.targetObject.GetFirstObject(baseEvent);
				if (target != null)
				{
					for (int i = 0; i < usingObj.Count; i++)
					{
						var move = ComponentHelper.GetInChildren<MoveAIComponent>(usingObj[i]);
						if (move != null)
						{
							move.SetTarget(target, this.moveAIMode);
						}
					}
				}
			}
			
			// Called on every path, so the event always continues to the next step.
			baseEvent.StepFinished(this.next);
		}
		
		/// <summary>
		/// Gets the node details to show in the editor.
		/// </summary>
		/// <returns>The node details.</returns>
		public override string GetNodeDetails()
		{
			// Editor label that joins the moving object's info text, the mode name and the
			// target's info text, separated by spaces.
			return this.movingObject.GetInfoText() + " " +
				this.moveAIMode.ToString() + " " +
					this.targetObject.GetInfoText();
		}
	}
}
