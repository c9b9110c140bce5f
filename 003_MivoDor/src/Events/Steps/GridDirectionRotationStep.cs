/*
 * Event step that turns each object of rotateObject to a grid direction, one after another. It
 * either sets the angles at once or hands a relative turn to an ActorEventRotator. Execute
 * finishes at once on an empty list; otherwise it resolves the optional target and the fade time
 * once, then calls Continue. Continue handles the object at index, advances index, and then either
 * recurses at once or, with timeBetween above 0, asks the event to call it again later. The fields
 * list, index, target and tmpTime carry that state between calls and are reset after the last
 * object.
 */
using UnityEngine;
using System.Collections.Generic;

namespace MivoDor.Events.Steps
{
	[ORKEditorHelp("Grid Direction Rotation", "Sets or fades a game object using grid directions.\n" +
		"The directions depend on the used battle grid type, e.g. the 'Square' type has 4 directions.", "")]
	[ORKEventStep(typeof(BaseEvent))]
	[ORKNodeInfo("Battle/Grid", "Movement/Rotation")]
	public class GridDirectionRotationStep : BaseEventStep
	{
		#region Fields

		//The destination rotation.
		[ORKEditorHelp("Rotation", "Select how the game object will rotate:\n" +
			"- Nearest: To the nearest grid direction.\n" +
			"- Left: To the next grid direction at the left side.\n" +
			"- Right: To the next grid direction at the right side.\n" +
			"- Target: To the grid direction of a target.", "")]
		public GridDirectionRotationType type
			= GridDirectionRotationType.Nearest;
		/// <summary>
		/// Only read when type is Target, and only its first object is used, for every rotating
		/// object.
		/// </summary>
		[ORKEditorInfo(separator = true, labelText = "Target Object")]
		[ORKEditorLayout("type", GridDirectionRotationType.Target, endCheckGroup = true, autoInit = true)]
		public EventObjectSetting
			targetObject;
		[ORKEditorHelp("Block Diagonal Rotation", "Diagonal cells in square grids will be ignored (when " +
			"'Diagonal Distance 1' is enabled in the grid settings).\n" +
			"The combatant won't rotate to a diagonal direction (square grids).", "")]
		public bool blockDiagonalRotation = false;
		
		//The rotating game object.
		[ORKEditorInfo(separator = true, labelText = "Rotating Object")]
		public EventObjectSetting rotateObject
			= new EventObjectSetting();
		
		//The time in seconds between each object.
		[ORKEditorHelp("Time Between (s)", "The time in seconds between rotating two objects.\n" +
			"Only used if greater than 0 and more than one object will be rotated.", "")]
		[ORKEditorLimit(0.0f, false)]
		public float timeBetween = 0.0f;
		//Wait for each object rotation before the next step should be called.
		[ORKEditorHelp("Wait Between", "Wait for all objects to start rotating before executing the next step.\n" +
			"If disabled, the next step will execute immediately while this step continues.", "")]
		public bool waitBetween = true;
		
		//Should the rotation be faded?
		[ORKEditorHelp("Fade Rotation", "The rotation is changed over time to the new rotation.\n" +
			"If disabled, the object's rotation is set to the new rotation immediately.", "")]
		[ORKEditorInfo(separator = true, labelText = "Fade Settings")]
		public bool fade = false;
		[ORKEditorInfo(separator = true, labelText = "Time (s)",
			label = new string[] {"The time in seconds used to rotate."})]
		[ORKEditorLayout("fade", true, autoInit = true)]
		public EventFloat time;
		[ORKEditorHelp("Wait", "Wait until the rotation has finished before the next step is executed.", "")]
		[ORKEditorLayout("waitBetween", true, endCheckGroup = true)]
		public bool wait = false;
		//Should the rotation use interpolation ? If not, the axis values will be used for each second.
		[ORKEditorHelp("Interpolate", "Use interpolation to rotate the game object.\n" +
			"Interpolation enables you to set a fixed amount of degrees to rotate.\n" +
			"If disabled, the rotation is used as speed per second (e.g. rotating Y=90 for 2 seconds " +
			"would rotate the object by 180 degrees).", "")]
		public bool interpolate = false;
		[ORKEditorHelp("Interpolation", "The interpolation used for fading the rotation.", "")]
		[ORKEditorLayout("interpolate", true, endCheckGroup = true, endGroups = 2)]
		public EaseType interpolation = EaseType.Linear;
		
