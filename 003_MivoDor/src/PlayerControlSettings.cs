using UnityEngine;
using MivoDor.Behaviours;

namespace MivoDor
{
	/// <summary>
	/// The player control: the control component added to the player's game object.
	/// </summary>
	public class PlayerControlSettings : BaseData
	{
		/// <summary>
		/// The player control type.
		/// </summary>
		[ORKEditorHelp("Player Control", "Select the player control that is added to the player:\n" +
			"- None: No player control (e.g. use an own control component).\n" +
			"- Button: The player moves with the horizontal and vertical input keys.\n" +
			"- Top Down 2D: The player moves on the XY plane with the horizontal and vertical input keys.", "")]
		[ORKEditorInfo("Player Control Settings", "Define how the player is controlled.", "")]
		public PlayerControlType type = PlayerControlType.Button;

		/// <summary>
		/// The player's control is blocked while the scene changes.
		/// </summary>
		[ORKEditorHelp("Block During Scene Change", "The player's control is blocked while the scene changes.", "")]
		public bool sceneChangeBlockControl = true;

		/// <summary>
		/// The input key of the horizontal axis.
		/// </summary>
		[ORKEditorHelp("Horizontal Axis", "Select the input key used for horizontal movement.", "")]
		[ORKEditorInfo(ORKDataType.InputKey)]
		public int horizontalKey = -1;

		/// <summary>
		/// The input key of the vertical axis.
		/// </summary>
		[ORKEditorHelp("Vertical Axis", "Select the input key used for vertical movement.", "")]
		[ORKEditorInfo(ORKDataType.InputKey)]
		public int verticalKey = -1;

		/// <summary>
		/// The move speed in world units per second.
		/// </summary>
		[ORKEditorHelp("Move Speed", "The speed the player moves with (world units per second).", "")]
		[ORKEditorInfo(endFoldout = true)]
		[ORKEditorLimit(0.0f, false)]
		public float moveSpeed = 5;

		/// <summary>
		/// Creates the settings.
		/// </summary>
		public PlayerControlSettings()
		{
		}

		/// <summary>
		/// Adds the control component of the player control type to the player's game object.
		/// </summary>
		/// <param name="gameObject">The player's game object.</param>
		public void AddControlComponent(GameObject gameObject)
		{
			PlayerControlType type = ORK.Control.PlayerControlType;
			if(gameObject != null &&
				(PlayerControlType.Button == type || PlayerControlType.TopDown2D == type))
			{
				ButtonPlayerControl control = gameObject.GetComponent<ButtonPlayerControl>();
				if(control == null)
				{
					control = gameObject.AddComponent<ButtonPlayerControl>();
				}
				control.horizontalPlane = PlayerControlType.TopDown2D == type ?
					HorizontalPlaneType.XY : ORK.GameSettings.horizontalPlane;
			}
		}

		/// <summary>
		/// Removes the control component from the player's game object.
		/// </summary>
		/// <param name="gameObject">The player's game object.</param>
		public void RemoveControlComponent(GameObject gameObject)
		{
			if(gameObject != null)
			{
				ButtonPlayerControl control = gameObject.GetComponent<ButtonPlayerControl>();
				if(control != null)
				{
					ORK.Control.RemovePlayerControl(control);
					GameObject.Destroy(control);
				}
			}
		}
	}
}
