using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

using MivoDor;

namespace MivoDor.UI
{
	/// <summary>
	/// Float value input.
	/// </summary>
	public class FloatValueInput : BaseValueInput
	{
		/// <summary>
		/// The current value.
		/// </summary>
		public float value = 0.0f;
		/// <summary>
		/// The minimum value.
		/// </summary>
		private float min = 0f;
		/// <summary>
		/// The maximum value.
		/// </summary>
		private float max = 0f;
		/// <summary>
		/// The rect containing the value.
		/// </summary>
		private Rect valueRect;
		/// <summary>
		/// The value text label.
		/// </summary>
		private TextLabel valueLabel;
		/// <summary>
		/// The change per +-1.
		/// </summary>
		private float change = 1f;
		/// <summary>
		/// The number input settings.
		/// </summary>
		private NumberInputSettings numberInput;
		/// <summary>
		/// The buttons, if enabled.
		/// </summary>
		private ChoiceContent[] button;
		/// <summary>
		/// The button timeout.
		/// </summary>
		private float[] timeout;
		/// <summary>
		/// The slider object.
		/// </summary>
		private Slider slider;
		/// <summary>
		/// The value text.
		/// </summary>
		private Text valueText;
		/// <summary>
		/// The value changed callback.
		/// </summary>
		private UnityAction<float> listener;
		
		
		// Constructors.
		/// <summary>
		/// Initializes a new instance of the <see cref="FloatValueInput"/> class.
		/// </summary>
		/// <param name="value">Value.</param>
		/// <param name="minValue">Minimum value.</param>
		/// <param name="maxValue">Max value.</param>
		/// <param name="fieldName">Field name.</param>
		/// <param name="description">Description.</param>
		/// <param name="numberInput">Number input.</param>
		public FloatValueInput(float value, float minValue, float maxValue, string fieldName,
			string description, NumberInputSettings numberInput)
			: this(value, minValue, maxValue, (maxValue - minValue) / 10f, fieldName, description, numberInput)
		{}
		/// <summary>
		/// Initializes a new instance of the <see cref="FloatValueInput"/> class.
		/// </summary>
		/// <param name="value">Value.</param>
		/// <param name="minValue">Minimum value.</param>
		/// <param name="maxValue">Max value.</param>
		/// <param name="changeValue">Change value.</param>
		/// <param name="fieldName">Field name.</param>
		/// <param name="description">Description.</param>
		/// <param name="numberInput">Number input.</param>
		public FloatValueInput(float value, float minValue, float maxValue, float changeValue,
			string fieldName, string description, NumberInputSettings numberInput)
		{
			// The value is clamped into [min, max] only after both limits are stored; if min
			// exceeds max the value ends at max.
			this.value = value;
			this.min = minValue;
			this.max = maxValue;
			this.fieldName = fieldName;
			this.description = description;
			
			this.numberInput = numberInput;
			
			if(this.value < this.min)
			{
				this.value = this.min;
			}
			else if(this.value > this.max)
			{
				this.value = this.max;
			}
			
			// The step is taken as given, so zero leaves the buttons without effect. The shorter
			// constructor passes a tenth of the range, e.g. 0 to 5 gives 0.5.
			this.change = changeValue;
		}
		
		/// <summary>
		/// Sets the minimum and maximum value.
		/// </summary>
		/// <param name="min">Minimum.</param>
		/// <param name="max">Max.</param>
		public void SetMinMax(float min, float max)
		{
			if(this.min != min)
			{
				this.min = min;
			}
			if(this.max != max)
			{
				this.max = max;
			}
			// Button mode indexes the button array, which exists only after CreateField; called
			// earlier this throws.
			if(this.numberInput.IsButtons)
			{
				// Index 0 is always decrease and 1 always increase, matching the ShowButtons
				// results and callback indices.
				this.button[0].Active = (this.value > this.min);
				this.button[1].Active = (this.value < this.max);
			}
			else if(this.slider != null)
			{
				// The value itself is not re-clamped here, so it can lie outside the new limits
				// until the next change.
				this.slider.minValue = this.min;
				this.slider.maxValue = this.max;
			}
		}
		
