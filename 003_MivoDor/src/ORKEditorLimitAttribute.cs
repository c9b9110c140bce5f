using System;

namespace MivoDor
{
	/// <summary>
	/// Limits an int or float field to a minimum and maximum, or by the value of another field.
	/// </summary>
	[AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
	public class ORKEditorLimitAttribute : Attribute
	{
		/// <summary>
		/// The minimum value.
		/// </summary>
		public float min = float.MinValue;

		/// <summary>
		/// The maximum value.
		/// </summary>
		public float max = float.MaxValue;

		/// <summary>
		/// The minimum of int values.
		/// </summary>
		public int minInt = int.MinValue;

		/// <summary>
		/// The minimum can't be passed in the editor.
		/// </summary>
		public bool hardMin = true;

		/// <summary>
		/// The field limits the value.
		/// </summary>
		public bool isLimitByField = false;

		/// <summary>
		/// The name of the limiting field.
		/// </summary>
		public string limitFieldName = "";

		/// <summary>
		/// True if the limiting field is the maximum, false if it is the minimum.
		/// </summary>
		public bool fieldMaxLimit = false;

		/// <summary>
		/// Limit set by named arguments.
		/// </summary>
		public ORKEditorLimitAttribute()
		{
		}

		/// <summary>
		/// Limits to a minimum.
		/// </summary>
		public ORKEditorLimitAttribute(float min)
		{
			this.min = min;
		}

		/// <summary>
		/// Limits to a minimum (isMax false) or maximum (isMax true).
		/// </summary>
		public ORKEditorLimitAttribute(float value, bool isMax)
		{
			if(isMax)
			{
				this.max = value;
			}
			else
			{
				this.min = value;
			}
		}

		/// <summary>
		/// Limits to a minimum and maximum.
		/// </summary>
		public ORKEditorLimitAttribute(float min, float max)
		{
			this.min = min;
			this.max = max;
		}

		/// <summary>
		/// Limits by the value of another field, as maximum (fieldMaxLimit true) or minimum.
		/// </summary>
		public ORKEditorLimitAttribute(string limitFieldName, bool fieldMaxLimit)
		{
			this.isLimitByField = true;
			this.limitFieldName = limitFieldName;
			this.fieldMaxLimit = fieldMaxLimit;
		}

		/// <summary>
		/// Limits an int value.
		/// </summary>
		public void Limit(ref int value)
		{
			if(value < this.minInt)
			{
				value = this.minInt;
			}
			if(value < this.min)
			{
				value = (int)Math.Ceiling(this.min);
			}
			else if(value > this.max)
			{
				value = (int)Math.Floor(this.max);
			}
		}

		/// <summary>
		/// Limits a float value.
		/// </summary>
		public void Limit(ref float value)
		{
			if(value < this.min)
			{
				value = this.min;
			}
			else if(value > this.max)
			{
				value = this.max;
			}
		}
	}
}
