/*
 * Holds the new UI's canvas settings as public fields with defaults, each labelled by an editor
 * help attribute. The camera fields are grouped by layout attributes under the screen space camera
 * toggle: the main camera toggle is tied to that toggle, and the find setting to the main camera
 * toggle.
 */
using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// The settings of the new UI: canvas, layer, default font and camera.
	/// </summary>
	public class NewUISettings : BaseData
	{
		[ORKEditorHelp("Default Font", "The font used by texts without an own font.", "")]
		public AssetSource<Font> defaultFont = new AssetSource<Font>();

		/// <summary>
		/// Defaults to 5, the layer Unity reserves for UI.
		/// </summary>
		[ORKEditorHelp("Layer", "The layer of the UI objects.", "")]
		public int layer = 5;

		[ORKEditorHelp("Sorting Order", "The sorting order of the canvas.", "")]
		public int sortingOrder = 0;

		[ORKEditorHelp("Pixel Perfect", "The canvas is pixel perfect.", "")]
		public bool pixelPerfect = false;

		[ORKEditorHelp("Pixel Drag Threshold", "The distance in pixels a drag must move to start.", "")]
		public int pixelDragThreshold = 5;

		[ORKEditorHelp("Use Pointer Over Game Object", "Any UI object under the mouse counts as the cursor being over the GUI.", "")]
		public bool usePointerOverGameObject = false;

		[ORKEditorHelp("Use Screen Space Camera", "The canvas is rendered by a camera.", "")]
		public bool useScreenSpaceCamera = false;

		/// <summary>
		/// Defaults to true, so a camera-rendered canvas uses the main camera unless this is turned
		/// off.
		/// </summary>
		[ORKEditorHelp("Use Main Camera", "The main camera renders the canvas.", "")]
		[ORKEditorLayout("useScreenSpaceCamera", true)]
		public bool useMainCamera = true;

		/// <summary>
		/// The field has no initializer, so it stays null until something assigns it.
		/// </summary>
		[ORKEditorLayout("useMainCamera", false, autoInit = true)]
		public FindObjectSetting findCamera;

		/// <summary>
		/// Defaults to true, so the main camera is still used when the find setting locates no
		/// camera.
		/// </summary>
		[ORKEditorHelp("Main Camera Fallback", "The main camera is used if no camera was found.", "")]
		[ORKEditorLayout(endCheckGroup = true)]
		public bool mainCameraFallback = true;

		[ORKEditorHelp("Plane Distance", "The distance of the canvas to the camera.", "")]
		public float planeDistance = 1;

		[ORKEditorHelp("Near Plane Offset", "The plane distance is added to the near clip plane of the camera.", "")]
		[ORKEditorLayout(endCheckGroup = true)]
		public bool nearPlaneOffset = true;

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.NewUISettings"/> class.
		/// </summary>
		public NewUISettings()
		{
		}
	}
}
