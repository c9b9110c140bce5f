using System.Collections.Generic;
using UnityEngine;
using MivoDor.Behaviours;
using MivoDor.UI;

namespace MivoDor
{
	/// <summary>
	/// A control element of a control HUD: a button, axis or joystick for mouse and touch input.
	/// </summary>
	public class HUDControl : BaseData
	{
		[ORKEditorHelp("Bounds", "The position (X, Y) and size (W, H) of the element in the HUD.", "")]
		public Rect bounds = new Rect(0, 0, 100, 100);

		[ORKEditorHelp("Show Background", "A background image is displayed behind the element.", "")]
		[ORKEditorInfo(separator = true)]
		public bool showBackground = false;

		[ORKEditorLayout("showBackground", true, endCheckGroup = true, autoInit = true)]
		public DisplayImage bg;

		[ORKEditorHelp("Control Type", "Select the type of the control element.", "")]
		[ORKEditorInfo(separator = true)]
		public HUDControlType type = HUDControlType.Button;

		[ORKEditorHelp("Input Key", "The input key the element is used for.", "")]
		[ORKEditorInfo(ORKDataType.InputKey)]
		public int inputKeyID = 0;

		[ORKEditorHelp("Image", "The image of the element.", "")]
		public AssetSource<Texture> image = new AssetSource<Texture>();

		[ORKEditorHelp("Image Bounds", "The bounds of the image in the element.", "")]
		public Rect imgBounds = new Rect(0, 0, 100, 100);

		[ORKEditorHelp("Use Pressed Image", "A different image is displayed while the element is pressed.", "")]
		public bool usePressed = false;

		[ORKEditorHelp("Pressed Image", "The image of the pressed element.", "")]
		[ORKEditorLayout("usePressed", true)]
		public AssetSource<Texture> pressedImage = new AssetSource<Texture>();

		[ORKEditorHelp("Pressed Image Bounds", "The bounds of the pressed image in the element.", "")]
		[ORKEditorLayout(endCheckGroup = true)]
		public Rect pImgBounds = new Rect(0, 0, 100, 100);

		[ORKEditorHelp("Axis Center", "The center of an axis or joystick in the element.", "")]
		public Vector2 axisCenter = new Vector2(50, 50);

		[ORKEditorHelp("Max Distance", "The distance from the center giving the full axis value.", "")]
		public float maxDist = 50;

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.HUDControl"/> class.
		/// </summary>
		public HUDControl()
		{
		}

		/// <summary>
		/// Creates the image label of the element, pressed or not.
		/// </summary>
		/// <param name="label">The created labels.</param>
		/// <param name="bounds">The bounds of the element.</param>
		/// <param name="pressed">The element is pressed.</param>
		public void CreateLabels(out List<BaseLabel> label, Rect bounds, bool pressed)
		{
			label = new List<BaseLabel>();
			if(this.showBackground && this.bg != null)
			{
				ImageLabel bgLabel = this.bg.Create(bounds.x, bounds.y);
				if(bgLabel != null)
				{
					label.Add(bgLabel);
				}
			}
			bool usePressedImage = pressed && this.usePressed;
			Texture texture = usePressedImage ? this.pressedImage : this.image;
			if(texture != null)
			{
				Rect r = usePressedImage ? this.pImgBounds : this.imgBounds;
				label.Add(new ImageLabel(texture, new Rect(bounds.x + r.x, bounds.y + r.y, r.width, r.height)));
			}
		}

		/// <summary>
		/// Gets the axis value (-1 to 1 on each axis) of a position in the element.
		/// </summary>
		/// <returns>The axis value.</returns>
		/// <param name="position">The position in the element.</param>
		public Vector2 GetAxis(Vector2 position)
		{
			if(HUDControlType.Button == this.type || this.maxDist <= 0)
			{
				return Vector2.zero;
			}
			Vector2 value = (position - this.axisCenter) / this.maxDist;
			return new Vector2(Mathf.Clamp(value.x, -1, 1), Mathf.Clamp(-value.y, -1, 1));
		}
	}
}
