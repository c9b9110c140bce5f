using UnityEngine;
using MivoDor;

namespace MivoDor.Display {
		/// <summary>
		/// A ButtonValueInput class, handls a simple button for input.
		/// </summary>
	public class ButtonValueInput : BaseValueInput {
		/// <summary>
		/// ButtonValueInput
		/// </summary>
		/// <param name="fieldName">Name of the field</param>
		public ButtonValueInput(string fieldName) {
			this.fieldName = fieldName;
		}
		
		/// <summary>
		/// Creates the field.
		/// </summary>
		/// <param name="box">GUI Box.</param>
		/// <param name="textBounds">Text bounds.</param>
		/// <param name="contentHeight">Content height.</param>
		/// <param name="maxXPos">Max X position.</param>
		public override void CreateField(GUIBox box, ref Rect textBounds, ref float contentHeight, ref float maxXPos) {
			float height = 0.0f;
			if(ORK.GUI.IsNewUI) {
				// Height comes from the field name, or from the placeholder "Field" when the name
				// is empty, so an unnamed button keeps one line of height.
				height = UIHelper.CalculateTextSize((this.fieldName != "") ? this.fieldName : "Field",
				                                    box.Settings.textFormat).y;
				// New UI buttons add their top and bottom padding to the text height.
				height += box.Settings.buttonSettings.padding.y + box.Settings.buttonSettings.padding.w;
			}
			else {
				GUIStyle buttonStyle = new GUIStyle("label");
				if(box.Settings.textFormat.font != null) {
					buttonStyle.font = box.Settings.textFormat.font;
				}
				else {
					// Without a box font the legacy measurement falls back to the new UI default
					// font.
					buttonStyle.font = ORK.MenuSettings.newUI.defaultFont;
				}
				buttonStyle.fontSize = box.Settings.textFormat.fontSize;
				buttonStyle.fontStyle = box.Settings.textFormat.fontStyle;
				height = buttonStyle.CalcSize(new GUIContent((this.fieldName != "")
				                                             ? this.fieldName : "Field")).y;
			}
			// Line spacing only separates this field from content above it, not from the top of
			// the box.
			if(contentHeight > 0) {
				contentHeight += box.Settings.lineSpacing;
			}
			if(this.addEmptyLine) {
				// An optional empty line of the same height is kept above the button.
				contentHeight += height + box.Settings.lineSpacing;
			}
			textBounds.y = contentHeight;
			this.bounds = new Rect(0, contentHeight, textBounds.width, 0);
			this.fieldRect = new Rect(0, contentHeight, textBounds.width, height);
			contentHeight += this.fieldRect.height;
			this.bounds.height = this.fieldRect.height;
			// Widens the reported x extent only if this field starts further right.
			if(maxXPos < this.fieldRect.x) {
				maxXPos = this.fieldRect.x;
			}
		}
		
		/// <summary>
		/// Shows the input field.
		/// <para>Returns if something has changed.</para>
		/// </summary>
		/// <returns>The changed.</returns>
		/// <param name="box">GUI Box</param>
		/// <param name="index">ValueInput Index</param>
		/// <param name="selected">If really selected</param>
		/// <param name="textStyle">Text style</param>
		public override bool ShowField(GUIBox box, int index, bool selected, GUIStyle textStyle) {
			// Returns true only in the frame the button is clicked.
			return GUI.Button(this.fieldRect, this.fieldName);
		}
		
		/// <summary>
		/// Changes when Ok is pressed.
		/// <para>Returns if something has changed.</para>
		/// </summary>
		/// <returns>The pressed.</returns>
		public override bool OkPressed() {
			// Ok always counts as a press.
			return true;
		}
		
		/// <summary>
		/// Creates the object.
		/// </summary>
		/// <param name="index">ValueInput Index</param>
		/// <param name="box">GUI Box</param>
		/// <param name="parent">Parent object</param>
		/// <param name="callback">Button Callback</param>
		public override void CreateObject(int index, GUIBox box, GameObject parent, ButtonClick callback) {
			base.CreateObject(index, box, parent, callback);

			ChoiceContent choiceContent = new ChoiceContent(new GUIContent(this.fieldName));
			choiceContent.InitContent(this.fieldRect, box.Settings.buttonSettings, true);
			// Unlike the popup, the button passes its own index straight to the outer callback.
			this.gameObject = choiceContent.CreateObject("Button", box, 
			                                             index, box.Skins.buttonPrefab, box.Skins.buttonFadeMode, parent,
			                                             callback);
		}
	}
}
