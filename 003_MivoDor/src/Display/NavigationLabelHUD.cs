using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using MivoDor.GUI;

namespace MivoDor.Display
{
	/// <summary>
	/// NavigationLabel for HUD
	/// </summary>
	public class NavigationLabelHUD : BaseData
	{
		#region Public Variables

		/// <summary>
		/// The image of the info label.
		/// </summary>
		[ORKEditorInfo(separator = true)]
		[ORKEditorLayout("useImage", true, autoInit = true)]
		public BaseImage image;
		
		/// <summary>
		/// Bounds of the definition label.
		/// </summary>
		[ORKEditorHelp("Bounds", "Set position (X, Y) and size (W, H) of this info label.\n" +
		                         "The position X=0, Y=0 is at the upper left corner of the HUD element's bounds.", "")]
		public Rect bounds = new Rect(0, 0, 20, 20);
		/// <summary>
		/// The text anchor of the definition label.
		/// </summary>
		[ORKEditorHelp("Anchor", "Select the anchor of the info label.\n" +
		                         "E.g. \'Upper Left\' will place the upper left corner of the info label at the defined position, " +
		                         "\'Lower Right\' will place the lower right corner of the image at the defined position.", "")]
		public TextAnchor anchor = TextAnchor.UpperLeft;
		/// <summary>
		/// The text corner of the shortcut the definition label is relative to.
		/// </summary>
		[ORKEditorHelp("Relative To", "Select the the corner of the shortcut's bounds the info label will be relative to.", "")]
		public TextAnchor relativeTo = TextAnchor.UpperLeft;

		/// <summary>
		/// If true, display an image instead of a text.
		/// </summary>
		[ORKEditorHelp("Show Image", "Display an image instead of a text.", "")]
		[ORKEditorInfo(separator = true)]
		public bool useImage = false;
		/// <summary>
		/// The text for the information.
		/// </summary>
		[ORKEditorInfo(separator = true)]
		[ORKEditorLayout(autoInit = true, elseCheckGroup = true, endCheckGroup = true)]
		public StatusTextHUD text = new StatusTextHUD();
		
		#endregion
		
		#region Constructors

		public NavigationLabelHUD()
		{}
			
		#endregion
		
		#region Public Methods

		/// <summary>
		/// Create HUD elements.
		/// </summary>
		/// <param name="label">The component list to add components to.</param>
		/// <param name="labelBounds">The bounds of the HUD element the info will be added.</param>
		/// <param name="info">Info type that contains the info.</param>
        public void Create(ref List<BaseLabel> label, Rect labelBounds, IContent info)
		{
			if(this.useImage)
			{
                ImageLabel bl = this.image.Create(this.bounds);
				// A null image label is skipped, so nothing is added to the list.
				if(bl != null)
				{
					Rect r = new Rect(0, 0, this.bounds.width, this.bounds.height);
					Vector2 v = GUIHelper.GetRectAnchor(labelBounds, this.relativeTo);
					// The corner of labelBounds is made relative to its origin, since the label is
					// positioned inside the HUD element. Example: labelBounds (100, 50, 200, 40)
					// with relativeTo LowerRight gives corner (300, 90) and offset (200, 40).
					r.x += v.x-labelBounds.x;
					r.y += v.y-labelBounds.y;
					// Negative width and height move r back from the anchor point so the chosen
					// corner of the label sits on it; with anchor LowerRight a 20x20 label at
					// (200, 40) ends up at (180, 20).
					GUIHelper.GetRectAnchor(ref r, -r.width, -r.height, this.anchor);
					bl.ChangeX(r.x);
					bl.ChangeY(r.y);
					label.Add(bl);
				}
			}
			else
			{
				// The text is built with the label's own bounds, then shifted into place below;
				// ReplaceSpecials runs after the %n, %d and %i placeholders are filled.
				MultiContent dc = new MultiContent(TextHelper.ReplaceSpecials(this.GetText(info)), null, null, bounds,
				                      this.text.lineSpacing, this.text.alignment, this.text.vAlignment, BoxHeightAdjustment.Auto,
				                      false, this.text.textFormat);
				Rect r = new Rect(0, 0, this.bounds.width, this.bounds.height);
				Vector2 v = GUIHelper.GetRectAnchor(labelBounds, this.relativeTo);
				r.x += v.x-labelBounds.x;
				r.y += v.y-labelBounds.y;
				GUIHelper.GetRectAnchor(ref r, -r.width, -r.height, this.anchor);
				dc.ChangePosition(r.x, r.y);
				label.AddRange(dc.label);
			}
		}

        private string GetText(IContent info)
        {
            // Replacement is skipped when the text has no '%', so plain texts are returned
            // unchanged.
            if(this.text.text[ORK.Game.Language].Contains("%"))
            {
                if(info != null)
                {
                    // %n, %d and %i are replaced in that order, so a name that itself holds "%d"
                    // or "%i" is replaced again by the later steps.
                    return this.text.text[ORK.Game.Language].Replace("%n", info.GetName()).
                        Replace("%d", info.GetDescription()).
                        Replace("%i", info.GetIconTextCode());
                }
                else
                {
                    // Without info the placeholders are removed rather than left as text.
                    return this.text.text[ORK.Game.Language].Replace("%n", "").
                        Replace("%d", "").Replace("%i", "");
                }
            }
            else
            {
                return this.text.text[ORK.Game.Language];
            }
        }

		#endregion
	}
}