		//Fields
		private int
			index = 0;
		/// <summary>
		/// list and index hold the objects being rotated and the position in them. target and
		/// tmpTime are resolved once in Execute, so every object uses the same target and fade
		/// time.
		/// </summary>
		private List<GameObject>
			list;
		private GameObject
			target;
		private float
			tmpTime = 0.0f;
		#endregion

		public override void Execute(BaseEvent baseEvent)
		{
			list = rotateObject.GetObject(baseEvent);
			
			index = 0;
			
			if (list.Count > 0)
			{
				if (GridDirectionRotationType.Target == type)
				{
					target = targetObject.GetFirstObject(baseEvent);
				}
				tmpTime = time == null ? 0 : time.GetValue(baseEvent);
				Continue(baseEvent);
				// With timeBetween at 0, Continue has already gone through all objects before this
				// check. With waitBetween off, the step finishes here while later objects keep
				// rotating through StartContinue, and Continue never finishes the step itself.
				if (!waitBetween)
				{
					baseEvent.StepFinished(next);
				}
			}
			else
			{
				baseEvent.StepFinished(next);
			}
		}
		
		public override void Continue(BaseEvent baseEvent)
		{
			if (list[index] != null)
			{
				Vector3
					rotation = list[index].transform.eulerAngles;
				
				// If target is null or the object has no combatant, rotation.y keeps the current
				// angle, so the object is not turned.
				if (GridDirectionRotationType.Target == type)
				{
					if (target != null)
					{
						Combatant
							combatant = ComponentHelper.GetCombatant(list[index]);
						if (combatant != null)
						{
							rotation.y = BattleGridHelper.GetPositionRotation(combatant,
								target.transform.position, !blockDiagonalRotation);
						}
					}
				}
				else
				{
					rotation.y = BattleGridHelper.GetDirectionRotation(list[index], type,
						!blockDiagonalRotation);
				}
				
				if (fade)
				{
					// The rotator takes a turn relative to the current angles, so the target
					// angles become a delta; for example, target y 90 from current y 30 gives 60.
					// The delta is then passed to SecureVector with the bounds -180 and 180 and
					// the step 360.
					rotation -= list[index].transform.eulerAngles;
					VectorHelper.SecureVector(ref rotation, -180.0f, 180.0f, 360.0f);
					
					Behaviours.ActorEventRotator
						rotator = ComponentHelper.Get<Behaviours.ActorEventRotator>(list[index]);
					if (interpolate)
					{
						rotator.Rotation(list[index].transform, this.tmpTime,
							rotation, this.interpolation);
					}
					else
					{
						rotator.Rotation(list[index].transform, this.tmpTime, rotation);
					}
				}
				else
				{
					// Without fade, the x and z angles are written back unchanged and only y
					// changes.
					list[index].transform.eulerAngles = rotation;
				}
			}
			
			// index advances even for null objects, so they are skipped without breaking the
			// chain.
			this.index++;
			
			if (this.index < list.Count)
			{
				// A delay hands the next call to the event through StartContinue. With no delay
				// Continue recurses, so all remaining objects are rotated within this call.
				if (timeBetween > 0)
				{
					baseEvent.StartContinue(timeBetween, this);
				}
				else
				{
					Continue(baseEvent);
				}
			}
			else
			{
				if (waitBetween)
				{
					// With fade and wait, the event waits tmpTime from the start of the last
					// object's fade before going to next; earlier objects started earlier with the
					// same duration.
					if (this.fade && this.wait)
					{
						baseEvent.StartTime(this.tmpTime, next);
					}
					else
					{
						baseEvent.StepFinished(next);
					}
				}
				
				// Clearing the run state lets the next Execute start fresh.
				list = null;
				index = 0;
			}
		}
		
		public override string GetNodeDetails()
		{
			return rotateObject.GetInfoText() + ": "
				+ (fade ? "Fade to " + type.ToString() + ", "
				+ time.GetInfoText() + "s " + (wait ? "(wait)" : "") :
				"Set to " + type.ToString());
		}
	}
}
