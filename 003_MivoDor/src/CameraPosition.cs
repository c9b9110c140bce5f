using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// A camera position of the project: position, rotation and field of view of the camera relative
	/// to a target.
	/// </summary>
	public class CameraPosition : BaseIndexData
	{
		/// <summary>
		/// The name of the camera position.
		/// </summary>
		[ORKEditorHelp("Name", "The name of the camera position.", "")]
		[ORKEditorInfo("Base Settings", "Define the base settings of this camera position.", "",
			expandWidth = true)]
		public string name = "";

		/// <summary>
		/// The position is in the target's local space.
		/// </summary>
		[ORKEditorHelp("Local Space", "The position is in the local space of the target " +
			"(i.e. it follows the target's rotation).", "")]
		public bool localSpace = true;

		/// <summary>
		/// The position of the camera relative to the target.
		/// </summary>
		[ORKEditorHelp("Position", "The position of the camera relative to the target.", "")]
		public Vector3 position = Vector3.zero;

		/// <summary>
		/// The camera looks at the target.
		/// </summary>
		[ORKEditorHelp("Look At", "The camera looks at the target (the rotation isn't used).", "")]
		public bool lookAt = false;

		/// <summary>
		/// The rotation is added to the target's rotation.
		/// </summary>
		[ORKEditorHelp("Rotation Is Offset", "The rotation is added to the rotation of the target.", "")]
		[ORKEditorLayout("lookAt", false)]
		public bool rotationIsOffset = false;

		/// <summary>
		/// The rotation of the camera (euler angles).
		/// </summary>
		[ORKEditorHelp("Rotation", "The rotation of the camera.", "")]
		[ORKEditorLayout(endCheckGroup = true)]
		public Vector3 rotation = Vector3.zero;

		/// <summary>
		/// The field of view is set.
		/// </summary>
		[ORKEditorHelp("Set Field of View", "The field of view of the camera is set.", "")]
		public bool setFoV = false;

		/// <summary>
		/// The field of view.
		/// </summary>
		[ORKEditorHelp("Field of View", "The field of view of the camera.", "")]
		[ORKEditorInfo(endFoldout = true)]
		[ORKEditorLayout("setFoV", true, endCheckGroup = true)]
		public float fieldOfView = 40;

		/// <summary>
		/// Creates a camera position.
		/// </summary>
		public CameraPosition()
		{
		}

		/// <summary>
		/// Creates a camera position with a name.
		/// </summary>
		/// <param name="name">The name.</param>
		public CameraPosition(string name)
		{
			this.name = name;
		}

		/// <summary>
		/// Gets the position of the camera for a target.
		/// </summary>
		/// <param name="target">The target.</param>
		public Vector3 GetPosition(Transform target)
		{
			return this.localSpace ? target.TransformPoint(this.position) : target.position + this.position;
		}

		/// <summary>
		/// Gets the rotation of the camera for a target (placed at a position).
		/// </summary>
		/// <param name="target">The target.</param>
		/// <param name="cameraPosition">The position of the camera.</param>
		public Quaternion GetRotation(Transform target, Vector3 cameraPosition)
		{
			if(this.lookAt)
			{
				return Quaternion.LookRotation(target.position - cameraPosition);
			}
			return Quaternion.Euler(this.rotationIsOffset ? target.eulerAngles + this.rotation : this.rotation);
		}
	}
}
