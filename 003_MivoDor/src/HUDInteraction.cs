using System.Collections.Generic;
using UnityEngine;
using MivoDor.Behaviours;
using MivoDor.UI;

namespace MivoDor
{
	/// <summary>
	/// An element of an interaction HUD: a text about an available interaction.
	/// </summary>
	public class HUDInteraction : HUDElement
	{
		[ORKEditorHelp("Text", "The text that will be displayed.\n%n = name of the interaction's game object", "")]
		[ORKEditorInfo(separator = true, isTextArea = true)]
		[ORKEditorArray(ORKDataType.Language)]
		public string[] text = ArrayHelper.CreateArray<string>(ORK.Languages.Count, "%n");

		[ORKEditorHelp("Line Spacing", "The space between text lines.", "")]
		[ORKEditorInfo("Text Formatting", "The appearance of the text.", "")]
		public float lineSpacing = 0;

		[ORKEditorHelp("Text Alignment", "Select how the text is aligned horizontally.", "")]
		public TextAlignment alignment = TextAlignment.Left;

		[ORKEditorHelp("Line Alignment", "Select how text lines are aligned vertically.", "")]
		public VerticalTextAlignment vAlignment = VerticalTextAlignment.Top;

		[ORKEditorInfo(separator = true, endFoldout = true)]
		public TextFormatSetting textFormat = TextFormatSetting.Default;

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.HUDInteraction"/> class.
		/// </summary>
		public HUDInteraction()
		{
		}

		/// <summary>
		/// Creates the labels of a text.
		/// </summary>
		/// <returns>The labels.</returns>
		/// <param name="box">The GUI box.</param>
		/// <param name="text">The text.</param>
		/// <param name="bounds">The bounds.</param>
		private List<BaseLabel> CreateText(GUIBox box, string text, Rect bounds)
		{
			return new MultiContent(TextHelper.ReplaceSpecials(text), null, null, bounds, this.lineSpacing,
				this.alignment, this.vAlignment, BoxHeightAdjustment.Auto, false, this.textFormat, box.IconSize).label;
		}

		/// <summary>
		/// Creates the labels of the element for an interaction.
		/// </summary>
		/// <param name="box">The GUI box.</param>
		/// <param name="label">The created labels.</param>
		/// <param name="bounds">The bounds of the element.</param>
		/// <param name="interaction">The interaction, or null.</param>
		public void CreateLabels(GUIBox box, out List<BaseLabel> label, Rect bounds, BaseInteraction interaction)
		{
			label = this.CreateText(box, this.text[ORK.Game.Language].Replace("%n",
				interaction != null ? interaction.gameObject.name : ""), bounds);
		}

		/// <summary>
		/// Creates the labels of the element for an interaction in the editor.
		/// </summary>
		/// <param name="box">The GUI box.</param>
		/// <param name="label">The created labels.</param>
		/// <param name="bounds">The bounds of the element.</param>
		/// <param name="interaction">The interaction, or null.</param>
		public void CreateLabelsEditor(GUIBox box, out List<BaseLabel> label, Rect bounds, BaseInteraction interaction)
		{
			this.CreateLabels(box, out label, bounds, interaction);
		}
	}
}
