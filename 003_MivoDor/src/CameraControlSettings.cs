using UnityEngine;
using MivoDor.Behaviours;

namespace MivoDor
{
	/// <summary>
	/// The camera control: the control component added to the camera.
	/// </summary>
	public class CameraControlSettings : BaseData
	{
		/// <summary>
		/// The camera control type.
		/// </summary>
		[ORKEditorHelp("Camera Control", "Select the camera control that is added to the camera:\n" +
			"- None: No camera control (e.g. use an own control component).\n" +
			"- Follow: The camera follows the player (or the camera control target) with an offset.", "")]
		[ORKEditorInfo("Camera Control Settings", "Define how the camera is controlled.", "")]
		public CameraControlType type = CameraControlType.Follow;

		/// <summary>
		/// The camera's control is blocked while the scene changes.
		/// </summary>
		[ORKEditorHelp("Block During Scene Change", "The camera's control is blocked while the scene changes.", "")]
		public bool sceneChangeBlockControl = true;

		/// <summary>
		/// The offset of the camera to its target.
		/// </summary>
		[ORKEditorHelp("Offset", "The offset of the camera to the followed target.", "")]
		[ORKEditorLayout("type", CameraControlType.Follow, endCheckGroup = true)]
		public Vector3 offset = new Vector3(0, 10, -10);

		/// <summary>
		/// The camera looks at its target.
		/// </summary>
		[ORKEditorHelp("Look At Target", "The camera looks at the followed target.", "")]
		[ORKEditorInfo(endFoldout = true)]
		public bool lookAt = true;

		/// <summary>
		/// Creates the settings.
		/// </summary>
		public CameraControlSettings()
		{
		}

		/// <summary>
		/// Adds the camera control to the camera (while the game is running).
		/// </summary>
		/// <param name="gameObject">The camera's game object.</param>
		public void AddCameraControl(GameObject gameObject)
		{
			if(ORK.Game.Running)
			{
				this.AddControlComponent(gameObject);
			}
		}

		/// <summary>
		/// Adds the control component of the camera control type to the camera.
		/// </summary>
		/// <param name="gameObject">The camera's game object.</param>
		public void AddControlComponent(GameObject gameObject)
		{
			if(gameObject != null && CameraControlType.Follow == ORK.Control.CameraControlType)
			{
				FollowCameraControl control = gameObject.GetComponent<FollowCameraControl>();
				if(control == null)
				{
					control = gameObject.AddComponent<FollowCameraControl>();
				}
				control.offset = this.offset;
				control.lookAt = this.lookAt;
			}
		}

		/// <summary>
		/// Removes the control component from the camera.
		/// </summary>
		/// <param name="gameObject">The camera's game object.</param>
		public void RemoveControlComponent(GameObject gameObject)
		{
			if(gameObject != null)
			{
				FollowCameraControl control = gameObject.GetComponent<FollowCameraControl>();
				if(control != null)
				{
					ORK.Control.RemoveCameraControl(control);
					GameObject.Destroy(control);
				}
			}
		}
	}
}
