/*
 * An integer slider field that keeps its value between min and max and can be shown two ways:
 * drawn each frame with immediate-mode GUI in ShowField, or built as canvas objects in
 * CreateObject and read back in UpdateObjectInput. The constructor clamps the value and works out
 * a step size. CreateField then lays out fieldRect (the slider) and valueRect (the number label)
 * inside the box. ShowField and CreateObject both place things using these rects, so CreateField
 * has to run first. HorizontalChange moves the value by the step and copies it to the canvas
 * slider when there is one.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace MivoDor.Display
{
	/// <summary>
	/// An integer input field value.
	/// </summary>
	public class IntValueInput : BaseValueInput
	{
		/// <summary>
		/// The input bounds.
		/// </summary>
		Rect valueRect;
		
		/// <summary>
		/// The new UI slider.
		/// </summary>
		Slider slider;
		/// <summary>
		/// The new UI text area.
		/// </summary>
		Text valueText;

		/// <summary>
		/// Values.
		/// </summary>
		public int value = 0,
		/// <summary>
		/// Minimum value.
		/// </summary>
			min = 0,
		/// <summary>
		/// Maximum value.
		/// </summary>
			max = 0;

		/// <summary>
		/// Step of horizontal change.
		/// </summary>
		int change = 1;
			
		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.Display.IntValueInput"/> class.
		/// </summary>
		/// <param name="value">Value.</param>
		/// <param name="minValue">Minimum value.</param>
		/// <param name="maxValue">Maximum value.</param>
		/// <param name="fieldName">Field name.</param>
		public IntValueInput(int value, int minValue, int maxValue, string fieldName)
		{
			this.value = value;
			this.min = minValue;
			this.max = maxValue;
			this.fieldName = fieldName;
			
			// Clamps a starting value that lies outside the range, so 15 with a range of 0..10
			// becomes 10.
			if(this.value < this.min)
			{
				this.value = this.min;
			}
			else if(this.value > this.max)
			{
				this.value = this.max;
			}
			// change setup
			this.change = (this.max-this.min)/10;
			if(this.change < 1)
			{
				this.change = 1;
			}
		}

		/// <summary>
		/// Creates the field.
		/// </summary>
		/// <param name="box">Box.</param>
		/// <param name="textBounds">Text bounds.</param>
		/// <param name="contentHeight">Content height.</param>
		/// <param name="maxXPos">Max x position.</param>
		public override void CreateField(GUIBox box, ref Rect textBounds, ref float contentHeight, ref float maxXPos)
		{
			float defHeight = 0;
			Vector2 minSize;
			
			if(ORK.GUI.IsNewUI)
			{
				// defHeight is the height of one line of sample text, used only for the optional
				// empty line.
				defHeight = UIHelper.CalculateTextSize("Field", box.Settings.textFormat).y;
				// The width kept for the value label is measured from max written with decimals.
				minSize = UIHelper.CalculateTextSize(this.max.ToString("0.00"), box.Settings.textFormat);
			}
			else
			{
				// The built-in label style is copied so that setting its font does not change the
				// shared skin style.
				var ts = new GUIStyle((GUIStyle)"label");
				if(box.Settings.textFormat.font != null)
				{
					ts.font = box.Settings.textFormat.font;
				}
				else
				{
					ts.font = ORK.MenuSettings.newUI.defaultFont;
				}
				ts.fontSize = box.Settings.textFormat.fontSize;
				ts.fontStyle = box.Settings.textFormat.fontStyle;
				defHeight = ts.CalcSize(new GUIContent("Field")).y;
				minSize = ts.CalcSize(new GUIContent(this.max.ToString("0.0")));
			}
			
			// Line spacing is added only when something is already above this field.
			if(contentHeight > 0)
			{
				contentHeight += box.Settings.lineSpacing;
			}
			
			if(this.addEmptyLine)
			{
				contentHeight += defHeight + box.Settings.lineSpacing;
			}
			
			textBounds.y = contentHeight;
			
			// The height is filled in near the end, once the final row height is known.
			this.bounds = new Rect(0, contentHeight, textBounds.width, 0);
			
			if(this.fieldName != "")
			{
				this.fieldNameContent = new MultiContent(TextHelper.ReplaceSpecials(this.fieldName),
					null, null, textBounds, box.Settings.lineSpacing, box.Settings.alignment, 
					box.Settings.vAlignment, box.Settings.heightAdjustment, box.Settings.oneline, 
					box.Settings.textFormat, box.Settings.textColumns, 
					box.Settings.textColumnSpacing);
	
				// The value label sits against the right edge and the slider fills the space
				// between the name and the label. For example, with width 300, name 100, spacing
				// 10 and label 40, the slider starts at 110 and is 150 wide, and the label starts
				// at 260.
				this.valueRect = new Rect(
					textBounds.width-minSize.x, 
					contentHeight, minSize.x,
					minSize.y);
					
				this.fieldRect = new Rect(
					this.fieldNameContent.bounds.width + box.Settings.inputFieldSpacing,
					contentHeight, textBounds.width - this.fieldNameContent.bounds.width-box.Settings.inputFieldSpacing-minSize.x,
					minSize.y);
					
				contentHeight += Mathf.Max(this.fieldRect.height, this.fieldNameContent.bounds.height-textBounds.y);
			}
			else
			{		
				this.valueRect = new Rect(
					textBounds.width-minSize.x, 
					contentHeight, minSize.x,
					minSize.y);

				this.fieldRect = new Rect(
					0, contentHeight, 
					textBounds.width-minSize.x,
					minSize.y);

				contentHeight += this.fieldRect.height;
			}
			
			// When the prefab's height is kept, the row height already added is taken back out and
			// the prefab's sizeDelta.y is added in its place.
			if(ORK.GUI.IsNewUI && box.Skins.sliderInputPrefab != null && box.Skins.keepSliderInputHeight)
			{
				var rect = box.Skins.sliderInputPrefab.GetComponent<RectTransform>();
				
				if(rect != null)
				{
					contentHeight -= this.fieldRect.height;
					this.fieldRect.height = rect.sizeDelta.y;
					contentHeight += this.fieldRect.height;
				}
			}
			
			this.bounds.height = this.fieldRect.height;
			
			// maxXPos is passed by ref and records the rightmost start of an input field.
			if(maxXPos < this.fieldRect.x)
			{
				maxXPos = this.fieldRect.x;
			}
		}
		
		/// <summary>
		/// Shows the field.
		/// </summary>
		/// <returns>True, if the value changed.</returns>
		/// <param name="box">Box.</param>
		/// <param name="index">Index.</param>
		/// <param name="selected">If set to <c>true</c> selected.</param>
		/// <param name="textStyle">Text style.</param>
		public override bool ShowField(GUIBox box, int index, bool selected, GUIStyle textStyle)
		{
			// The style is copied so the caller's style is not changed.
			textStyle = new GUIStyle(textStyle);
			if(box.Settings.textFormat.font != null)
			{
				textStyle.font = box.Settings.textFormat.font;
			}
			else if(ORK.GUI.IsNewUI)
			{
				textStyle.font = ORK.MenuSettings.newUI.defaultFont;
			}
			textStyle.fontSize = box.Settings.textFormat.fontSize;
			textStyle.fontStyle = box.Settings.textFormat.fontStyle;
			
			base.ShowField(box, index, selected, textStyle);
			
			var valueTextStyle = new GUIStyle(textStyle);
			
			valueTextStyle.alignment = TextAnchor.MiddleRight;

			var preValue = this.value;
			
			// HorizontalSlider returns a float. The cast cuts off the fraction, so 4.9 becomes 4.
			this.value = (int)GUI.HorizontalSlider(this.fieldRect, this.value, this.min, this.max);
			
			GUI.Label(this.valueRect, this.value.ToString(), valueTextStyle);

			// This is true only when dragging changed the whole-number value.
			return (preValue != this.value);
		}
	
		/// <summary>
		/// The slider input changed.
		/// </summary>
		/// <returns><c>true</c>, if a value changed, <c>false</c> otherwise.</returns>
		/// <param name="add">Added value.</param>
		public override bool HorizontalChange(int add)
		{
			// add gives the direction and the number of steps. With a step of 2, an add of -1
			// subtracts 2 before clamping. The method returns true even when clamping leaves the
			// value unchanged.
			this.value += add*this.change;
			if(this.value < this.min)
			{
				this.value = this.min;
			}
			else if(this.value > this.max)
			{
				this.value = this.max;
			}
			
			if(this.slider != null)
			{
				// Setting a Unity Slider's value runs its onValueChanged listeners when the value
				// differs, which calls the callback.
				this.slider.value = this.value;
			}
			
			return true;
		}
		
		/// <summary>
		/// Creates the UI object.
		/// </summary>
		/// <param name="index">Index.</param>
		/// <param name="box">Box.</param>
		/// <param name="parent">Parent object.</param>
		/// <param name="callback">Callback.</param>
		public override void CreateObject(int index, GUIBox box, GameObject parent, ButtonClick callback)
		{
			base.CreateObject(index, box, parent, callback);
			
			if(box.Skins.sliderInputPrefab != null)
			{
				// If no prefab is set, nothing is built and slider stays null, so the other
				// methods change only value.
				this.gameObject = UIHelper.InstantiateObject(
					box.Skins.sliderInputPrefab, "Slider", 
					this.fieldRect, parent);
				
				box.uiComponent.AddPrefab(box.Skins.sliderInputPrefab, this.gameObject);
				
				this.slider = this.gameObject.GetComponent<Slider>();
				
				if(this.slider != null)
				{
					// wholeNumbers makes the slider give only integers, to match the int value.
					this.slider.wholeNumbers = true;
					this.slider.minValue = this.min;
					this.slider.maxValue = this.max;
					// The value is set after min and max so the slider does not clamp it to its
					// old range.
					this.slider.value = this.value;
					
					// The listener only reports the index. The new value is read later by
					// UpdateObjectInput.
					this.slider.onValueChanged.AddListener(
						delegate(float value)
						{
							if(callback != null)
							{
								callback(index);
							}
						});
				}
				
				var valueTextObj = UIHelper.CreateText(
					value.ToString(), 
					this.valueRect, box.Settings.textFormat, 
					parent);
				
				this.valueText = valueTextObj.GetComponent<Text>();
				this.valueText.alignment = TextAnchor.MiddleRight;
					
				if(box.uiComponent != null)
				{
					box.uiComponent.AddTextLabel(valueTextObj.GetComponent<RectTransform>());
				}
			}
		}
		
		/// <summary>
		/// Updates the object input.
		/// </summary>
		public override void UpdateObjectInput()
		{
			if(this.slider != null)
			{
				// The canvas slider holds the value, so it is read back here and the label is
				// updated to match.
				this.value = (int)this.slider.value;
				
				if(this.valueText != null)
				{
					this.valueText.text = this.value.ToString();
				}
			}
		}
	}
}
