using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// The text format settings: font, colors, shadow and outline.
	/// </summary>
	public class TextFormatSetting : BaseData
	{
		[ORKEditorHelp("Font", "Select the font used to display the text.\n" +
			"If no font is selected, the default font is used.", "")]
		public AssetSource<Font> font = new AssetSource<Font>();

		[ORKEditorHelp("Font Size", "The size of the font.", "")]
		public int fontSize = 14;

		[ORKEditorHelp("Font Style", "The style of the font.", "")]
		public FontStyle fontStyle = FontStyle.Normal;

		[ORKEditorHelp("Text Color", "Select the color of the text.", "")]
		[ORKEditorInfo(ORKDataType.Colors, separator = true)]
		public int colorID = 0;

		[ORKEditorHelp("Show Shadow", "The text has a shadow.", "")]
		public bool showShadow = false;

		[ORKEditorHelp("Shadow Color", "Select the color of the shadow.", "")]
		[ORKEditorInfo(ORKDataType.Colors)]
		[ORKEditorLayout("showShadow", true)]
		public int shadowColorID = 0;

		[ORKEditorHelp("Shadow Offset", "The offset of the shadow to the text.", "")]
		[ORKEditorLayout(endCheckGroup = true)]
		public Vector2 shadowOffset = new Vector2(1, 1);

		[ORKEditorHelp("Show Outline", "The text has an outline.", "")]
		public bool showOutline = false;

		[ORKEditorHelp("Outline Color", "Select the color of the outline.", "")]
		[ORKEditorInfo(ORKDataType.Colors)]
		[ORKEditorLayout("showOutline", true)]
		public int outlineColorID = 0;

		[ORKEditorHelp("Outline Offset", "The offset of the outline to the text.", "")]
		[ORKEditorLayout(endCheckGroup = true)]
		public Vector2 outlineOffset = new Vector2(1, 1);

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.TextFormatSetting"/> class.
		/// </summary>
		public TextFormatSetting()
		{
		}

		/// <summary>
		/// Gets a new text format setting with the default values.
		/// </summary>
		public static TextFormatSetting Default
		{
			get
			{
				return new TextFormatSetting();
			}
		}

		/// <summary>
		/// Sets font, size, style and color of a GUI style.
		/// </summary>
		/// <param name="style">The GUI style.</param>
		public void SetTextStyle(GUIStyle style)
		{
			TextFormat format = this;
			if(format.font != null)
			{
				style.font = format.font;
			}
			style.fontSize = this.fontSize;
			style.fontStyle = this.fontStyle;
			style.normal.textColor = format.GetTextColor();
		}

		/// <summary>
		/// Gets the text format of the settings.
		/// </summary>
		/// <param name="setting">The settings.</param>
		public static implicit operator TextFormat(TextFormatSetting setting)
		{
			TextFormat format = new TextFormat();
			if(setting != null)
			{
				format.font = setting.font;
				format.fontSize = setting.fontSize;
				format.fontStyle = setting.fontStyle;
				format.colorID = setting.colorID;
				format.showShadow = setting.showShadow;
				format.shadowColorID = setting.shadowColorID;
				format.shadowOffset = setting.shadowOffset;
				format.showOutline = setting.showOutline;
				format.outlineColorID = setting.outlineColorID;
				format.outlineOffset = setting.outlineOffset;
			}
			else
			{
				format.fontSize = 14;
			}
			return format;
		}
	}
}
