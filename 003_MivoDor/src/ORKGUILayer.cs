/*
 * Describes one GUI layer: its name, whether the screen fader is drawn after it, and how its GUI
 * is scaled. Scaling uses the global settings, the full screen, or the layer's own padding, scale
 * mode and anchor. Only the own-scale case builds a private UIMatrix, either when InitializeMatrix
 * is called or on first read through the properties; the other cases read matrices from ORK.Core.
 * The conversion methods pick the revert matrix of the active case to turn screen, default-GUI or
 * world positions into this layer's coordinates.
 */
using UnityEngine;

namespace MivoDor
{
	public class ORKGUILayer : BaseIndexData
	{
	#region Fields

		[ORKEditorHelp("Name", "The name of the GUI layer.\n" + 
			"GUI layers are used to organize the order of GUI box displays and to allow filtering GUI boxes in lists.", "")]
		[ORKEditorInfo("GUI Layer Settings", 
"GUI layers are used to organize the order of GUI box displays and to allow filtering GUI boxes in lists.", 
"", 
			expandWidth = true)]
		public string name = "";
		[ORKEditorHelp("Screen Fader", 
			"The screen fader will be displayed after this GUI layer (and before the next).\n" + 
			"If no GUI layer is set to display the screen fader, it will be displayed after the last GUI layer.", "")]
		[ORKEditorInfo(callbackAfter = "check:screenfader",
			endFoldout = true)]
		public bool isScreenFader = false;

		[ORKEditorHelp("Use Full Screen",
"This GUI layer will ignore the GUI settings defined in the 'Game Settings' and use the full screen for placement.\n" + 
"The GUI boxes and images on this layer will use 'Stretch to Fill' scaling without padding.", "")]
		[ORKEditorInfo("GUI Settings",
			"Define the GUI settings for this GUI layer.\n" + 
			"The GUI layer can use the default GUI settings (defined in the 'Game Settings'), use full screen scale or custom scaling options.", 
			"")]
		public bool useFullScreen = false;

		/// <summary>
		/// Shown in the editor only while useFullScreen is off. useFullScreen is checked first
		/// everywhere below, so if both flags are true the layer behaves as full screen.
		/// </summary>
		[ORKEditorHelp("Own GUI Scale", 
			"Use custom GUI scaling and anchoring for this GUI layer.\n" + 
			"If disabled, the GUI settings defined in the 'Game Settings' will be used.", "")]
		[ORKEditorLayout("useFullScreen", false)]
		public bool useOwnScale = false;
		/// <summary>
		/// Copied into the UIMatrix together with guiScaleMode and guiAnchor when the matrix is
		/// constructed. Edits made afterwards have no effect until InitializeMatrix runs again.
		/// </summary>
		[ORKEditorHelp("GUI Padding",
"The padding added to GUI at the borders of the screen - left (x), top (y), right (z) and bottom (w).", "")]
		[ORKEditorLayout("useOwnScale", true)]
		public Vector4 guiPadding = Vector4.zero;
		[ORKEditorHelp("GUI Scale Mode",
"Select how the GUI will be changed to match different screen resolutions:\n" + 
"- Stretch To Fill: The GUI will be stretched to fill the complete screen. The GUI always fits the screen, but can be distorted.\n" + 
"- Scale And Crop: The GUI will be scaled to match the biggest value (width or height) of the screen. Some parts of the GUI can be placed outside of the screen.\n" + 
"- Scale To Fit: The GUI will be scaled to match the smallest value (width or height) of the screen. The GUI always fits the screen.\n" + 
"- No Scale: The GUI wont be scaled. Some parts of the GUI can be placed outside of the screen.", "")]
		public GUIScaleMode guiScaleMode = GUIScaleMode.StretchToFill;
		[ORKEditorHelp("GUI Anchor",
			"Select the anchor of the GUI when scaling/placing for different resolutions and aspect ratios.", "")]
		[ORKEditorInfo(endFoldout = true)]
		public TextAnchor guiAnchor = TextAnchor.UpperLeft;

		/// <summary>
		/// Cached matrix for the own-scale case; it stays null in the other cases and until it is
		/// first needed.
		/// </summary>
		private UIMatrix uiMatrix;

	#endregion



	#region Constructors

		public ORKGUILayer()
		{
			
		}

		public ORKGUILayer(string name)
		{
			this.name = name;
		}

	#endregion



	#region Methods

