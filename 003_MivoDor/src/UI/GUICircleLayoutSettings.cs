/*
 * Stores the editable options for arranging GUI content on a circle. It adds an anchor, padding,
 * radius, arc, offsets, a content anchor and an order flag to the move options inherited from
 * GUIBaseLayoutSettings, and Create turns them into a working layout.
 */
using UnityEngine;

namespace MivoDor.UI
{
	/// <summary>
	/// Defines a circle layout.
	/// </summary>
	[ORKEditorSettingInfoAttribute("Circle", "Arranges content by placing it in a circle.")]
	public class GUICircleLayoutSettings : GUIBaseLayoutSettings
	{
		[ORKEditorInfoAttribute("Circle Layout Settings", "Define how the circle layout is arranged.")]
		[ORKEditorHelpAttribute("Anchor", "Select the anchor for placing the content within the available bounds.\n" +
			"The anchor defines the center of the circle, e.g. 'Middle Center' will place the center of the circle in the center of the available bounds.", "")]
		public TextAnchor anchor = TextAnchor.UpperLeft;
		/// <summary>
		/// The two-argument Vector4 constructor leaves z and w at zero, so all four paddings start
		/// at zero.
		/// </summary>
		[ORKEditorHelpAttribute("Padding", "The padding added at the borders of the available bounds " +
			"- left (x), top (y), right (z) and bottom (w).", "")]
		public Vector4 padding = new Vector4(0, 0);

		[ORKEditorInfoAttribute(separator = true)]
		[ORKEditorHelpAttribute("Circle Radius", "Define the radius of the circle.", "")]
		[ORKEditorLimitAttribute(0.0f)]
		public float radius = 100;
		/// <summary>
		/// The limit attribute is given a range of 1 to 360 for this value.
		/// </summary>
		[ORKEditorHelpAttribute("Circle Degree", "Define the degree of the circle that will be used.\n" +
			"360 is a full circle, 180 is a half circle, etc.", "")]
		[ORKEditorLimitAttribute(1.0f, 360.0f)]
		public float degree = 360;
		[ORKEditorHelpAttribute("First Content Offset", "The offset in degrees the first content will be placed at on the circle.\n" +
			"The offset will be added clockwise to the top point of the circle, i.e. 0 will be at the top, 90 will be at the right side, 180 will be at the bottom and 270 will be at the left side.", "")]
		[ORKEditorInfoAttribute(separator = true)]
		[ORKEditorLimitAttribute(0.0f, 360.0f)]
		public float firstOffset = 0.0f;
		/// <summary>
		/// The layout attribute on fixedOffset names this field with true, which ties that field to
		/// this flag being on.
		/// </summary>
		[ORKEditorHelpAttribute("Use Fixed Offset", "Use a fixed offset between content.\n" +
			"If disabled, the offset between content is determined by the number of content and the 'Circle Degree'.", "")]
		public bool useFixedOffset = false;
		[ORKEditorHelpAttribute("Fixed Offset", "The offset in degrees between content.", "")]
		[ORKEditorInfoAttribute(indent = true)]
		[ORKEditorLayoutAttribute("useFixedOffset", true, endCheckGroup = true)]
		public float fixedOffset = 30.0f;

		/// <summary>
		/// Defaults to MiddleCenter, unlike the upper-left default of the anchor field above.
		/// </summary>
		[ORKEditorHelpAttribute("Content Anchor", "Select the anchor for placing content in relation to its position on the circle.\n" +
			"This defines which corner of the content will be placed on its circle position.", "")]
		[ORKEditorInfoAttribute(separator = true)]
		public TextAnchor contentAnchor = TextAnchor.MiddleCenter;

		[ORKEditorHelpAttribute("Invert", "The list will be reversed.", "")]
		[ORKEditorInfoAttribute(endFoldout = true)]
		public bool invert = false;

		public GUICircleLayoutSettings()
		{
		}

		/// <summary>
		/// Each call returns a new GUICircleLayout, passing this settings object (a class, so by
		/// reference) together with the raw bounds.
		/// </summary>
		public override GUIBaseLayout Create(Rect bounds)
		{
			return new GUICircleLayout(this, bounds);
		}
	}
}
