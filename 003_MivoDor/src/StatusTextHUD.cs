using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// The text of a status HUD element and its formatting.
	/// </summary>
	public class StatusTextHUD : BaseData
	{
		[ORKEditorHelp("Text", "The text that will be displayed.", "")]
		[ORKEditorInfo(isTextArea = true)]
		[ORKEditorArray(ORKDataType.Language)]
		public string[] text = ArrayHelper.CreateArray<string>(ORK.Languages.Count, "%");

		[ORKEditorHelp("Use Object Variables", "Variable text codes use the combatant's object variables.\n" +
			"If disabled, the global variables are used.", "")]
		public bool useObjectVariables = false;

		[ORKEditorHelp("Line Spacing", "The space between text lines.", "")]
		[ORKEditorInfo("Text Formatting", "The appearance of the text.", "")]
		public float lineSpacing = 0;

		[ORKEditorHelp("Text Alignment", "Select how the text is aligned horizontally.", "")]
		public TextAlignment alignment = TextAlignment.Left;

		[ORKEditorHelp("Line Alignment", "Select how text lines are aligned vertically.", "")]
		public VerticalTextAlignment vAlignment = VerticalTextAlignment.Middle;

		[ORKEditorInfo(separator = true, endFoldout = true)]
		public TextFormatSetting textFormat = TextFormatSetting.Default;

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.StatusTextHUD"/> class.
		/// </summary>
		public StatusTextHUD()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.StatusTextHUD"/> class.
		/// </summary>
		/// <param name="text">The text in every language.</param>
		public StatusTextHUD(string text)
		{
			this.text = ArrayHelper.CreateArray<string>(ORK.Languages.Count, text);
		}
	}
}
