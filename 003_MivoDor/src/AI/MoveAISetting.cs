/*
 * Holds a move AI's editor settings: mode, walking and running speeds, stop and follow distances,
 * target detection, position check intervals and the component that moves the combatant. The
 * ORKEditorLayout attributes tie dependent fields to a toggle or mode field, such as followLeader,
 * useDetection or compType. Detect is the one method with logic: it tests a target against
 * detectionRange and detectionAngle using both combatants' transform positions and the user's
 * forward direction.
 */
using UnityEngine;

namespace MivoDor.AI
{
	/// <summary>
	/// A move AI: how a combatant moves in the scene on its own (idle, following its leader, waypoints,
	/// hunting or fleeing from targets) and how it detects targets.
	/// </summary>
	public class MoveAISetting : BaseIndexData
	{
		[ORKEditorHelp("Name", "The name of the move AI.", "")]
		[ORKEditorInfo("Base Settings", "Set the name and the movement of the move AI.", "", expandWidth = true)]
		public string name = "";

		[ORKEditorHelp("Use Mode", "Select which modes the move AI uses:\n" +
			"- Auto: Hunts enemies and follows its leader.\n" +
			"- Idle: Stays idle.\n" +
			"- Hunt: Hunts enemies.\n" +
			"- Flee: Flees from enemies.\n" +
			"- Caution: Hunts enemies, flees when it's weaker.\n" +
			"- Protect: Protects its leader.", "")]
		public MoveAIUseMode useMode = MoveAIUseMode.Auto;

		[ORKEditorHelp("Walk Speed", "The speed used when walking (idle, waypoints).", "")]
		[ORKEditorLimit(0.0f, false)]
		public float walkSpeed = 3;

		[ORKEditorHelp("Run Speed", "The speed used when running (following, hunting, fleeing).", "")]
		[ORKEditorLimit(0.0f, false)]
		public float runSpeed = 6;

		[ORKEditorHelp("Stop Distance", "The distance to the target at which the move AI stops.", "")]
		[ORKEditorLimit(0.0f, false)]
		public float stopDistance = 1;

		[ORKEditorHelp("Follow Leader", "Group members follow their group leader when they have no target.", "")]
		public bool followLeader = true;

		/// <summary>
		/// Depends on followLeader through its layout attribute, and the limit keeps it
		/// non-negative.
		/// </summary>
		[ORKEditorHelp("Follow Distance", "The distance to the leader at which following members stop.", "")]
		[ORKEditorLayout("followLeader", true, endCheckGroup = true)]
		[ORKEditorLimit(0.0f, false)]
		public float followDistance = 2;

		[ORKEditorHelp("Use Detection", "The move AI detects enemies within a range and angle.", "")]
		[ORKEditorInfo(separator = true)]
		public bool useDetection = false;

		[ORKEditorHelp("Detection Range", "The range in which enemies are detected.", "")]
		[ORKEditorLayout("useDetection", true)]
		[ORKEditorLimit(0.0f, false)]
		public float detectionRange = 10;

		/// <summary>
		/// This is the full width of the cone. Detect compares against half of it, so 90 accepts
		/// targets up to 45 degrees either side of forward, and 360 or more skips the angle test.
		/// </summary>
		[ORKEditorHelp("Detection Angle", "The angle (in front of the combatant) in which enemies are detected, 360 detects in all directions.", "")]
		[ORKEditorLimit(0.0f, 360.0f)]
		public float detectionAngle = 360;

		/// <summary>
		/// Its layout attribute closes the check group that detectionRange opens on useDetection.
		/// </summary>
		[ORKEditorInfo(separator = true, labelText = "Target Position Check")]
		[ORKEditorLayout(endCheckGroup = true)]
		public TargetPositionCheck targetPositionCheck = new TargetPositionCheck();

		[ORKEditorHelp("Move Component", "Select how the combatant is moved:\n" +
			"- Default: The transform is moved towards the target position.\n" +
			"- Nav Mesh Agent: A NavMeshAgent component is used.\n" +
			"- Custom: A custom component is used (called by the defined methods).", "")]
		[ORKEditorInfo(separator = true, endFoldout = true, callbackAfter = "button:movecomopnent")]
		public MoveComponentType compType = MoveComponentType.Default;

		/// <summary>
		/// Opens the group tied to compType being Custom. The group spans the component name and
		/// the three method names and closes at compStopMethod.
		/// </summary>
		[ORKEditorHelp("Component Name", "The name of the custom component.", "")]
		[ORKEditorInfo(expandWidth = true)]
		[ORKEditorLayout("compType", MoveComponentType.Custom)]
		public string compName = "";

		[ORKEditorHelp("Speed Method", "The name of the method (float parameter) that sets the speed.", "")]
		[ORKEditorInfo(expandWidth = true)]
		public string compSpeedMethod = "";

		[ORKEditorHelp("Position Method", "The name of the method (Vector3 parameter) that sets the destination.", "")]
		[ORKEditorInfo(expandWidth = true)]
		public string compPositionMethod = "";

		[ORKEditorHelp("Stop Method", "The name of the method (no parameter) that stops the movement.", "")]
		[ORKEditorInfo(expandWidth = true)]
		[ORKEditorLayout(endCheckGroup = true)]
		public string compStopMethod = "";


		/// <summary>
		/// Creates a move AI.
		/// </summary>
		public MoveAISetting()
		{
		}

		/// <summary>
		/// Creates a move AI with a name.
		/// </summary>
		/// <param name="name">The name.</param>
		public MoveAISetting(string name)
		{
			// Only the name is set here. Every other field keeps its declared default.
			this.name = name;
		}

		/// <summary>
		/// Checks if a combatant detects a target: the target is within the detection range and angle.
		/// </summary>
		/// <param name="user">The detecting combatant.</param>
		/// <param name="target">The target.</param>
		public bool Detect(Combatant user, Combatant target)
		{
			// Both combatants must exist, differ and have game objects, so a combatant never
			// detects itself. Missing objects give false instead of an exception.
			if(user != null && target != null && user != target &&
				user.GameObject != null && target.GameObject != null)
			{
				// The world-space vector from user to target. Its length is the distance and its
				// direction feeds the angle test.
				Vector3 direction = target.GameObject.transform.position - user.GameObject.transform.position;
				// Inclusive range: with a range of 10, a target exactly 10 units away is still
				// detected.
				if(direction.magnitude <= this.detectionRange)
				{
					// Vector3.Angle returns an unsigned 0 to 180 degrees, so the cone is symmetric
					// around forward. For example, with an angle of 120, a target 70 degrees off
					// forward fails. Height differences count because the vector is
					// three-dimensional.
					return this.detectionAngle >= 360 ||
						Vector3.Angle(user.GameObject.transform.forward, direction) <= this.detectionAngle / 2;
				}
			}
			// Reached for invalid arguments and for targets beyond detectionRange.
			return false;
		}
	}
}
