namespace MivoDor.Formulas
{
	/// <summary>
	/// Checks a value against formula float values.
	/// </summary>
	public class FormulaValueCheck : BaseData
	{
		[ORKEditorHelp("Check Type", "Select how the value is checked:\n" +
			"- Is Equal: The value must be equal to the check value.\n" +
			"- Not Equal: The value must not be equal to the check value.\n" +
			"- Is Less: The value must be less than the check value.\n" +
			"- Is Less Equal: The value must be less or equal to the check value.\n" +
			"- Is Greater: The value must be greater than the check value.\n" +
			"- Is Greater Equal: The value must be greater or equal to the check value.\n" +
			"- Range Inclusive: The value must be between the two check values, including them.\n" +
			"- Range Exclusive: The value must be between the two check values, excluding them.\n" +
			"- Approximately: The value must be approximately equal to the check value.\n" +
			"- Not Approximately: The value must not be approximately equal to the check value.", "")]
		public ValueCheckType type = ValueCheckType.IsEqual;

		[ORKEditorInfo(labelText = "Check Value")]
		public FormulaFloat value = new FormulaFloat();

		[ORKEditorInfo(labelText = "Check Value 2")]
		[ORKEditorLayout(new string[] {"type", "type"},
			new object[] {ValueCheckType.RangeInclusive, ValueCheckType.RangeExclusive},
			needed = Needed.One, endCheckGroup = true, autoInit = true)]
		public FormulaFloat value2;


		/// <summary>
		/// Creates a new value check.
		/// </summary>
		public FormulaValueCheck()
		{
		}

		/// <summary>
		/// Reads the check from data of the older layout, where the check type and values were stored as
		/// plain values of the step (only used if the data holds the check type as int).
		/// </summary>
		/// <param name="data">The step's data.</param>
		/// <param name="checkKey">The key of the check type.</param>
		/// <param name="valueKey">The key of the check value.</param>
		/// <param name="value2Key">The key of the second check value.</param>
		public void UpgradeFormulaFloat(DataObject data, string checkKey, string valueKey, string value2Key)
		{
			if(data.Contains<int>(checkKey))
			{
				this.UpgradeType(data, checkKey);
				float tmp = 0;
				data.Get(valueKey, ref tmp);
				this.value = new FormulaFloat(tmp);
				tmp = 0;
				data.Get(value2Key, ref tmp);
				this.value2 = new FormulaFloat(tmp);
			}
		}

		private void UpgradeType(DataObject data, string checkKey)
		{
			int tmp = 0;
			data.Get(checkKey, ref tmp);
			this.type = (ValueCheckType)tmp;
		}

		/// <summary>
		/// Checks a value.
		/// </summary>
		/// <param name="checkValue">The value that is checked.</param>
		/// <param name="call">The formula call.</param>
		/// <returns><c>true</c> if the check is valid.</returns>
		public bool Check(float checkValue, FormulaCall call)
		{
			return ValueHelper.CheckValue(checkValue, this.value.GetValue(call),
				this.value2 != null ? this.value2.GetValue(call) : 0, this.type);
		}

		/// <summary>
		/// Gets the info text shown in the node editor.
		/// </summary>
		public string GetInfoText()
		{
			if(ValueCheckType.RangeInclusive == this.type ||
				ValueCheckType.RangeExclusive == this.type)
			{
				return this.type + " " + this.value.GetInfoText() + " ~ " +
					(this.value2 != null ? this.value2.GetInfoText() : "");
			}
			return this.type + " " + this.value.GetInfoText();
		}
	}
}
