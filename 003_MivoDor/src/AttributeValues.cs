using System;

namespace MivoDor
{
	/// <summary>
	/// Base, current and last current values per sub-attribute. All three arrays have the same
	/// length, which Count reports from baseValue.
	/// </summary>
	public abstract class AttributeValues : ISaveData
	{
		/// <summary>
		/// The combatant this attribute belongs to.
		/// </summary>
		protected Combatant owner;
		/// <summary>
		/// The real ID of the attribute (index).
		/// </summary>
		protected int realID = -1;
		/// <summary>
		/// The base value of the sub-attributes.
		/// </summary>
		protected float[] baseValue = new float[0];
		/// <summary>
		/// The current value of the sub-attributes.
		/// </summary>
		protected float[] currentValue = new float[0];
		/// <summary>
		/// The last current value of the sub-attributes.
		/// Used to detect changes and fire events.
		/// </summary>
		protected float[] lastCurrentValue = new float[0];
		
		/// <summary>
		/// The minimum value;
		/// </summary>
		protected float minValue = -500;
		/// <summary>
		/// The maximum value;
		/// </summary>
		protected float maxValue = 500;
		
		/// <summary>
		/// Occurs when a value is changed.
		/// </summary>
		private NotifyCombatantInt2Float changedHandler;
		/// <summary>
		/// Is raised when a simple values has changed.
		/// </summary>
		private Notify simpleChangedHandler;
		
		/// <summary>
		/// Occurs when the sub-attribute values changed.
		/// </summary>
		public event NotifyCombatantInt2Float Changed
		{
			add
			{
				this.changedHandler += value;
			}
			remove
			{
				this.changedHandler -= value;
			}
		}
		
		/// <summary>
		/// Occurs for simple change.
		/// </summary>
		public event Notify SimpleChanged
		{
			add
			{
				this.simpleChangedHandler += value;
			}
			remove
			{
				this.simpleChangedHandler -= value;
			}
		}
		
		/// <summary>
		/// Gets the amount of values.
		/// </summary>
		/// <value>The count.</value>
		public int Count
		{
			get
			{
				return this.baseValue.Length;
			}
		}
		
		/// <summary>
		/// Checks if arrays have the right length.
		/// Resizes the arrays to fit the attribute length.
		/// </summary>
		/// <param name="length">Length.</param>
		public void CheckLength(int length)
		{
			// Existing values are kept by index. New sub-attributes start at GetStartValue for
			// base, current and last, so no change event fires for them.
			if(this.baseValue.Length != length)
			{
				float[] baseValueTemp = this.baseValue;
				float[] currentValueTemp = this.currentValue;
				float[] lastCurrentValueTemp = this.lastCurrentValue;
				this.baseValue = new float[length];
				this.currentValue = new float[length];
				this.lastCurrentValue = new float[length];
				for(int i=0; i<this.baseValue.Length; i++)
				{
					if(i < baseValueTemp.Length)
					{
						this.baseValue[i] = baseValueTemp[i];
						this.currentValue[i] = currentValueTemp[i];
						this.lastCurrentValue[i] = lastCurrentValueTemp[i];
					}
					else
					{
						this.baseValue[i] = this.GetStartValue(i);
						this.currentValue[i] = this.baseValue[i];
						this.lastCurrentValue[i] = this.baseValue[i];
					}
				}
			}
		}

		/// <summary>
		/// Gets the minimum value.
		/// </summary>
		/// <returns>The minimum value.</returns>
		public float GetMinValue()
		{
			return this.minValue;
		}
		
		/// <summary>
		/// Gets the maximum value.
		/// </summary>
		/// <returns>The maximum value.</returns>
		public float GetMaxValue()
		{
			return this.maxValue;
		}
		
		/// <summary>
		/// Notifies the event if the current != last current.
		/// </summary>
		/// <param name="index">Sub-attribute index.</param>
		private void Notify(int index)
		{
			// Change events fire only for a real difference; the delta passed is new minus last,
			// for example 80 - 100 = -20.
			if(this.currentValue[index] != this.lastCurrentValue[index])
			{
				if(this.changedHandler != null)
				{
					this.changedHandler(this.owner,
					                    this.realID, index,
					                    this.currentValue[index]
					                    - this.lastCurrentValue[index]);
				}
				if(this.simpleChangedHandler != null)
				{
					this.simpleChangedHandler();
				}
				// owner must be set, or this throws once a value changes.
				this.owner.FireChanged();
				// Updating last after the handlers means handlers that change the value again are
				// compared against the old value.
				this.lastCurrentValue[index] = this.currentValue[index];
			}
		}
		
		/// <summary>
		/// Gets the sub-attributes current value.
		/// </summary>
		/// <returns>The attribute value.</returns>
		/// <param name="index">Sub-attribute index.</param>
		public float GetValue(int index)
		{
			return this.currentValue[index];
		}
		
		/// <summary>
		/// Gets all sub-attributes current values.
		/// </summary>
		/// <returns>The attribute values.</returns>
		public float[] GetValues()
		{
			// Returns the live array, not a copy; writes to it skip clamping and events.
			return this.currentValue;
		}
		
		/// <summary>
		/// Gets the sub-attributes base value.
		/// </summary>
		/// <returns>The base value.</returns>
		/// <param name="index">Sub-attribute index.</param>
		public float GetBaseValue(int index)
		{
			return this.baseValue[index];
		}
		
		/// <summary>
		/// Gets all sub-attributes base values.
		/// </summary>
		/// <returns>The base values.</returns>
		public float[] GetBaseValues()
		{
			return this.baseValue;
		}
		
