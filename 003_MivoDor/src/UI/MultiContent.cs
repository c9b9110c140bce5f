using System.Collections.Generic;
using UnityEngine;

namespace MivoDor.UI
{
	/// <summary>
	/// A text with icons, split into labels: one text label for each line.
	/// </summary>
	public class MultiContent
	{
		/// <summary>
		/// The labels of the content.
		/// </summary>
		public List<BaseLabel> label = new List<BaseLabel>();

		/// <summary>
		/// The bounds of all labels.
		/// </summary>
		public Rect bounds = new Rect();

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.UI.MultiContent"/> class.
		/// </summary>
		/// <param name="text">The text.</param>
		/// <param name="startIcon">An icon placed before the text.</param>
		/// <param name="contentIcon">An icon placed before the text, after the start icon.</param>
		/// <param name="textBounds">The bounds the text is placed in.</param>
		/// <param name="lineSpacing">The space between lines.</param>
		/// <param name="alignment">The horizontal alignment of the lines.</param>
		/// <param name="vAlignment">The vertical alignment of the text.</param>
		/// <param name="heightAdjustment">How the height follows the text.</param>
		/// <param name="oneline">All text is placed in one line.</param>
		/// <param name="textFormat">The text format.</param>
		/// <param name="iconSize">The size of the icons.</param>
		public MultiContent(string text, Texture startIcon, Texture contentIcon, Rect textBounds,
			float lineSpacing, TextAlignment alignment, VerticalTextAlignment vAlignment,
			BoxHeightAdjustment heightAdjustment, bool oneline, TextFormat textFormat, IconSizeSetting iconSize) :
			this(text, startIcon, contentIcon, textBounds, lineSpacing, alignment, vAlignment,
				heightAdjustment, oneline, textFormat, iconSize, 1, 0)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.UI.MultiContent"/> class, placing the
		/// lines in columns.
		/// </summary>
		/// <param name="text">The text.</param>
		/// <param name="startIcon">An icon placed before the text.</param>
		/// <param name="contentIcon">An icon placed before the text, after the start icon.</param>
		/// <param name="textBounds">The bounds the text is placed in.</param>
		/// <param name="lineSpacing">The space between lines.</param>
		/// <param name="alignment">The horizontal alignment of the lines.</param>
		/// <param name="vAlignment">The vertical alignment of the text.</param>
		/// <param name="heightAdjustment">How the height follows the text.</param>
		/// <param name="oneline">All text is placed in one line.</param>
		/// <param name="textFormat">The text format.</param>
		/// <param name="iconSize">The size of the icons.</param>
		/// <param name="columns">The number of columns.</param>
		/// <param name="columnSpacing">The space between columns.</param>
		public MultiContent(string text, Texture startIcon, Texture contentIcon, Rect textBounds,
			float lineSpacing, TextAlignment alignment, VerticalTextAlignment vAlignment,
			BoxHeightAdjustment heightAdjustment, bool oneline, TextFormat textFormat, IconSizeSetting iconSize,
			int columns, float columnSpacing)
		{
			if(text == null)
			{
				text = "";
			}
			// no in-text format is applied here, so its reset and restore codes (e.g. #!all) are dropped
			text = System.Text.RegularExpressions.Regex.Replace(text,
				"#[!<](all|color|shadow|size|style|valignment|alignment)?", "");
			if(oneline)
			{
				text = text.Replace("\n", " ");
			}
			if(columns < 1)
			{
				columns = 1;
			}
			GUIStyle style = new GUIStyle();
			style.fontSize = textFormat.fontSize;
			style.fontStyle = textFormat.fontStyle;
			float lineHeight = style.lineHeight;
			float columnWidth = (textBounds.width - columnSpacing * (columns - 1)) / columns;

			// icons at the start of the first line
			float xStart = 0;
			float iconHeight = 0;
			Texture[] icons = new Texture[] { startIcon, contentIcon };
			for(int i = 0; i < icons.Length; i++)
			{
				if(icons[i] != null)
				{
					float yPos = textBounds.y;
					float xPos = textBounds.x + xStart;
					MultiContentIcon icon = iconSize != null ? iconSize.GetIcon(icons[i]) : new MultiContentIcon(icons[i]);
					ImageLabel image = icon.CreateLabel(ref xPos, ref yPos);
					this.label.Add(image);
					xStart = xPos - textBounds.x;
					iconHeight = Mathf.Max(iconHeight, image.bounds.height);
				}
			}

			// split into lines that fit the column width
			List<string> lines = new List<string>();
			string[] paragraphs = text.Split('\n');
			for(int i = 0; i < paragraphs.Length; i++)
			{
				string line = "";
				string[] words = paragraphs[i].Split(' ');
				for(int j = 0; j < words.Length; j++)
				{
					string test = line.Length > 0 ? line + " " + words[j] : words[j];
					float width = style.CalcSize(new GUIContent(test)).x + (lines.Count == 0 ? xStart : 0);
					if(line.Length > 0 && width > columnWidth && !oneline)
					{
						lines.Add(line);
						line = words[j];
					}
					else
					{
						line = test;
					}
				}
				lines.Add(line);
			}
			if(text.Length == 0)
			{
				lines.Clear();
			}

			// place the lines, filling the columns one after the other
			int linesPerColumn = Mathf.CeilToInt(lines.Count / (float)columns);
			float height = iconHeight;
			for(int i = 0; i < lines.Count; i++)
			{
				int column = linesPerColumn > 0 ? i / linesPerColumn : 0;
				int row = linesPerColumn > 0 ? i % linesPerColumn : i;
				float offset = (i == 0) ? xStart : 0;
				float width = style.CalcSize(new GUIContent(lines[i])).x;
				float x = textBounds.x + column * (columnWidth + columnSpacing) + offset +
					GUIHelper.GetAlignment(columnWidth - offset - width, alignment);
				float y = textBounds.y + row * (lineHeight + lineSpacing);
				this.label.Add(new TextLabel(lines[i], new Rect(x, y, width, lineHeight), textFormat));
				height = Mathf.Max(height, (row + 1) * lineHeight + row * lineSpacing);
			}

			this.bounds = new Rect(textBounds.x, textBounds.y, textBounds.width,
				BoxHeightAdjustment.Fix == heightAdjustment ? textBounds.height : height);
			// vertical alignment in the free height of the bounds
			if(BoxHeightAdjustment.Auto != heightAdjustment && height < textBounds.height)
			{
				float yAdd = GUIHelper.GetAlignment(textBounds.height - height, vAlignment);
				for(int i = 0; i < this.label.Count; i++)
				{
					this.label[i].ChangeY(yAdd);
				}
			}
		}

		/// <summary>
		/// Moves the content and its labels.
		/// </summary>
		/// <param name="xAdd">The value added to the x position.</param>
		/// <param name="yAdd">The value added to the y position.</param>
		public void ChangePosition(float xAdd, float yAdd)
		{
			this.bounds.x += xAdd;
			this.bounds.y += yAdd;
			for(int i = 0; i < this.label.Count; i++)
			{
				this.label[i].ChangeX(xAdd);
				this.label[i].ChangeY(yAdd);
			}
		}
	}
}
