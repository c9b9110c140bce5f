using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// How the player interacts: the interaction key and clicking on interactions.
	/// </summary>
	public class InteractionSettings : BaseData
	{
		/// <summary>
		/// The input key that starts the interactions of the player's interaction controller.
		/// </summary>
		[ORKEditorHelp("Interaction Key", "Select the input key that starts an interaction of the player's interaction controller.", "")]
		[ORKEditorInfo(ORKDataType.InputKey)]
		public int interactKey = -1;

		/// <summary>
		/// The interaction key also starts the interactions under the cursor.
		/// </summary>
		[ORKEditorHelp("Key Starts Click Interactions", "The interaction key also starts the click interactions under the cursor.", "")]
		public bool keyStartClick = false;

		/// <summary>
		/// The distance of the cursor raycast.
		/// </summary>
		[ORKEditorHelp("Click Ray Distance", "The distance of the raycast finding interactions under the cursor.", "")]
		[ORKEditorInfo(separator = true)]
		[ORKEditorLimit(0.0f, false)]
		public float clickRayDistance = 100;

		/// <summary>
		/// The layers of the cursor raycast.
		/// </summary>
		[ORKEditorHelp("Click Layer Mask", "The layers the cursor raycast can hit.", "")]
		public LayerMask clickLayerMask = -1;

		/// <summary>
		/// The interactions are searched from the root of the hit object.
		/// </summary>
		[ORKEditorHelp("From Root", "The interactions are searched from the root of the hit game object.", "")]
		public bool clickFromRoot = false;

		/// <summary>
		/// The interactions are also searched in the children of the hit object.
		/// </summary>
		[ORKEditorHelp("In Children", "The interactions are also searched in the children of the hit game object.", "")]
		public bool clickInChildren = false;

		/// <summary>
		/// How the player moves to interactions.
		/// </summary>
		[ORKEditorInfo("Move To Interaction", "Define how the player moves to an interaction.", "",
			endFoldout = true)]
		public MoveToInteractionSettings moveToInteraction = new MoveToInteractionSettings();

		/// <summary>
		/// Creates the settings.
		/// </summary>
		public InteractionSettings()
		{
		}
	}
}
