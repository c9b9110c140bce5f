using System;
using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// A random float-value with min and max.
	/// </summary>
	public class RandomFloat : BaseData
	{
		/// <summary>
		/// The minimum value.
		/// </summary>
		[ORKEditorHelp("Minimum Random", "The minimum random value (inclusive).", "")]
		public float min = 0;
		
		/// <summary>
		/// The maximum value.
		/// </summary>
		[ORKEditorHelp("Maximum Random", "The maximum random value (inclusive).", "")]
		[ORKEditorLimit("min", false)]
		public float max = 0;
		
		/// <summary>
		/// How the value is rounded.
		/// </summary>
		[ORKEditorHelp("Rounding", "Rounds the random value.\n" +
			"- None: No rounding.\n" +
			"- Ceil: The value will be rounded up (e.g. 14.2 will become 15).\n" +
			"- Floor: The value will be rounded down (e.g. 14.8 will become 14).\n" +
			"- Round: The value will be rounded to the nearest integer (e.g. 14.2 will become 14, 14.8 will become 15).", "")]
		[ORKEditorLayout("type", NumberValueType.Value, elseCheckGroup=true, endCheckGroup=true)]
		public Rounding rounding = Rounding.None;

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.RandomFloat"/> class.
		/// </summary>
		public RandomFloat()
		{
		}
		
		/// <summary>
		/// Sets the data of this object.
		/// </summary>
		/// <param name="data">Object data.</param>
		public override void SetData(DataObject data)
		{
			base.SetData(data);
			
			// Integer min and max are read into the floats; max is reset to 0 first, so a missing
			// max stays 0.
			if(data.Contains<int>("min"))
			{
				int value = 0;
				data.Get("min", ref value);
				this.min = value;
				value = 0;
				data.Get("max", ref value);
				this.max = value;
			}
		}
		
		/// <summary>
		/// Gets a randomized float.
		/// </summary>
		/// <returns>The value.</returns>
		public float GetValue()
		{
			// Both ends are inclusive; min 14 and max 15 with Floor gives 14 except for an exact
			// 15.
			return ValueHelper.GetRounded(UnityWrapper.Range(this.min, this.max), this.rounding);
		}	}}
