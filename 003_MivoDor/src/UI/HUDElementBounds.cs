using UnityEngine;

using MivoDor;
using MivoDor.Behaviours;

namespace MivoDor.UI
{
	/// <summary>
	/// HUD element bounds.
	/// </summary>
	[System.Serializable]
	public class HUDElementBounds : BaseData
	{
		/// <summary>
		/// The position.
		/// The position of this HUD element.
		/// The position is relative to the selected anchor
		/// </summary>
		[ORKEditorHelp("Position", "The position of this HUD element.\n" +
						"The position is relative to the selected anchor", "")]
		public Vector2 position = Vector2.zero;
		/// <summary>
		/// The anchor.
		/// Select the anchor of the HUD element.
		/// The anchor defines which corner of the HUD element will be placed at 
		/// the position.
		/// </summary>
		[ORKEditorHelp("Anchor", "Select the anchor of the HUD element.\n" +
						"The anchor defines which corner of the HUD element " +
						"will be placed at the position.", "")]
		public TextAnchor anchor = TextAnchor.UpperLeft;
		/// <summary>
		/// The relative to.
		/// Select the corner of the GUI box this HUD element's position will be 
		/// relative to.
		/// </summary>
		[ORKEditorHelp("Relative To", "Select the corner of the GUI box this HUD " +
						"element's position will be relative to.", "")]
		public TextAnchor relativeTo = TextAnchor.UpperLeft;
		/// <summary>
		/// If this HUD element is relative to the previous element or the GUI box.
		/// If true, the previous element's bounds will be used, if false, no.
		/// </summary>
		[ORKEditorHelp("Use Last Element", "This HUD element will be relative to the previous element's bounds.\n" +
		                "If disabled, the GUI box is used.", "")]
		public bool useLastElement = false;

		/// <summary>
		/// The width.
		/// The width of this HUD element.
		/// </summary>
		[ORKEditorHelp("Width", "The width of this HUD element.", "")]
		[ORKEditorInfo(separator = true)]
		public float width = 100f;
		/// <summary>
		/// If the width is in percent.
		/// If true, the value of width will be used as percent value based on the 
		/// available content space. If false, no.
		/// </summary>
		[ORKEditorHelp("Is Percent (Width)", "The width is in percent of the available " +
						"content space (i.e. GUI box width minus the content padding).", "")]
		public bool isPercentWidth = true;
		/// <summary>
		/// If this will adjust the width automatically.
		/// If disabled, the defined width is forced.
		/// </summary>
		[ORKEditorHelp("Adjust Width", "Change the actual width to match the displayed content.\n" +
		                "If disabled, the defined width is forced.", "")]
		public bool adjustWidth = true;

		/// <summary>
		/// The height.
		/// The height of this HUD element.
		/// </summary>
		[ORKEditorHelp("Height", "The height of this HUD element.", "")]
		[ORKEditorInfo(separator = true)]
		public float height = 100f;
		/// <summary>
		/// If the height is in percent.
		/// If true, the value of height will be used as percent value based on the 
		/// available content space. If false, no.
		/// </summary>
		[ORKEditorHelp("Is Percent (Height)", "The height is in percent of the available " +
						"content space (i.e. GUI box height minus the content padding).", "")]
		public bool isPercentHeight = false;
		/// <summary>
		/// If this will adjust the height automatically.
		/// If disabled, the defined height is forced.
		/// </summary>
		[ORKEditorHelp("Adjust Height", "Change the actual height to match the displayed content.\n" +
		                "If disabled, the defined height is forced.", "")]
		public bool adjustHeight = true;


		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.UI.HUDElementBounds"/> class.
		/// </summary>
		public HUDElementBounds()
		{
		}


		/// <summary>
		/// Gets the bounds.
		/// The rect for drawing using the provided available space.
		/// </summary>
		/// <param name="contentBounds">Content bounds.</param>
		/// <param name="previousBounds">Previous bounds.</param>
		public Rect GetBounds(Rect contentBounds, Rect previousBounds)
		{
			// The anchor point is taken from the previous element or the content box, depending on
			// useLastElement, at the corner chosen by relativeTo.
			Vector2 boundsAnchor = GUIHelper.GetRectAnchor((this.useLastElement == true ? previousBounds : contentBounds), this.relativeTo);
			
			// Percent sizes always scale from the content bounds, even when the position is
			// relative to the previous element. For example, width 50 in percent on a 400 wide
			// content area gives 200.
			Rect rect = new Rect(boundsAnchor.x + this.position.x, 
			                     boundsAnchor.y + this.position.y,
			                     this.isPercentWidth == true ? contentBounds.width * this.width / 100 : this.width, 
			                     this.isPercentHeight == true ? contentBounds.height * this.height / 100 : this.height);
			
			// This rect still has its top-left corner at the anchored position; the element's own
			// anchor is not applied here, which GetBoundsFinal does.
			return rect;
		}


		/// <summary>
		/// Gets the bounds final.
		/// The final rect
		/// </summary>
		/// <param name="contentBounds">Content bounds.</param>
		/// <param name="previousBounds">Previous bounds.</param>
		public Rect GetBoundsFinal(Rect contentBounds, Rect previousBounds)
		{
			Vector2 boundsAnchor = GUIHelper.GetRectAnchor((this.useLastElement == true ? previousBounds : contentBounds), this.relativeTo);
			
			Rect rect = new Rect(boundsAnchor.x + this.position.x, 
			                     boundsAnchor.y + this.position.y,
			                     this.isPercentWidth == true ? contentBounds.width * this.width / 100 : this.width, 
			                     this.isPercentHeight == true ? contentBounds.height * this.height / 100 : this.height);

			// Shifts the rect by its negated size according to the element's own anchor, so that
			// the chosen corner of the element, not its top-left, sits at the position.
			GUIHelper.GetRectAnchor(ref rect, -rect.width, -rect.height, this.anchor);

			return rect;
		}

		
		/// <summary>
		/// Sets the bounds.
		/// </summary>
		/// <param name="bounds">The final rect for drawing.</param>
		/// <param name="contentBounds">Content bounds.</param>
		/// <param name="previousBounds">Previous bounds.</param>
		public void SetBounds(Rect bounds, Rect contentBounds, Rect previousBounds)
		{
			// Undoes the anchor shift that GetBoundsFinal applies, turning the drawn rect back
			// into the unanchored form before values are stored.
			GUIHelper.GetRectAnchorReverse(ref bounds, -bounds.width, -bounds.height, this.anchor);
			
			// Converts back to percent when needed; this is the inverse of GetBounds, e.g. a 200
			// wide rect in 400 wide content stores 50. A content width or height of zero gives a
			// non-finite value.
			this.width = this.isPercentWidth == true ? bounds.width / contentBounds.width * 100 : bounds.width;
			this.height = this.isPercentHeight == true ? bounds.height / contentBounds.height * 100 : bounds.height;

			// The anchor is recomputed with the same rules as GetBounds so the stored position
			// round-trips through it.
			Vector2 boundsAnchor = GUIHelper.GetRectAnchor((this.useLastElement == true ? previousBounds : contentBounds), this.relativeTo);

			this.position.x = bounds.x - boundsAnchor.x;
			this.position.y = bounds.y - boundsAnchor.y;
		}
	}
}
