/*
 * Holds the editable options for the list layout and builds a GUIListLayout through Create.
 * Spacing here is a single float because the list only runs along one axis.
 */
using UnityEngine;

namespace MivoDor.UI
{
	/// <summary>
	/// Defines a list layout.
	/// </summary>
	[ORKEditorSettingInfoAttribute("List", "Arranges content in a vertical or horizontal.")]
	public class GUIListLayoutSettings : GUIBaseLayoutSettings
	{
		[ORKEditorInfoAttribute("List Layout Settings", "Define how the list layout is arranged.")]
		[ORKEditorHelpAttribute("Anchor", "Select the anchor for placing the content within the available bounds.", "")]
		public TextAnchor anchor = TextAnchor.UpperLeft;

		[ORKEditorHelpAttribute("Padding", "The padding added at the borders of the available bounds " +
			"- left (x), top (y), right (z) and bottom (w).", "")]
		public Vector4 padding = new Vector4(0, 0);

		[ORKEditorHelpAttribute("Spacing", "The space between added content.", "")]
		public float spacing = 0f;

		/// <summary>
		/// Selects the axis of the run: Horizontal lines items up along x, and any other value
		/// stacks them along y.
		/// </summary>
		[ORKEditorInfoAttribute(separator = true)]
		[ORKEditorHelpAttribute("List Fill", "Defines how the content will be filled into the list.\n" +
			"Either 'Vertical' or 'Horizontal'.", "")]
		public ColumnFill fill = ColumnFill.Horizontal;

		/// <summary>
		/// Used to place each item within the slack between its size and the largest content size.
		/// </summary>
		[ORKEditorHelpAttribute("Fill Anchor", "Select the anchor for placing content in " +
			"relation to other content in the list.", "")]
		public TextAnchor fillAnchor = TextAnchor.UpperLeft;

		/// <summary>
		/// When on, every item advances by the largest size along the run instead of its own.
		/// </summary>
		[ORKEditorHelpAttribute("Align Size", "Vertical: The height for placing content will be aligned to the highest content height.\n" +
			"Horizontal: The width for placing content will be aligned to the highest content width.", "")]
		public bool alignSize = false;

		[ORKEditorHelpAttribute("Invert", "The list will be reversed.", "")]
		[ORKEditorInfoAttribute(endFoldout = true)]
		public bool invert = false;

		public GUIListLayoutSettings()
		{
		}

		public override GUIBaseLayout Create(Rect bounds)
		{
			return new GUIListLayout(this, bounds);
		}
	}
}
