using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

using MivoDor;

namespace MivoDor.UI
{
	/// <summary>
	/// Int value input.
	/// </summary>
	public class IntValueInput : BaseValueInput
	{
		/// <summary>
		/// The initial value.
		/// </summary>
		public int initialValue = 0;
		
		/// <summary>
		/// The current value.
		/// </summary>
		public int value = 0;
		/// <summary>
		/// The minimum value.
		/// </summary>
		private int min = 0;
		/// <summary>
		/// The real minimum value.
		/// </summary>
		private int realMinimum = 0;
		/// <summary>
		/// The maximum value.
		/// </summary>
		private int max = 0;
		/// <summary>
		/// The real maximum value.
		/// </summary>
		private int realMaximum = 0;
		/// <summary>
		/// The increase allowed.
		/// </summary>
		private bool canIncrease = true;
		/// <summary>
		/// The decrease allowed.
		/// </summary>
		private bool canDecrease = true;
		/// <summary>
		/// The rect containing the value.
		/// </summary>
		private Rect valueRect;
		/// <summary>
		/// The value text label.
		/// </summary>
		private TextLabel valueLabel;
		/// <summary>
		/// The last value change.
		/// </summary>
		private int lastChangeValue = 0;
		/// <summary>
		/// The change per +-1.
		/// </summary>
		private int change = 1;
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
		/// Initializes a new instance of the <see cref="IntValueInput"/> class.
		/// </summary>
		/// <param name="value">Value.</param>
		/// <param name="minValue">Minimum value.</param>
		/// <param name="maxValue">Max value.</param>
		/// <param name="fieldName">Field name.</param>
		/// <param name="description">Description.</param>
		/// <param name="numberInput">Number input.</param>
		public IntValueInput(int value, int minValue, int maxValue, string fieldName,
			string description, NumberInputSettings numberInput)
			: this(value, minValue, maxValue, (maxValue - minValue) / 10, fieldName, description, numberInput)
		{}
		/// <summary>
		/// Initializes a new instance of the <see cref="IntValueInput"/> class.
		/// </summary>
		/// <param name="value">Value.</param>
		/// <param name="minValue">Minimum value.</param>
		/// <param name="maxValue">Max value.</param>
		/// <param name="change">The value change per step.</param>
		/// <param name="fieldName">Field name.</param>
		/// <param name="description">Description.</param>
		/// <param name="numberInput">Number input.</param>
		public IntValueInput(int value, int minValue, int maxValue, int change, string fieldName,
			string description, NumberInputSettings numberInput)
		{
			// initialValue keeps the value as passed, before clamping, for callers to compare
			// against.
			this.initialValue = value;
			
			this.value = value;
			this.min = minValue;
			// min and max bound the slider's travel, while the real limits bound the value itself;
			// they may differ so the slider can show a wider range than is reachable.
			this.realMinimum = this.min;
			this.max = maxValue;
			this.realMaximum = this.max;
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
			
			// Start point for GetChangeInPoints, so the first call counts from the clamped start
			// value.
			this.lastChangeValue = this.value;
			
			this.change = change;
			// A step below 1 is raised to 1, which also keeps CheckChange and GetChangeInPoints
			// from dividing by zero; a range under 10 gives 0 from the shorter constructor and
			// ends at 1.
			if(this.change < 1)
			{
				this.change = 1;
			}
		}
		
