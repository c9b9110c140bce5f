namespace MivoDor
{
	/// <summary>
	/// Checks a value against one value (or two for range checks).
	/// </summary>
	public class ValueCheck : BaseData
	{
		[ORKEditorHelp("Check Type", "Select how the value is checked.", "")]
		public ValueCheckType type = ValueCheckType.IsEqual;

		[ORKEditorInfo(labelText = "Check Value")]
		public FloatValue value = new FloatValue();

		[ORKEditorInfo(labelText = "Check Value 2")]
		[ORKEditorLayout(new string[] {"type", "type"},
			new object[] {ValueCheckType.RangeInclusive, ValueCheckType.RangeExclusive},
			needed = Needed.One, endCheckGroup = true, autoInit = true)]
		public FloatValue value2;

		/// <summary>
		/// Creates an equal check against 0.
		/// </summary>
		public ValueCheck()
		{
		}

		/// <summary>
		/// Checks the value; the check values are calculated for the user and target.
		/// </summary>
		public bool Check(float value, Combatant user, Combatant target)
		{
			return ValueHelper.CheckValue(value, this.value.GetValue(user, target),
				this.value2 != null ? this.value2.GetValue(user, target) : 0, this.type);
		}

		/// <summary>
		/// Reads a check type stored as a number (data of older versions).
		/// </summary>
		public static void UpgradeOldType(DataObject data, string key, ref ValueCheckType type)
		{
			int old = 0;
			if(data.Get(key, ref old))
			{
				type = (ValueCheckType)old;
			}
		}

		/// <summary>
		/// Reads the check type and check values stored directly in the owner's data (data of older
		/// versions) into this check.
		/// </summary>
		public void UpgradeFloatValue(DataObject data, string typeKey, string valueKey, string value2Key)
		{
			if(!data.Contains<DataObject>(typeKey))
			{
				if(data.Contains<int>(typeKey))
				{
					UpgradeOldType(data, typeKey, ref this.type);
				}
				else
				{
					data.Get(typeKey, ref this.type);
				}
				float tmp = 0;
				if(data.Get(valueKey, ref tmp))
				{
					this.value = new FloatValue(tmp);
				}
				if(data.Get(value2Key, ref tmp))
				{
					this.value2 = new FloatValue(tmp);
				}
			}
		}
	}
}
