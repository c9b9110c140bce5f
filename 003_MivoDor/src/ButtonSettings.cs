using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// The settings of a GUI box button: padding, text alignment and whether the button is drawn.
	/// </summary>
	public class ButtonSettings : BaseData
	{
		[ORKEditorHelp("Show Button", "The button background is displayed.\n" +
			"If disabled, only the content of the button is displayed.", "")]
		public bool showButton = true;

		[ORKEditorHelp("Padding", "The padding of the button content (left, top, right, bottom).", "")]
		public Vector4 padding = new Vector4(5, 5, 5, 5);

		[ORKEditorHelp("Text Alignment", "The horizontal alignment of the button content.", "")]
		public TextAlignment alignment = TextAlignment.Left;

		[ORKEditorHelp("Vertical Alignment", "The vertical alignment of the button content.", "")]
		public VerticalTextAlignment vAlignment = VerticalTextAlignment.Middle;

		[ORKEditorHelp("Line Spacing", "The space between text lines.", "")]
		public float lineSpacing = 0;

		[ORKEditorInfo("Text Format", "The format of the button text.", "", endFoldout = true)]
		public TextFormatSetting textFormat = TextFormatSetting.Default;

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.ButtonSettings"/> class.
		/// </summary>
		public ButtonSettings()
		{
		}
	}
}
