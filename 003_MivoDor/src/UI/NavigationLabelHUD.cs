using System.Collections.Generic;
using UnityEngine;

namespace MivoDor.UI
{
	/// <summary>
	/// A label of a navigation HUD element: a text or an image placed in the element's bounds.
	/// </summary>
	public class NavigationLabelHUD : BaseData
	{
		[ORKEditorHelp("Bounds", "Set position (X, Y) and size (W, H) of this label.\n" +
			"The position X=0, Y=0 is at the upper left corner of the HUD element's bounds.", "")]
		public Rect bounds = new Rect(0, 0, 20, 20);

		[ORKEditorHelp("Anchor", "Select the anchor of the label.\n" +
			"E.g. 'Upper Left' will place the upper left corner of the label at the defined position.", "")]
		public TextAnchor anchor = TextAnchor.UpperLeft;

		[ORKEditorHelp("Relative To", "Select the corner of the element's bounds the label will be relative to.", "")]
		public TextAnchor relativeTo = TextAnchor.UpperLeft;

		[ORKEditorHelp("Show Image", "Display an image instead of a text.", "")]
		[ORKEditorInfo(separator = true)]
		public bool useImage = false;

		[ORKEditorLayout("useImage", true, autoInit = true)]
		public BaseImage image;

		[ORKEditorLayout(elseCheckGroup = true, endCheckGroup = true, autoInit = true)]
		public StatusTextHUD text = new StatusTextHUD();

		/// <summary>
		/// Initializes a new instance of the <see cref="NavigationLabelHUD"/> class.
		/// </summary>
		public NavigationLabelHUD()
		{
		}

		/// <summary>
		/// Gets the position of the label in the element, placed at the anchor relative to a corner.
		/// </summary>
		private Rect GetPosition(Rect labelBounds)
		{
			Rect r = new Rect(this.bounds.x, this.bounds.y, this.bounds.width, this.bounds.height);
			Vector2 corner = GUIHelper.GetRectAnchor(labelBounds, this.relativeTo);
			r.x += corner.x - labelBounds.x;
			r.y += corner.y - labelBounds.y;
			GUIHelper.GetRectAnchor(ref r, -r.width, -r.height, this.anchor);
			return r;
		}

		/// <summary>
		/// Creates the labels in the element's bounds.
		/// </summary>
		/// <param name="box">The GUI box.</param>
		/// <param name="label">The list the labels are added to.</param>
		/// <param name="labelBounds">The element's bounds.</param>
		public void Create(GUIBox box, ref List<BaseLabel> label, Rect labelBounds)
		{
			Rect r = this.GetPosition(labelBounds);
			if(this.useImage)
			{
				ImageLabel imageLabel = this.image.Create(new Rect(0, 0, r.width, r.height));
				if(imageLabel != null)
				{
					imageLabel.ChangeX(r.x);
					imageLabel.ChangeY(r.y);
					label.Add(imageLabel);
				}
			}
			else
			{
				MultiContent content = new MultiContent(
					TextHelper.ReplaceSpecials(this.text.text[ORK.Game.Language]), null, null,
					new Rect(0, 0, r.width, r.height), this.text.lineSpacing, this.text.alignment,
					this.text.vAlignment, BoxHeightAdjustment.Auto, false, this.text.textFormat,
					box != null ? box.IconSize : null);
				content.ChangePosition(r.x, r.y);
				label.AddRange(content.label);
			}
		}
	}
}
