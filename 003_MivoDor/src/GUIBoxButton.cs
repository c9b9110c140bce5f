/*
 * Describes one button of a GUI box and builds its runtime choice content. SetData loads the
 * stored fields, then upgrades the button content from a "content" array when the data has one.
 * GetButton creates the content and sizes it in local space from the bounds. It then moves a copy
 * of the bounds by the box size and anchor before applying them.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MivoDor
{
	public class GUIBoxButton : BaseData
	{
		[ORKEditorHelpAttribute("Position (Anchor)", "The position of the buttons in the GUI box.", "")]
		public TextAnchor anchor = TextAnchor.LowerRight;
		[ORKEditorHelpAttribute("Bounds", "The bounds of the button.\nX=0, Y=0 is at the selected position of the GUI box.", "")]
		public Rect bounds = new Rect(-150, 30, 150, 30);

		[ORKEditorInfoAttribute("Button Settings",
			"Define the settings (padding, alignment, etc.) of this button.", "",
			endFoldout = true, foldoutDefault = false)]
		public ButtonSettings settings = new ButtonSettings();

		[ORKEditorInfoAttribute(separator = true, labelText = "Button Content")]
		public ContentButton content = new ContentButton();


		public GUIBoxButton()
		{
			
		}

		public GUIBoxButton(Rect b, string n)
		{
			this.bounds = b;
			// Every entry in the content's button array gets the same name n.
			for(int i = 0; i < this.content.button.Length; i++)
			{
				this.content.button[i].name = n;
			}
		}


		public override void SetData(DataObject data)
		{
			base.SetData(data);

			// This runs only when the data holds a "content" array of data objects; otherwise the
			// content stays as base.SetData left it.
			if(data.ContainsArray<DataObject>("content"))
			{
				this.content.DataUpgrade(data.GetFileArray("content"));
			}
		}


		/// <summary>
		/// Gets the button as a choice content.
		/// </summary>
		/// <returns>The button.</returns>
		/// <param name="box">ORK GUI box.</param>
		public ChoiceContent GetButton(GUIBox box)
		{
			ChoiceContent content = this.content.GetChoiceContent();

			// iconsize
			if(content.IconSize==null)
			{
				// The box's icon size is a fallback, used only when the content sets none.
				content.IconSize = box.IconSize;
			}

			// init the content
			content.InitContent(box, new Rect(0, 0, this.bounds.width, this.bounds.height), this.settings, true);

			// set bounds
			Rect bounds = this.bounds;
			// Rect is a struct, so only this local copy is anchored and the stored bounds stay
			// unchanged for later calls.
			GUIHelper.GetRectAnchor(ref bounds, box.bounds.width, box.bounds.height, this.anchor);
			content.SetBounds(bounds);

			// vertical alignment
			// #button does currently not support getting vertical text
			content.AdjustVerticalContentPosition(
				VerticalTextAlignment.None, false, VerticalTextAlignment.None, this.settings);

			return content;
		}
	}
}