		/// <summary>
		/// Does nothing unless the own-scale case is active. In play mode, CreateMatrix is also
		/// attached to ORK.Core.ScreenSizeChanged so the matrix is recreated on that event; in edit
		/// mode it is built only once.
		/// </summary>
		public void InitializeMatrix()
		{
			if(this.useFullScreen == false && this.useOwnScale == true)
			{
				this.uiMatrix = new UIMatrix(this.guiPadding, this.guiScaleMode, this.guiAnchor);
				this.uiMatrix.CreateMatrix();
				if(Application.isPlaying == true)
				{
					ORK.Core.ScreenSizeChanged += this.uiMatrix.CreateMatrix;
				}
			}
		}

	#endregion



	#region Properties

		/// <summary>
		/// Returns the layer's own matrix in the own-scale case, creating it on first read. Both
		/// the default and the full-screen case return ORK.Core.UIMatrix, which is why the methods
		/// below check useFullScreen before using it.
		/// </summary>
		public UIMatrix UIMatrix
		{
			get
			{
				//own
				if(this.useFullScreen == false && this.useOwnScale == true)
				{
					if(this.uiMatrix == null)
					{
						this.InitializeMatrix();
					}
					return this.uiMatrix;
				}
				//default
				return ORK.Core.UIMatrix;
			}
		}

		/// <summary>
		/// Unlike UIMatrix, this separates all three cases and returns ORK.Core.FullScreenMatrix
		/// for full screen.
		/// </summary>
		public Matrix4x4 Matrix4x4
		{
			get
			{
				if(this.useFullScreen == true)
				{
					return ORK.Core.FullScreenMatrix;
				}
				else if(this.useOwnScale == true)
				{
					if(this.uiMatrix == null)
					{
						this.InitializeMatrix();
					}
					return this.uiMatrix.Matrix;
				}
				//default
				return ORK.Core.UIMatrix.Matrix;
			}
		}

	#endregion



	#region Methods

		/// <summary>
		/// Transforms the position from the default screen from to the matrix.
		/// </summary>
		/// <returns>The transformed position.</returns>
		/// <param name="position">Position.</param>
		public Vector3 GetPoint(Vector3 position)
		{
			// A position is first mapped by the default GUI matrix and then by this layer's revert
			// matrix, converting coordinates laid out for the default GUI into this layer's space.
			Matrix4x4 inverse;
			//full screen
			if(this.useFullScreen == true)
			{
				inverse = ORK.Core.FullScreenRevertMatrix;
				return inverse.MultiplyPoint3x4(ORK.Core.UIMatrix.Matrix.MultiplyPoint3x4(position));
			}
			//own
			inverse = this.UIMatrix.RevertMatrix;
			return inverse.MultiplyPoint3x4(ORK.Core.UIMatrix.Matrix.MultiplyPoint3x4(position));
		}

		public Vector3 GetScale()
		{
			// Full-screen layers report ORK.Core.RealScale; every other layer reports the scale of
			// the matrix chosen by UIMatrix.
			if(this.useFullScreen == true)
			{
				return ORK.Core.RealScale;
			}
			//own
			return this.UIMatrix.Scale;
		}

		/// <summary>
		/// Gets the screen position, based on the matrix.
		/// </summary>
		/// <returns>The converted screen position.</returns>
		/// <param name="position">Position.</param>
		public Vector3 GetScreenPosition(Vector3 position)
		{
			//full screen
			if(this.useFullScreen == true)
			{
				// Unity screen coordinates count y up from the bottom while GUI coordinates count
				// down from the top, so y is flipped and z dropped before the inverse is applied.
				// For example, with Screen.height 1080, y 100 becomes y 980.
				return ORKCore.Instance.FullScreenRevertMatrix.MultiplyPoint3x4(new Vector3(position.x, 
					Screen.height-position.y, 0));
			}
			//own
			return this.UIMatrix.RevertMatrix.MultiplyPoint3x4(new Vector3(position.x, 
				Screen.height-position.y, 0));
		}

		/// <summary>
		/// Converts the world position to the screen position.
		/// </summary>
		/// <returns>The screen position.</returns>
		/// <param name="worldPosition">World position.</param>
		public Vector3 WorldToScreenPosition(Vector3 worldPosition)
		{
			if(ORK.Game.Camera != null)
			{
				var position = ORK.Game.Camera.WorldToScreenPoint(worldPosition);
				// WorldToScreenPoint keeps the camera depth in z, and that depth is carried into
				// the result; only y is flipped here.
				position.y = Screen.height-position.y;
				//full screen
				if(this.useFullScreen == true)
				{
					return ORKCore.Instance.FullScreenRevertMatrix.MultiplyPoint3x4(position);
				}
				//own
				return this.UIMatrix.RevertMatrix.MultiplyPoint3x4(position);
			}
			// Without a game camera there is nothing to project through, so the origin is
			// returned.
			return Vector3.zero;
		}

	#endregion
	}
}
