using MivoDor;
using MivoDor.UI;
using System.Collections.Generic;
using UnityEngine;

namespace MivoDor.UI
{
	/// <summary>
	/// Project: ORK Framework<br />
	/// Namespace: MivoDor.UI<br />
	/// Class: QuestTaskRequirementHUD<br />
	/// <br />
	/// Quest HUD settings for a task requirement.
	/// </summary>
	public class QuestTaskRequirementHUD: BaseData
	{
		/// <summary>
		/// Available display types.
		/// </summary>
		public enum Type
		{
			/// <summary>
			/// Text.
			/// </summary>
			Text,
			/// <summary>
			/// Bar.
			/// </summary>
			Bar,
		}
		
		/// <summary>
		/// Type
		/// </summary>
		[ORKEditorHelp("Type",
				"Select what will be displayed:"
				+ "\n- Text: A text displaying information about the requirement."
				+ "\n- Bar: A value bar representing the requirement's quantity.",
			"")]
		public Type type = Type.Text;
		
		/// <summary>
		/// Requirement Text
		/// </summary>
		[ORKEditorHelp("Requirement Text",
				"The text that will be used to display a finish requirement."
				+ "\nThis text will be added for each finish requirement (items and enemy kills) of a task.", "")]
		[ORKEditorInfo(isTextArea=true, separator=true, labelText="Requirement Text",
			label=new string[]{"%n = name, %sn = short name, %d = description, %i = icon",
				"%m = needed quantity, % = quantity"})]
		[ORKEditorArray(ORKDataType.String)]
		[ORKEditorLayout("type", Type.Text)]
		public string[] taskReqText = ArrayHelper.CreateArray<string>(ORK.Languages.Count, "%n %/%m");
		
		/// <summary>
		/// Line Spacing
		/// </summary>
		[ORKEditorHelp("Line Spacing", "The space between text lines.", "")]
		[ORKEditorInfo("Text Formatting", "Define the appearance of the text, e.g. alignment, text/shadow color,"
				+ " font size/style.", "")]
		public float lineSpacing = 10f;
		/// <summary>
		/// Text Alignment
		/// </summary>
		[ORKEditorHelp("Text Alignment", "Select how the text will be aligned horizontally.", "")]
		[ORKEditorInfo(isEnumToolbar=true, toolbarWidth=75)]
		public TextAlignment alignment = TextAlignment.Left;
		/// <summary>
		/// Line Alignment
		/// </summary>
		[ORKEditorHelp("Line Alignment",
				"Select how text lines will be aligned vertically."
				+ "\nThis is used to align text lines consisting of labels with different heights"
					+ " (e.g. text and icons).", "")]
		[ORKEditorInfo(isEnumToolbar=true, toolbarWidth=75)]
		public VerticalTextAlignment vAlignment = VerticalTextAlignment.Bottom;
		
		/// <summary>
		/// Text Font Size
		/// </summary>
		[ORKEditorInfo(separator=true, endFoldout=true)]
		[ORKEditorLayout(endCheckGroup=true)]
		public TextFormatSetting textFormat = TextFormatSetting.Default;
		
		/// <summary>
		/// Bar bounds
		/// </summary>
		[ORKEditorHelp("Bar Bounds",
				"Define the bounds of the value bar."
				+ "\nThe bounds are within the requirement's bounds, i.e. X=0, Y=0 is at the upper left corner"
					+ " of the requirement.",
			"")]
		[ORKEditorLayout("type", Type.Bar)]
		public Rect barBounds = new Rect(0, 0, 100, 10);
		
		/// <summary>
		/// Value bar
		/// </summary>
		[ORKEditorInfo(separator=true)]
		[ORKEditorLayout(endCheckGroup=true, autoInit=true)]
		public ValueBar bar;
		
		/// <summary>
		/// Creates a new QuestTaskRequirementHUD instance.
		/// </summary>
		public QuestTaskRequirementHUD()
		{
		}
		
		/// <summary>
		/// Creates the labels using this data.
		/// </summary>
		/// <param name="label">Label list.</param>
		/// <param name="box">The used GUI box.</param>
		/// <param name="content">The target quest.</param>
		/// <param name="count">The count of the finish requirement.</param>
		/// <param name="maxCount">The max count of the finish requirement</param>
		/// <param name="bounds">The bounds of the quest's HUD.</param>
		public void CreateLabels(ref List<BaseLabel> label, GUIBox box,
			IContentSimple content, int count, int maxCount, Rect bounds)
		{
			// Only the text and bar types create labels; with the bar type, the bar field must be
			// set.
			if(Type.Text == this.type)
			{
				IShortcut shortcut = content as IShortcut;
				// "%" is replaced last, because replacing it earlier would break "%n", "%sn",
				// "%d", "%i" and "%m".
				label.AddRange(new MultiContent(
					TextHelper.ReplaceSpecials(this.taskReqText[ORK.Game.Language]
						.Replace("%n", content.GetName()).Replace("%sn", content.GetShortName())
						.Replace("%d", content.GetDescription()).Replace("%i", content.GetIconTextCode())
						.Replace("%m", shortcut != null
							? shortcut.FormatQuantity(maxCount) : ORK.TextDisplaySettings.numberFormatting.FormatInt(maxCount))
						.Replace("%", shortcut != null
							? shortcut.FormatQuantity(count) : ORK.TextDisplaySettings.numberFormatting.FormatInt(count))),
					null, null,
					bounds,
					lineSpacing, this.alignment, this.vAlignment, BoxHeightAdjustment.Auto, false, (TextFormat)this.textFormat,
					box.IconSize).label);
			}
			else if(Type.Bar == this.type)
			{
				// The bar bounds are relative to the requirement, e.g. bounds at (200, 40) with
				// bar bounds (0, 20) put the bar at (200, 60).
				this.bar.Create(ref label, new Rect(bounds.x + this.barBounds.x, bounds.y + this.barBounds.y,
					this.barBounds.width, this.barBounds.height), count, count, 0, maxCount);
			}
		}
	}
}