		/// <summary>
		/// Updates the object bounds.
		/// <para>If the prefab uses a rect transform, this should be called at the end of view update.</para>
		/// </summary>
		public override void UpdateObjectBounds()
		{
			base.UpdateObjectBounds();
			
			if(this.valueText != null)
			{
				UIHelper.UpdateBounds(this.valueText.rectTransform, this.valueRect);
			}
		}
		/// <summary>
		/// Changes the position.
		/// </summary>
		/// <param name="newPos">New position.</param>
		public override void SetPosition(Vector2 newPos)
		{
			// The offset is taken before base.SetPosition moves bounds; after that call it would
			// be zero.
			Vector2 difference = (newPos - this.bounds.position);
			
			this.valueRect.position += difference;
			this.valueLabel.ChangeX(difference.x);
			this.valueLabel.ChangeY(difference.y);
			
			
			base.SetPosition(newPos);
			
			if(this.button != null)
			{
				for(int i = 0; i < this.button.Length; i++)
				{
					this.button[i].SetPosition(this.button[i].buttonBounds.position + difference);
				}
			}
		}
		/// <summary>
		/// Creates the selectable option.
		/// </summary>
		/// <param name="box">Box.</param>
		/// <param name="textBounds">Text bounds.</param>
		/// <param name="contentHeight">Content height.</param>
		/// <param name="maxXPos">Max x position.</param>
		/// <param name="maxValueWidth">Max value width.</param>
		public override void CreateField(GUIBox box, Rect textBounds,
			float contentHeight, ref float maxXPos, ref float maxValueWidth)
		{
			if(this.numberInput == null)
			{
				this.numberInput = box.Settings.numberInput;
			}
			
			float height = 0f;
			Vector2 size = Vector2.zero;
			// The value area is sized from max printed with two decimals, the widest text it is
			// expected to show.
			if(ORK.GUI.IsNewUI)
			{
				height = UIHelper.CalculateTextSize("Field", box.Settings.textFormat).y;
				size = UIHelper.CalculateTextSize(this.max.ToString("0.00"), box.Settings.textFormat);
			}
			else if(box.lastSkin != null)
			{
				GUIStyle style = new GUIStyle(box.lastSkin.label);
				style.wordWrap = false;
				
				box.Settings.textFormat.SetTextStyle(style);
				
				height = style.CalcSize(new GUIContent("Field")).y;
				size = style.CalcSize(new GUIContent(this.max.ToString("0.00")));
			}
			// Line spacing separates this field from earlier content, but is not added before the
			// first one.
			if(contentHeight > 0f)
			{
				contentHeight += box.Settings.lineSpacing;
			}
			if(this.addEmptyLine)
			{
				contentHeight += height + box.Settings.lineSpacing;
			}
			
			
			textBounds.y = contentHeight;
			
			this.bounds = new Rect(0, contentHeight, textBounds.width, 0);
			
			// Height is reset here; the earlier value only served the empty line and is now
			// rebuilt from the actual parts.
			height = 0f;
			if(this.fieldName != "" )
			{
				this.fieldNameContent = new MultiContent(TextHelper.ReplaceSpecials(this.fieldName), null, null,
					textBounds, box.Settings.lineSpacing,
					box.Settings.alignment, box.Settings.vAlignment, box.Settings.heightAdjustment,
					box.Settings.oneline, box.Settings.textFormat, box.IconSize,
					box.Settings.textColumns, box.Settings.textColumnSpacing);
				
				// The name content is laid out from textBounds.y, so its own height is its bottom
				// minus that offset.
				if(height < this.fieldNameContent.bounds.height - textBounds.y)
				{
					height = this.fieldNameContent.bounds.height - textBounds.y;
				}
				
				this.fieldRect = new Rect(this.fieldNameContent.bounds.width + box.Settings.inputFieldSpacing,
					contentHeight,
					textBounds.width - this.fieldNameContent.bounds.width
						- box.Settings.inputFieldSpacing - size.x,
					size.y);
			}
			else
			{
				this.fieldRect = new Rect(0, contentHeight, textBounds.width - size.x, size.y);
			}
			if(height < this.fieldRect.height)
			{
				height = this.fieldRect.height;
			}
			
			if(this.numberInput.IsButtons)
			{
				// With buttons the field spans the whole remaining width, since the value sits
				// between the buttons rather than to the right.
				this.fieldRect = new Rect(this.fieldNameContent != null
					? this.fieldNameContent.bounds.width + box.Settings.inputFieldSpacing : 0f,
					contentHeight,
					this.fieldNameContent != null
					? textBounds.width - this.fieldNameContent.bounds.width - box.Settings.inputFieldSpacing
					: textBounds.width,
					size.y);
				
				Vector2 buttonDimensions;
				this.button = this.numberInput.CreateButtons(this.change, box, this.fieldRect, out buttonDimensions);
				this.button[0].Active = (this.value > this.min);
				this.button[1].Active = (this.value < this.max);
				this.timeout = new float[2];
				
				if(height < buttonDimensions.y)
				{
					height = buttonDimensions.y;
				}
				this.valueRect = new Rect(this.fieldRect.x, this.fieldRect.y, this.fieldRect.width, height);
			}
			else
			{
				if(maxValueWidth < size.x)
				{
					maxValueWidth = size.x;
				}
				this.valueRect = new Rect(textBounds.width - size.x, contentHeight, size.x, height);
			}
			if(this.fieldNameContent != null)
			{
				// Centres the name vertically when buttons or the name make the row taller than
				// one text line.
				this.fieldNameContent.ChangePosition(0, (height - size.y) / 2);
			}
			
			this.fieldRect.height = height;
			
			contentHeight += height;
			
			this.valueLabel = new TextLabel("0.0", this.valueRect, box.Settings.textFormat);
			
			// In the prefab interface the row may take the slider prefab's own height instead of
			// the text height, so contentHeight is corrected by the difference.
			if(ORK.GUI.IsNewUI && !numberInput.IsButtons && box.Skins.keepSliderInputHeight)
			{
				GameObject go = box.Skins.sliderInputPrefab;
				if(go != null)
				{
					RectTransform rt = go.GetComponent<RectTransform>();
					if(rt != null)
					{
						contentHeight -= this.fieldRect.height;
						this.fieldRect.height = rt.sizeDelta.y;
						contentHeight += this.fieldRect.height;
					}
				}
			}
			
			this.bounds.height = this.fieldRect.height;
			
			if(maxXPos < this.fieldRect.x)
			{
				maxXPos = this.fieldRect.x;
			}
		}
		/// <summary>
		/// Aligns the field.
		/// </summary>
		/// <param name="box">Box.</param>
		/// <param name="newX">New x position.</param>
		/// <param name="newValueWidth">New value width.</param>
		public override void AlignField(GUIBox box, float newX, float newValueWidth)
		{
			if(this.numberInput.IsButtons)
			{
				// A positive diff means the field moves left by diff and grows by diff, keeping
				// its right edge; only the left button moves with it.
				float diff = this.fieldRect.x - newX;
				if(diff != 0)
				{
					this.fieldRect.x = newX;
					this.fieldRect.width += diff;
					
					this.button[0].MoveX(-diff);
					
					this.valueRect.x = newX;
					this.valueRect.width += diff;
					
					this.valueLabel.ChangeX(-diff);
					this.valueLabel.bounds.width += diff;
					this.valueLabel.shadowBounds.width += diff;
				}
			}
			else
			{
				base.AlignField(box, newX, newValueWidth);
				
				// The value column widens to the widest value of all fields and the slider shrinks
				// by the same amount, e.g. 40 to 60 moves the value 20 left.
				float diff = newValueWidth - this.valueRect.width;
				this.fieldRect.width -= diff;
				
				this.valueRect.x -= diff;
				this.valueRect.width = newValueWidth;
				
				this.valueLabel.ChangeX(-diff);
				this.valueLabel.bounds.width = newValueWidth;
				this.valueLabel.shadowBounds.width = newValueWidth;
			}
		}
		/// <summary>
		/// Shows the field.
		/// </summary>
		/// <returns>The field.</returns>
		/// <param name="box">Box.</param>
		/// <param name="index">Index.</param>
		/// <param name="selected">Control selected.</param>
		public override bool ShowField (GUIBox box, int index, bool selected)
		{
			base.ShowField(box, index, selected);
			
			float oldValue = this.value;
			
			if(this.numberInput.IsButtons)
			{
				int result = this.numberInput.ShowButtons(box, this.button, this.timeout);
				if(result == 0)
				{
					this.HorizontalChange(-1);
				}
				else if(result == 1)
				{
					this.HorizontalChange(1);
				}
			}
			else
			{
				// The immediate-mode slider is free; no step is applied, so any float within the
				// limits can be chosen.
				this.value = GUI.HorizontalSlider(this.fieldRect, this.value, this.min, this.max);
			}
			
			this.valueLabel.text = this.value.ToString("0.0");
			this.valueLabel.Show();
			
			// Reports a change only when the value actually differs, whether by button or slider.
			return (oldValue != this.value);
		}
		/// <summary>
		/// Change the value horizontally.
		/// </summary>
		/// <returns><c>true</c>, if changed, <c>false</c> otherwise.</returns>
		/// <param name="add">Add value.</param>
		public override bool HorizontalChange(int add)
		{
			bool changed = false;
			//less
			if(add < 0 && this.value > this.min || (add > 0 && this.value < this.max))
			{
				changed = true;
				this.value += add * this.change;
			}
			// A step larger than the remaining distance overshoots, so it is clamped back onto the
			// limit, e.g. 0.9 + 0.5 with max 1 gives 1.
			if(this.value < this.min)
			{
				this.value = this.min;
			}
			else if(this.value > this.max)
			{
				this.value = this.max;
			}
			
			if(this.numberInput.IsButtons)
			{
				this.button[0].Active = (this.value > this.min);
				this.button[1].Active = (this.value < this.max);
			}
			else if(this.slider != null)
			{
				this.slider.value = this.value;
			}
			
			// True even when clamping left the value at its earlier limit-adjacent value is
			// impossible here, since a step from inside always moves it.
			return changed;
		}
		
		
		/// <summary>
		/// Creates the selectable object.
		/// </summary>
		/// <param name="index">Index.</param>
		/// <param name="box">GUIBox.</param>
		/// <param name="parent">Parent GameObject.</param>
		/// <param name="callback">Button callback.</param>
		public override void CreateObject(int index, GUIBox box, GameObject parent, ButtonClick callback)
		{
			base.CreateObject(index, box, parent, callback);
			
			this.valueText = UIHelper.CreateText(this.value.ToString("0.0"),
				this.valueRect, box.Settings.textFormat, parent);
			this.valueText.alignment = TextAnchor.MiddleCenter;
			
			if(box.uiComponent != null)
			{
				box.uiComponent.AddTextLabel(this.valueText);
			}
			
			if(this.numberInput.IsButtons)
			{
				ButtonClick buttonCallback = delegate(int changed)
				{
					if(changed == 0)
					{
						this.HorizontalChange(-1);
					}
					else if(changed == 1)
					{
						this.HorizontalChange(1);
					}
					
					if(callback != null)
					{
						callback(index);
					}
				};
				
				this.button[0].CreateObject(
					"Decrease", box, 0, false,
					box.Settings.buttonSettings.showButton ? box.Skins.button.prefab : null,
					box.Skins.button,
					null,
					parent, buttonCallback);
				
				this.button[1].CreateObject(
					"Increase", box, 1, false,
					box.Settings.buttonSettings.showButton ? box.Skins.button.prefab : null,
					box.Skins.button,
					null,
					parent, buttonCallback);
			}
			else
			{
				GameObject prefab = box.Skins.sliderInputPrefab;
				if(prefab != null)
				{
					// The slider object is owned by the prefab pool through AddPrefab, so it must
					// not be destroyed with this input.
					this.destroyGameObject = false;
					
					this.gameObject = UIHelper.InstantiateObject(prefab, "Slider", this.fieldRect, parent);
					
					// Assumes a prefab-interface box, where uiComponent is set; the null check
					// above applies only to the text.
					box.uiComponent.AddPrefab(prefab, this.gameObject);
					
					this.slider = this.gameObject.GetComponent<Slider>();
					if(this.slider != null)
					{
						// The listener only forwards the change; value is read back from the
						// slider in UpdateObjectInput.
						this.listener = delegate(float value)
						{
							if(callback != null)
							{
								callback(index);
							}
						};
						
						this.slider.minValue = this.min;
						this.slider.maxValue = this.max;
						this.slider.value = this.value;
						
						this.slider.onValueChanged.AddListener(this.listener);
					}
				}
			}
		}
		/// <summary>
		/// To pool.
		/// </summary>
		public override void ToPool()
		{
			// The listener is removed so a pooled slider reused by another input does not call
			// this one.
			if(this.slider != null)
			{
				this.slider.onValueChanged.RemoveListener(this.listener);
			}
		}
		/// <summary>
		/// Updates the input.
		/// </summary>
		public override void UpdateObjectInput()
		{
			if(this.slider != null)
			{
				this.value = this.slider.value;
			}
			if(this.valueText != null)
			{
				this.valueText.text = this.value.ToString("0.0");
			}
		}
	}
}
