using System;
using System.Linq;
using UnityEngine;
namespace MivoDor
{
	/// <summary>
	/// Find ground settings.
	/// </summary>
	public class FindGroundSettings : BaseData
	{
		/// <summary>
		/// The find ground type.
		/// </summary>
		[ORKEditorHelp("On Ground Check", "Define how to check if the combatant is on the ground:\n" +
			"- None: No check, combatant is always on ground.\n" +
			"- Character Controller: Use the 'Is Grounded' property of a 'Character Controller' component. Please note that this is only set " +
			"if the character controller is actually used to move the game object. Will not checked if a 'NavMesh Agent' component is attached.\n" +
			"- Raycast: Use a raycast.", "")]
		public FindGroundType type = FindGroundType.None;
		
		/// <summary>
		/// The ray distance.
		/// </summary>
		[ORKEditorHelp("Distance", "The distance the raycast will use.\nIf nothing is hit within this distance, the combatant is in the air.", "")]
		[ORKEditorLayout("type", FindGroundType.Raycast)]
		public float rayDistance = 0.1f;

		/// <summary>
		/// The layer mask.
		/// </summary>
		[ORKEditorHelp("Layer Mask", "Select the layer the raycast will use.\nOnly objects on this layer can be hit by the raycast.", "")]
		public LayerMask rayLayerMask = -1;
		
		/// <summary>
		/// The name of the child.
		/// </summary>
		[ORKEditorHelp("Path to Child", "Use the position of a child object of the combatant.\nLeave empty if no child object should be used.", "")]
		[ORKEditorInfo(expandWidth = true, separator = true)]
		public string rayChildName = "";

		/// <summary>
		/// The raycast origin offset.
		/// </summary>
		[ORKEditorHelp("Origin Offset", "The offset will be added to the origin position of the raycast.", "")]
		public Vector3 rayOffset = Vector3.zero;

		/// <summary>
		/// Use local space of the combatant.
		/// </summary>
		[ORKEditorHelp("Local Space", "The direction is in local space of the combatant, otherwise in world space.", "")]
		[ORKEditorInfo(indent = true)]
		public bool rayOffsetLocalSpace = false;

		/// <summary>
		/// The ray direction.
		/// </summary>
		[ORKEditorHelp("Direction", "The direction the raycast will be sent to.\n" +
			"E.g. X=0, Y=-1, Z=0 will send the raycast downward (3D)", "")]
		[ORKEditorInfo(separator = true)]
		public Vector3 rayDirection = Vector3.down;

		/// <summary>
		/// Use local space of the combatant.
		/// </summary>
		[ORKEditorHelp("Local Space", "The direction is in local space of the combatant, otherwise in world space.", "")]
		[ORKEditorLayout(endCheckGroup = true)]
		[ORKEditorInfo(indent = true)]
		public bool rayDirectionLocalSpace = false;

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.FindGroundSettings"/> class.
		/// </summary>
		public FindGroundSettings()
		{
		}
		
		/// <summary>
		/// Set the data.
		/// </summary>
		/// <param name="data">Data.</param>
		public override void SetData(DataObject data)
		{
			base.SetData(data);
			// Older data stored a bool "useGroundRaycast"; true maps to Raycast and false to
			// CharacterController, so an upgrade never yields None.
			if (data.Contains<bool>("useGroundRaycast"))
			{
				bool useRaycast = false;
				data.Get("useGroundRaycast", ref useRaycast);
				this.type = useRaycast ? FindGroundType.Raycast : FindGroundType.CharacterController;
				// The old ray settings are read only if the raycast was enabled; otherwise the
				// field defaults remain.
				if (useRaycast == true)
				{
					data.Get("groundRayDistance", ref this.rayDistance);
					data.Get("groundLayerMask", ref this.rayLayerMask);
					data.Get("groundChildName", ref this.rayChildName);
					data.Get("groundRayOffset", ref this.rayOffset);
					data.Get("groundOffsetLocalSpace", ref this.rayOffsetLocalSpace);
					data.Get("groundRayDirection", ref this.rayDirection);
					data.Get("groundDirectionLocalSpace", ref this.rayDirectionLocalSpace);
				}
			}
		}
		
		/// <summary>
		/// Raycast the specified transform.
		/// </summary>
		/// <returns>The raycast.</returns>
		/// <param name="transform">Transform.</param>
		public bool Raycast(Transform transform)
		{
			RaycastOutput rayOutput = null;
			// The ray origin is the position of the transform GetChild returns for rayChildName,
			// plus the origin offset.
			Vector3 start = TransformHelper.GetChild(this.rayChildName, transform).position +
				(this.rayOffsetLocalSpace == true ? transform.TransformDirection(this.rayOffset) : this.rayOffset);
			// TransformDirection applies only the rotation, so a local (0, -1, 0) on a combatant
			// tilted 90 degrees points sideways in world space, and scale does not shorten it.
			Vector3 direction = this.rayDirectionLocalSpace == true ? transform.TransformDirection(this.rayDirection) : this.rayDirection;
			// cast ray
			if (RaycastHelper.Raycast(start, direction, out rayOutput, this.rayDistance, this.rayLayerMask) == true)
			{
				// Any hit on the mask within rayDistance counts as ground; the hit details in
				// rayOutput are not used.
				return true;
			}
			return false;
		}
	}
}