		/// <summary>
		/// Sets the input value change.
		/// </summary>
		/// <param name="change">The change per press.</param>
		public void SetChange(int change)
		{
			this.change = change;
			if(this.change < 1)
			{
				this.change = 1;
			}
		}
		/// <summary>
		/// Sets the minimum and maximum.
		/// </summary>
		/// <param name="min">Minimum.</param>
		/// <param name="realMin">Real min.</param>
		/// <param name="canDecrease">If decrease is possible.</param>
		/// <param name="max">Max.</param>
		/// <param name="realMax">Real max.</param>
		/// <param name="canIncrease">If increase is possible.</param>
		public void SetMinMax(int min, int realMin, bool canDecrease, int max, int realMax, bool canIncrease)
		{
			this.min = min;
			this.realMinimum = realMin;
			this.canDecrease = canDecrease;
			
			this.max = max;
			this.realMaximum = realMax;
			this.canIncrease = canIncrease;
			
			// Unlike the float input this tolerates calls before CreateField, when settings or
			// buttons are still null.
			if(this.numberInput != null && this.numberInput.IsButtons)
			{
				if(this.button != null)
				{
					// A button is only active when its direction is allowed and the real limit is
					// not yet reached.
					this.button[0].Active = (this.canDecrease && this.value > this.realMinimum);
					this.button[1].Active = (this.canIncrease && this.value < this.realMaximum);
				}
			}
			else if(this.slider != null)
			{
				this.slider.minValue = this.min;
				this.slider.maxValue = this.max;
			}
		}
		/// <summary>
		/// Gets the change in points.
		/// (Current value - last value) / _change_
		/// </summary>
		/// <returns>The change in points.</returns>
		public int GetChangeInPoints()
		{
			// Integer division drops a partial step toward zero, e.g. change 5 and a move of 12
			// gives 2, yet the full 12 is consumed as last value.
			int result = (this.value - this.lastChangeValue) / this.change;
			this.lastChangeValue = this.value;
			return result;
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
			if(ORK.GUI.IsNewUI)
			{
				height = UIHelper.CalculateTextSize("Field", box.Settings.textFormat).y;
				// The value area is sized from max printed as text, the widest expected value.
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
			
			// Height is reset here; the earlier value only served the empty line.
			height = 0f;
			if(this.fieldName != "" )
			{
				this.fieldNameContent = new MultiContent(TextHelper.ReplaceSpecials(this.fieldName), null, null,
					textBounds, box.Settings.lineSpacing,
					box.Settings.alignment, box.Settings.vAlignment, box.Settings.heightAdjustment,
					box.Settings.oneline, box.Settings.textFormat, box.IconSize,
					box.Settings.textColumns, box.Settings.textColumnSpacing);
				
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
				this.fieldRect = new Rect(this.fieldNameContent != null
					? this.fieldNameContent.bounds.width + box.Settings.inputFieldSpacing : 0f,
					contentHeight,
					this.fieldNameContent != null
					? textBounds.width - this.fieldNameContent.bounds.width - box.Settings.inputFieldSpacing
					: textBounds.width,
					size.y);
				
				Vector2 buttonDimensions;
				this.button = this.numberInput.CreateButtons(this.change, box, this.fieldRect, out buttonDimensions);
				// Buttons follow the real limits and allow flags, not the slider range.
				this.button[0].Active = (this.canDecrease && this.value > this.realMinimum);
				this.button[1].Active = (this.canIncrease && this.value < this.realMaximum);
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
				this.fieldNameContent.ChangePosition(0, (height - size.y) / 2);
			}
			
			this.fieldRect.height = height;
			
			contentHeight += height;
			
			// Placeholder text; ShowField sets the formatted value before every draw.
			this.valueLabel = new TextLabel("0", this.valueRect, box.Settings.textFormat);
			
			// The row may take the slider prefab's height, with contentHeight corrected by the
			// difference.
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
				// A positive diff moves the field left and widens it by diff, keeping its right
				// edge; only the left button moves.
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
				
				// The value column widens to the widest value and the slider shrinks by the same
				// amount.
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
			
			int oldValue = this.value;
			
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
				// The float slider result is truncated toward zero before the limits are applied.
				this.value = (int) GUI.HorizontalSlider(this.fieldRect, this.value, this.min, this.max);
				
				if(oldValue != this.value)
				{
					// The slider may span a wider range than the real limits, so its result is
					// clamped first.
					if(this.value < this.realMinimum)
					{
						this.value = this.realMinimum;
					}
					else if(this.value > this.realMaximum)
					{
						this.value = this.realMaximum;
					}
					// A blocked direction restores the old value entirely rather than clamping.
					if((this.canDecrease == false && this.value < oldValue)
						|| (this.canIncrease == false && this.value > oldValue))
					{
						this.value = oldValue;
					}
					
					// Snaps the move to whole steps from the old value, e.g. change 5, old 10,
					// slider 23 gives 20.
					this.value = this.CheckChange(this.value, oldValue);
				}
			}
			
			this.valueLabel.text = ORK.TextDisplaySettings.numberFormatting.FormatInt(this.value);
			this.valueLabel.Show();
			
			return (oldValue != this.value);
		}
		/// <summary>
		/// Checks the change for neccessary changes.
		/// </summary>
		/// <returns>The checked value.</returns>
		/// <param name="newValue">New value.</param>
		/// <param name="oldValue">Old value.</param>
		private int CheckChange(int newValue, int oldValue)
		{
			// Division truncates toward zero, so both directions round toward the old value, e.g.
			// -7 with change 5 gives -5.
			int diff = newValue - oldValue;
			
			diff /= this.change;
			diff *= this.change;
			
			return oldValue + diff;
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
            if(add < 0 && this.canDecrease && this.value > this.realMinimum || (add > 0 && this.canIncrease && this.value < this.realMaximum))
			{
				changed = true;
				this.value += add * this.change;
			}
			// Clamping after the step keeps the value on a real limit even when the step
			// overshoots, so values at a limit may be off the step grid.
			if(this.value < this.realMinimum)
			{
				this.value = this.realMinimum;
			}
			else if(this.value > this.realMaximum)
			{
				this.value = this.realMaximum;
			}
			
			if(this.numberInput.IsButtons)
			{
				this.button[0].Active = (this.canDecrease && this.value > this.realMinimum);
				this.button[1].Active = (this.canIncrease && this.value < this.realMaximum);
			}
			else if(this.slider != null)
			{
				this.slider.value = this.value;
			}
			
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
			
			this.valueText = UIHelper.CreateText(ORK.TextDisplaySettings.numberFormatting.FormatInt(this.value),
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
					box.Settings.buttonSettings.showButton
					? box.Skins.button.prefab : null, 
					box.Skins.button,
					null,
					parent, buttonCallback);
				
				this.button[1].CreateObject(
					"Increase", box, 1, false,
					box.Settings.buttonSettings.showButton
					? box.Skins.button.prefab : null,
					box.Skins.button,
					null,
					parent, buttonCallback);
			}
			else
			{
				GameObject prefab = box.Skins.sliderInputPrefab;
				if(prefab != null)
				{
					this.destroyGameObject = false;
					
					this.gameObject = UIHelper.InstantiateObject(prefab, "Slider", this.fieldRect, parent);
					
					box.uiComponent.AddPrefab(prefab, this.gameObject);
					
					this.slider = this.gameObject.GetComponent<Slider>();
					if(this.slider != null)
					{
						this.listener = delegate(float value)
						{
							// Clamping and step snapping happen inside the listener, so the slider
							// is corrected as soon as the player drags it.
							if(this.slider.value < this.realMinimum)
							{
								this.slider.value = this.realMinimum;
							}
							else if(this.slider.value > this.realMaximum)
							{
								this.slider.value = this.realMaximum;
							}
							if((this.canDecrease == false && this.slider.value < this.value)
								|| (this.canIncrease == false && this.slider.value > this.value))
							{
								// A blocked direction resets the slider to the current value, so
								// the snap below yields no change.
								this.slider.value = this.value;
							}
							
							this.value = this.CheckChange((int) this.slider.value, this.value);
							
							// Writing back moves the handle onto the snapped value; wholeNumbers
							// keeps the slider value integral.
							this.slider.value = this.value;
							
							if(callback != null)
							{
								callback(index);
							}
						};
						
						// Set before the limits and value so the slider never holds a fractional
						// value.
						this.slider.wholeNumbers = true;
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
			if(this.valueText != null)
			{
				// Unlike the float input the value is not read from the slider here, since the
				// listener already keeps both in step.
				this.valueText.text = ORK.TextDisplaySettings.numberFormatting.FormatInt(this.value);
			}
		}
	}
}
