/*
 * Holds the editable options for the column layout: placement anchor, padding, spacing, filling
 * mode and count, inversion flags, content and column alignment, and size alignment flags. Create
 * builds the matching GUIColumnLayout.
 */
using UnityEngine;

namespace MivoDor.UI
{
	/// <summary>
	/// Defines a column layout.
	/// </summary>
	[ORKEditorSettingInfoAttribute("Column", "Arranges content in columns.")]
	public class GUIColumnLayoutSettings : GUIBaseLayoutSettings
	{
		[ORKEditorInfoAttribute("Column Layout Settings", "Define how the column layout is arranged.")]
		[ORKEditorHelpAttribute("Anchor", "Select the anchor for placing the content within the available bounds.", "")]
		public TextAnchor anchor = TextAnchor.UpperLeft;

		[ORKEditorHelpAttribute("Padding", "The padding added at the borders of the available bounds " +
			"- left (x), top (y), right (z) and bottom (w).", "")]
		public Vector4 padding = new Vector4(0, 0);

		/// <summary>
		/// Passed as a whole to each column's UpdateSizes and UpdatePlacement, which decide how x
		/// and y are applied.
		/// </summary>
		[ORKEditorHelpAttribute("Spacing", "The space between added content.\n" +
			"X = horizontal space\n" +
			"Y = vertical space", "")]
		public Vector2 spacing = new Vector2(0, 0);

		[ORKEditorInfoAttribute(separator = true)]
		[ORKEditorHelpAttribute("Filling", "Defines how the content will be filled into the column layout.\n" +
			"Either 'Vertical' or 'Horizontal'.", "")]
		public ColumnFill filling = ColumnFill.Vertical;
		/// <summary>
		/// ContentChanged compares against this value: with vertical filling it caps each column,
		/// and with horizontal filling it is the number of columns the items are dealt over.
		/// </summary>
		[ORKEditorHelpAttribute("Fill Count", "Define the number of content per column/row.\n" +
			"Vertical: The number of content per column.\n" +
			"Horizontal: The number of content per row.", "")]
		[ORKEditorLimitAttribute(1)]
		public int fillCount = 10;

		/// <summary>
		/// In GUIColumnLayout this reverses the order of the columns, while invertVertical reverses
		/// the items within each column.
		/// </summary>
		[ORKEditorHelpAttribute("Invert Horizontal", "Horizontal filling of a row will be reversed.", "")]
		public bool invertHorizontal = false;
		[ORKEditorHelpAttribute("Invert Vertical", "Vertical filling of a column will be reversed.", "")]
		public bool invertVertical = false;

		[ORKEditorInfoAttribute( separator = true)]
		[ORKEditorHelpAttribute("Content Anchor", "Select the anchor for placing content in " +
			"relation to other content in the same column.", "")]
		public TextAnchor contentAnchor = TextAnchor.UpperLeft;

		[ORKEditorHelpAttribute("Column Alignment", "Select how columns of content will be aligned.\n" +
			"Columns will be aligned using the column with the highest height.", "")]
		public VerticalTextAlignment columnAlignment = VerticalTextAlignment.Top;

		/// <summary>
		/// Also controls whether maxSize.y is measured, and is passed on to each column's sizing
		/// and placement.
		/// </summary>
		[ORKEditorHelpAttribute("Align Row Height", "The height of all rows will be aligned to the highest row height.", "")]
		public bool alignRowHeight = false;
		/// <summary>
		/// Controls whether maxSize.x is measured from the widest content; when false, the columns
		/// are given a zero maxSize.x.
		/// </summary>
		[ORKEditorHelpAttribute("Align Column Width", "The width of all columns will be aligned to the highest column width.", "")]
		[ORKEditorInfoAttribute(endFoldout = true)]
		public bool alignColumnWidth = false;

		public GUIColumnLayoutSettings()
		{
		}

		public override GUIBaseLayout Create(Rect bounds)
		{
			return new GUIColumnLayout(this, bounds);
		}
	}
}
