using System.Collections.Generic;
using UnityEngine;
using MivoDor.UI;

namespace MivoDor
{
	/// <summary>
	/// A text element of an information HUD.
	/// </summary>
	public class HUDText : HUDElement
	{
		[ORKEditorHelp("Text", "The text that will be displayed.", "")]
		[ORKEditorInfo(separator = true, isTextArea = true)]
		[ORKEditorArray(ORKDataType.Language)]
		public string[] text = ArrayHelper.CreateArray<string>(ORK.Languages.Count, "");

		[ORKEditorHelp("Line Spacing", "The space between text lines.", "")]
		[ORKEditorInfo("Text Formatting", "The appearance of the text.", "")]
		public float lineSpacing = 0;

		[ORKEditorHelp("Text Alignment", "Select how the text is aligned horizontally.", "")]
		public TextAlignment alignment = TextAlignment.Left;

		[ORKEditorHelp("Line Alignment", "Select how text lines are aligned vertically.", "")]
		public VerticalTextAlignment vAlignment = VerticalTextAlignment.Top;

		[ORKEditorInfo(separator = true, endFoldout = true)]
		public TextFormatSetting textFormat = TextFormatSetting.Default;

		[ORKEditorArray(false, "Add Click Action", "Adds a click action to this HUD element.", "",
			"Remove", "Removes this click action.", "", isCopy = true, isMove = true, foldout = true,
			foldoutText = new string[] {"Click Action", "Define what happens when the HUD element is clicked.", ""})]
		public HUDClickAction[] clickAction = new HUDClickAction[0];

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.HUDText"/> class.
		/// </summary>
		public HUDText()
		{
		}

		/// <summary>
		/// Creates the labels of a text.
		/// </summary>
		/// <returns>The labels.</returns>
		/// <param name="box">The GUI box.</param>
		/// <param name="text">The text.</param>
		/// <param name="bounds">The bounds.</param>
		protected List<BaseLabel> CreateText(GUIBox box, string text, Rect bounds)
		{
			return new MultiContent(TextHelper.ReplaceSpecials(text), null, null, bounds, this.lineSpacing,
				this.alignment, this.vAlignment, BoxHeightAdjustment.Auto, false, this.textFormat, box.IconSize).label;
		}

		/// <summary>
		/// Creates the labels of the text.
		/// </summary>
		/// <param name="box">The GUI box.</param>
		/// <param name="label">The created labels.</param>
		/// <param name="bounds">The bounds of the element.</param>
		public override void CreateLabels(GUIBox box, out List<BaseLabel> label, Rect bounds)
		{
			label = this.CreateText(box, this.text[ORK.Game.Language], bounds);
		}

		/// <summary>
		/// Sets the flag if the text uses text codes that depend on the tooltip content.
		/// </summary>
		/// <param name="updateTooltip">Set to true if the HUD follows the tooltip.</param>
		public void CheckTextCodeUpdates(ref bool updateTooltip)
		{
			string current = this.text[ORK.Game.Language];
			if(current.Contains(TextCode.Inventory) || current.Contains(TextCode.Equipped) ||
				current.Contains(TextCode.BuyPrice) || current.Contains(TextCode.SellPrice))
			{
				updateTooltip = true;
			}
		}

		/// <summary>
		/// Checks the click actions of the element.
		/// </summary>
		/// <returns><c>true</c> if a click action used the click.</returns>
		/// <param name="combatant">The combatant.</param>
		/// <param name="position">The click position.</param>
		/// <param name="releasedAfter">The time the button was held.</param>
		/// <param name="clickConsumed">Set to true if the click must not be used by others.</param>
		public override bool CheckClick(Combatant combatant, Vector2 position, float releasedAfter, ref bool clickConsumed)
		{
			bool result = false;
			for(int i = 0; i < this.clickAction.Length; i++)
			{
				if(this.clickAction[i].CheckClick(combatant, releasedAfter, ref clickConsumed))
				{
					if(clickConsumed)
					{
						return true;
					}
					result = true;
				}
			}
			return result;
		}
	}
}
