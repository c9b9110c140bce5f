/*
 * Holds the editable options for the offset layout and builds a GUIOffsetLayout through Create.
 */
using UnityEngine;

namespace MivoDor.UI
{
	/// <summary>
	/// Defines an offset layout.
	/// </summary>
	[ORKEditorSettingInfoAttribute("Offset", "Arranges content by adding an offset between each added content's position.")]
	public class GUIOffsetLayoutSettings : GUIBaseLayoutSettings
	{
		[ORKEditorInfoAttribute("Offset Layout Settings", "Define how the offset layout is arranged.")]
		[ORKEditorHelpAttribute("Anchor", "Select the anchor for placing the content within the available bounds.", "")]
		public TextAnchor anchor = TextAnchor.UpperLeft;

		[ORKEditorHelpAttribute("Padding", "The padding added at the borders of the available bounds " +
			"- left (x), top (y), right (z) and bottom (w).", "")]
		public Vector4 padding = new Vector4(0, 0);

		/// <summary>
		/// Added to the running position after every item, on top of the relativeTo term.
		/// </summary>
		[ORKEditorHelpAttribute("Offset", "The offset between added content.", "")]
		public Vector2 offset = Vector2.zero;

		/// <summary>
		/// Passed with each item's size to the anchor helper to get the part of the step that
		/// depends on that item.
		/// </summary>
		[ORKEditorHelpAttribute("Relative To", "Select the corner of the previous content " +
			"the next content's position will be relative to.", "")]
		public TextAnchor relativeTo = TextAnchor.UpperLeft;

		/// <summary>
		/// Makes placement walk the content backward, while measuring the extent still walks it
		/// forward.
		/// </summary>
		[ORKEditorHelpAttribute("Invert", "The content will be reversed.", "")]
		[ORKEditorInfoAttribute(endFoldout = true)]
		public bool invert = false;

		public GUIOffsetLayoutSettings()
		{
		}

		public override GUIBaseLayout Create(Rect bounds)
		{
			return new GUIOffsetLayout(this, bounds);
		}
	}
}
