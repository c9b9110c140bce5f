using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// The position of a portrait: on the screen or relative to its GUI box, behind, within or in
	/// front of the box.
	/// </summary>
	public class PortraitPosition : BaseData
	{
		[ORKEditorHelp("Box Position", "Select where the portrait is drawn:\n" +
			"- Behind: Behind the box.\n- Within: In the box.\n- In Front: In front of the box.", "")]
		public PortraitBoxPosition boxPosition = PortraitBoxPosition.Behind;

		[ORKEditorHelp("Position", "The position of the portrait.", "")]
		public Vector2 position = Vector2.zero;

		[ORKEditorHelp("Anchor", "The anchor of the portrait at its position.", "")]
		public TextAnchor anchor = TextAnchor.LowerLeft;

		[ORKEditorHelp("Is Relative", "The position is relative to the GUI box.", "")]
		public bool isRelative = true;

		[ORKEditorHelp("Relative To", "The anchor of the GUI box the portrait is placed at.", "")]
		[ORKEditorLayout("isRelative", true, endCheckGroup = true)]
		public TextAnchor relativeTo = TextAnchor.UpperLeft;

		[ORKEditorHelp("Set Size", "The portrait is displayed in a defined size.\n" +
			"If disabled, the size of the image is used.", "")]
		public bool setSize = false;

		[ORKEditorHelp("Size", "The size of the portrait.", "")]
		[ORKEditorLayout("setSize", true, endCheckGroup = true)]
		public Vector2 imageSize = new Vector2(100, 100);

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.PortraitPosition"/> class.
		/// </summary>
		public PortraitPosition()
		{
		}

		/// <summary>
		/// Gets the bounds of a portrait shown with a box.
		/// </summary>
		/// <returns>The bounds.</returns>
		/// <param name="portrait">The portrait.</param>
		/// <param name="boxBounds">The bounds of the box.</param>
		public Rect GetBounds(IPortrait portrait, Rect boxBounds)
		{
			Texture image = portrait.Image;
			Rect bounds = new Rect(this.position.x, this.position.y,
				this.setSize || image == null ? this.imageSize.x : image.width,
				this.setSize || image == null ? this.imageSize.y : image.height);
			if(this.isRelative)
			{
				Vector2 anchorPosition = GUIHelper.GetRectAnchor(boxBounds, this.relativeTo);
				bounds.x += anchorPosition.x;
				bounds.y += anchorPosition.y;
			}
			GUIHelper.GetRectAnchor(ref bounds, -bounds.width, -bounds.height, this.anchor);
			return bounds;
		}

		/// <summary>
		/// Draws a portrait with a box.
		/// </summary>
		/// <param name="portrait">The portrait.</param>
		/// <param name="boxBounds">The bounds of the box.</param>
		public void Show(IPortrait portrait, Rect boxBounds)
		{
			if(portrait.Image != null)
			{
				Rect bounds = this.GetBounds(portrait, boxBounds);
				if(portrait.UseAlphaMask && portrait.GetMaterial() != null)
				{
					Graphics.DrawTexture(bounds, portrait.Image, portrait.GetMaterial());
				}
				else
				{
					GUI.DrawTexture(bounds, portrait.Image);
				}
			}
		}
	}
}