		/// <summary>
		/// Gets the sub-attributes value by the get type.
		/// </summary>
		/// <returns>The sub-attribute value by the get type.</returns>
		/// <param name="index">Sub-attribute index.</param>
		/// <param name="getType">Get type.</param>
		public float GetTypeValue(int index, AttributeGetValue getType)
		{
			if(getType == AttributeGetValue.CurrentValue)
			{
				return this.GetValue(index);
			}
			else if(getType == AttributeGetValue.BaseValue)
			{
				return this.GetBaseValue(index);
			}
			else if(getType == AttributeGetValue.MinValue)
			{
				return this.GetMinValue();
			}
			else if(getType == AttributeGetValue.MaxValue)
			{
				return this.GetMaxValue();
			}
			else if(getType == AttributeGetValue.StartValue)
			{
				return this.GetStartValue(index);
			}
			else if(getType == AttributeGetValue.PreviewValue)
			{
				return this.GetPreviewValue(index);
			}
			return 0;
		}

		/// <summary>
		/// Gets the sub-attributes preview value.
		/// Is the current value of there is no preview.
		/// </summary>
		/// <returns>The preview value.</returns>
		/// <param name="index">Sub-attribute index.</param>
		public abstract float GetPreviewValue(int index);
		
		/// <summary>
		/// Gets the sub-attributes preview values.
		/// Is the current values of there is no preview.
		/// </summary>
		/// <returns>The preview values.</returns>
		public abstract float[] GetPreviewValues();

		/// <summary>
		/// Gets the start value of a sub-attribute.
		/// </summary>
		/// <returns>The start value.</returns>
		/// <param name="index">Sub-attribute index.</param>
		public abstract float GetStartValue(int index);
		
		/// <summary>
		/// Sets the base and current values.
		/// </summary>
		/// <param name="baseValue">Base value.</param>
		/// <param name="currentValue">Current value.</param>
		public void Set(float[] baseValue, float[] currentValue)
		{
			// The given arrays are stored, not copied. lastCurrentValue must be at least as long
			// as currentValue, or Array.Copy throws. Change events are not raised, only the simple
			// one.
			this.baseValue = baseValue;
			this.currentValue = currentValue;
			Array.Copy(this.currentValue,
			           this.lastCurrentValue,
			           this.currentValue.Length);
			if(this.simpleChangedHandler != null)
			{
				this.simpleChangedHandler();
			}
		}
		
		/// <summary>
		/// Sets the value of a sub-attributes.
		/// </summary>
		/// <param name="index">Sub-attribute index.</param>
		/// <param name="val">Value.</param>
		public void SetValue(int index, float val)
		{
			this.currentValue[index] = val;
			ValueHelper.Limit(ref this.currentValue[index],
			                  this.minValue, this.maxValue);
			this.Notify(index);
		}
		
		/// <summary>
		/// Adds to the value of a sub-attributes.
		/// </summary>
		/// <param name="index">Sub-attribute index.</param>
		/// <param name="add">Add.</param>
		public void AddValue(int index, float add)
		{
			this.currentValue[index] += add;
			ValueHelper.Limit(ref this.currentValue[index],
			                  this.minValue, this.maxValue);
			this.Notify(index);
		}
		
		/// <summary>
		/// Sets the current values to the base values.
		/// </summary>
		/// <param name="bonus">Additional bonus attributes.</param>
		public void ResetValues(float[] bonus)
		{
			// A null bonus copies base into current unchanged. Otherwise bonus needs at least
			// Count entries, and each sum is clamped. Neither path raises events.
			if(bonus == null)
			{
				Array.Copy(this.baseValue, this.currentValue,
				           this.currentValue.Length);
			}
			else
			{
				for(int i=0; i<this.currentValue.Length; i++)
				{
					this.currentValue[i] = this.baseValue[i] + bonus[i];
					ValueHelper.Limit(ref this.currentValue[i],
					                  this.minValue, this.maxValue);
				}
			}
		}
		
		/// <summary>
		/// Sets the base value of a sub-attributes.
		/// </summary>
		/// <param name="index">Sub-attribute index.</param>
		/// <param name="val">Value.</param>
		public void SetBaseValue(int index, float val)
		{
			this.baseValue[index] = val;
			ValueHelper.Limit(ref this.baseValue[index],
			                  this.minValue, this.maxValue);
			// Only the current value is compared, so changing the base alone raises no event.
			this.Notify(index);
		}

		/// <summary>
		/// Adds to the base value of a sub-attributes.
		/// </summary>
		/// <param name="index">Sub-attribute index.</param>
		/// <param name="add">Add.</param>
		public void AddBaseValue(int index, float add)
		{
			this.baseValue[index] += add;
			ValueHelper.Limit(ref this.baseValue[index],
			                  this.minValue, this.maxValue);
			this.Notify(index);
		}
		
		/// <summary>
		/// Saves the class.
		/// </summary>
		/// <returns>The saved data file.</returns>
		public virtual DataObject SaveGame()
		{
			DataObject b = new DataObject();
			b.Set("b", this.baseValue);
			b.Set("c", this.currentValue);
			b.Set("l", this.lastCurrentValue);
			return b;
		}
		
		/// <summary>
		/// Loads the class with the given data saved in the save function.
		/// </summary>
		/// <param name="data">Data.</param>
		public virtual void LoadGame(DataObject data)
		{
			if(data != null)
			{
				// Arrays come back as saved, with no length check here; DefenceAttribute resizes
				// them afterwards.
				data.Get("b", out this.baseValue);
				data.Get("c", out this.currentValue);
				data.Get("l", out this.lastCurrentValue);
			}
		}
	}
}
