namespace MivoDor.Events
{
	/// <summary>
	/// Checks a value against event float values.
	/// </summary>
	public class EventValueCheck : BaseData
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
		public EventFloat value = new EventFloat();

		[ORKEditorInfo(labelText = "Check Value 2")]
		[ORKEditorLayout(new string[] {"type", "type"},
			new object[] {ValueCheckType.RangeInclusive, ValueCheckType.RangeExclusive},
			needed = Needed.One, endCheckGroup = true, autoInit = true)]
		public EventFloat value2;


		/// <summary>
		/// Creates a new value check.
		/// </summary>
		public EventValueCheck()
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
		public void UpgradeEventFloat(DataObject data, string checkKey, string valueKey, string value2Key)
		{
			if(data.Contains<int>(checkKey))
			{
				this.UpgradeType(data, checkKey);
				float tmp = 0;
				data.Get(valueKey, ref tmp);
				this.value = new EventFloat(tmp);
				tmp = 0;
				data.Get(value2Key, ref tmp);
				this.value2 = new EventFloat(tmp);
			}
		}

		/// <summary>
		/// Reads the check from data of the older layout, where the check type and int values were stored as
		/// plain values of the step (only used if the data holds the check type as int).
		/// </summary>
		/// <param name="data">The step's data.</param>
		/// <param name="checkKey">The key of the check type.</param>
		/// <param name="valueKey">The key of the check value.</param>
		/// <param name="value2Key">The key of the second check value.</param>
		public void UpgradeEventInteger(DataObject data, string checkKey, string valueKey, string value2Key)
		{
			if(data.Contains<int>(checkKey))
			{
				this.UpgradeType(data, checkKey);
				int tmp = 0;
				data.Get(valueKey, ref tmp);
				this.value = new EventFloat(tmp);
				tmp = 0;
				data.Get(value2Key, ref tmp);
				this.value2 = new EventFloat(tmp);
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
		/// <param name="baseEvent">The event using the check.</param>
		/// <returns><c>true</c> if the check is valid.</returns>
		public bool Check(float checkValue, BaseEvent baseEvent)
		{
			return ValueHelper.CheckValue(checkValue, this.value.GetValue(baseEvent),
				this.value2 != null ? this.value2.GetValue(baseEvent) : 0, this.type);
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
