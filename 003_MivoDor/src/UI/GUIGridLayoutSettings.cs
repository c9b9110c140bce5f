/*
 * Holds the editable options for the grid layout and builds a GUIGridLayout through Create. Unlike
 * the column settings, it has no size alignment flags and defaults to horizontal filling.
 */
using UnityEngine;

namespace MivoDor.UI
{
	/// <summary>
	/// Defines a grid layout.
	/// </summary>
	[ORKEditorSettingInfoAttribute("Grid", "Arranges content in a grid.")]
	public class GUIGridLayoutSettings : GUIBaseLayoutSettings
	{
		[ORKEditorInfoAttribute("Grid Layout Settings", "Define how the grid layout is arranged.")]
		[ORKEditorHelpAttribute("Anchor", "Select the anchor for placing the content within the available bounds.", "")]
		public TextAnchor anchor = TextAnchor.UpperLeft;

		[ORKEditorHelpAttribute("Padding", "The padding added at the borders of the available bounds " +
			"- left (x), top (y), right (z) and bottom (w).", "")]
		public Vector4 padding = new Vector4(0, 0);

		/// <summary>
		/// Passed to every row or column when sizing and placing.
		/// </summary>
		[ORKEditorHelpAttribute("Spacing", "The space between added content.\n" +
			"X = horizontal space\n" +
			"Y = vertical space", "")]
		public Vector2 spacing = new Vector2(0, 0);

		[ORKEditorInfoAttribute(separator = true)]
		[ORKEditorHelpAttribute("Filling", "Defines how the content will be filled into the grid layout.\n" +
			"Either 'Vertical' or 'Horizontal'.", "")]
		public ColumnFill filling = ColumnFill.Horizontal;
		/// <summary>
		/// ContentChanged starts a new row or column each time the current one reaches this count.
		/// </summary>
		[ORKEditorHelpAttribute("Fill Count", "Define the number of content per column/row.\n" +
			"Vertical: The number of content per column.\n" +
			"Horizontal: The number of content per row.", "")]
		[ORKEditorLimitAttribute(1)]
		public int fillCount = 10;

		/// <summary>
		/// In GUIGridLayout this reverses the items inside each row or column regardless of
		/// filling, and with horizontal filling it also right-aligns the rows.
		/// </summary>
		[ORKEditorHelpAttribute("Invert Horizontal", "Horizontal filling of a row will be reversed.", "")]
		public bool invertHorizontal = false;
		/// <summary>
		/// Reverses the order of the rows or columns, and with vertical filling it also
		/// bottom-aligns the columns.
		/// </summary>
		[ORKEditorHelpAttribute("Invert Vertical", "Vertical filling of a column will be reversed.", "")]
		public bool invertVertical = false;

		[ORKEditorHelpAttribute("Content Anchor", "Select the anchor for placing content in " +
			"relation to other content in the same row/column.", "")]
		[ORKEditorInfoAttribute(endFoldout = true)]
		public TextAnchor contentAnchor = TextAnchor.UpperLeft;

		public GUIGridLayoutSettings()
		{
		}

		public override GUIBaseLayout Create(Rect bounds)
		{
			return new GUIGridLayout(this, bounds);
		}
	}
}
