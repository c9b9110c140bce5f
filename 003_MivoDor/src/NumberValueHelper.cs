using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// What the float and int values of events, formulas and settings share: the value types that
	/// need no caller, and the info text.
	/// </summary>
	public static class NumberValueHelper
	{
		/// <summary>
		/// Gets a float value of a type that needs no caller (PlayerPrefs, times, random).
		/// </summary>
		/// <returns>The value, or 0 for the other types.</returns>
		/// <param name="type">The value type.</param>
		/// <param name="key">The key of the PlayerPrefs variable.</param>
		/// <param name="min">The minimum random value.</param>
		/// <param name="max">The maximum random value.</param>
		public static float GetValue(NumberValueType type, string key, float min, float max)
		{
			if(NumberValueType.PlayerPrefs == type)
			{
				return PlayerPrefs.GetFloat(key);
			}
			else if(NumberValueType.GameTime == type)
			{
				return ORK.Game.GameTime;
			}
			else if(NumberValueType.TimeOfDay == type)
			{
				return (float)System.DateTime.Now.TimeOfDay.TotalSeconds;
			}
			else if(NumberValueType.DateAndTime == type)
			{
				return (float)(System.DateTime.Now - new System.DateTime(1970, 1, 1)).TotalDays;
			}
			else if(NumberValueType.Random == type)
			{
				return UnityWrapper.Range(min, max);
			}
			else if(NumberValueType.DeltaTime == type)
			{
				return ORK.Game.DeltaTime;
			}
			return 0;
		}

		/// <summary>
		/// Gets the info text shown in the editor for every value type but game variables.
		/// </summary>
		/// <returns>The info text.</returns>
		/// <param name="type">The value type.</param>
		/// <param name="value">The defined value.</param>
		/// <param name="key">The key of the PlayerPrefs variable.</param>
		/// <param name="formulaID">The formula ID.</param>
		/// <param name="min">The minimum random value.</param>
		/// <param name="max">The maximum random value.</param>
		public static string GetInfoText(NumberValueType type, object value, string key, int formulaID, object min, object max)
		{
			if(NumberValueType.Value == type)
			{
				return value.ToString();
			}
			else if(NumberValueType.PlayerPrefs == type)
			{
				return key + " (PlayerPrefs)";
			}
			else if(NumberValueType.Formula == type)
			{
				return ORK.Formulas.GetName(formulaID);
			}
			else if(NumberValueType.Random == type)
			{
				return min + "~" + max;
			}
			return type.ToString();
		}
	}
}
