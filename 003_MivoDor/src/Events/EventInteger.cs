/*
 * Int counterpart of EventFloat, with the same sources and editor layout. GetValue resolves Player
 * Prefs and Random itself instead of passing them on. Float sources are cast to int: game
 * variables, which are stored as floats, formula results, and whatever NumberValueHelper returns
 * for the remaining types. Each cast truncates toward zero. GetInfoText matches the float version.
 */
using UnityEngine;
using MivoDor.Formulas;

namespace MivoDor.Events
{
	/// <summary>
	/// An int value used by an event step: a defined value or a value from a variable, formula, time or random.
	/// </summary>
	public class EventInteger : BaseData
	{
		[ORKEditorHelp("Value Type", "Select where the value comes from:\n" +
			"- Value: A defined value.\n" +
			"- Game Variable: The value of a game variable (float, used as int).\n" +
			"- Player Prefs: The value of a PlayerPrefs int variable.\n" +
			"- Formula: The result of a formula.\n" +
			"- Game Time: The time in seconds the game is running.\n" +
			"- Time Of Day: The seconds since midnight (system time).\n" +
			"- Date And Time: The days since 1970 (system time).\n" +
			"- Random: A random value between minimum and maximum.\n" +
			"- Delta Time: The time in seconds since the last frame.", "")]
		public NumberValueType type = NumberValueType.Value;

		[ORKEditorHelp("Value", "The value that will be used.", "")]
		[ORKEditorLayout("type", NumberValueType.Value, endCheckGroup = true)]
		public int value = 0;

		[ORKEditorInfo(indent = true)]
		[ORKEditorLayout("type", NumberValueType.GameVariable, endCheckGroup = true, autoInit = true)]
		public EventVariableOrigin variableOrigin;

		[ORKEditorHelp("Key", "The key (name) of the game variable or PlayerPrefs variable that holds the value.", "")]
		[ORKEditorInfo(expandWidth = true, isVariableField = true)]
		[ORKEditorLayout(new string[] {"type", "type"},
			new object[] {NumberValueType.GameVariable, NumberValueType.PlayerPrefs},
			needed = Needed.One, endCheckGroup = true)]
		public string key = "";

		[ORKEditorHelp("Formula", "Select the formula that will be used.", "")]
		[ORKEditorInfo(ORKDataType.Formulas)]
		[ORKEditorLayout("type", NumberValueType.Formula)]
		public int formulaID = 0;

		/// <summary>
		/// Kept as a float even here; only the formula's result is cast to int.
		/// </summary>
		[ORKEditorHelp("Initial Value", "The initial value of the formula.", "")]
		public float formulaInitial = 0;

		[ORKEditorInfo(labelText = "Formula User")]
		[ORKEditorLayout(autoInit = true)]
		public EventObjectSetting formulaUser;

		[ORKEditorInfo(labelText = "Formula Target")]
		[ORKEditorLayout(endCheckGroup = true, autoInit = true)]
		public EventObjectSetting formulaTarget;

		/// <summary>
		/// Both bounds are inclusive, because GetValue caps the random result at max.
		/// </summary>
		[ORKEditorHelp("Minimum", "The minimum random value (inclusive).", "")]
		[ORKEditorLayout("type", NumberValueType.Random)]
		public int min = 0;

		[ORKEditorHelp("Maximum", "The maximum random value (inclusive).", "")]
		[ORKEditorLayout(endCheckGroup = true)]
		public int max = 0;


		/// <summary>
		/// Creates a new event integer with the value 0.
		/// </summary>
		public EventInteger()
		{
		}

		/// <summary>
		/// Creates a new event integer with a defined value.
		/// </summary>
		/// <param name="value">The value.</param>
		public EventInteger(int value)
		{
			this.value = value;
		}


		/// <summary>
		/// Gets the value.
		/// </summary>
		/// <param name="baseEvent">The event using the value.</param>
		public int GetValue(BaseEvent baseEvent)
		{
			if(NumberValueType.Value == this.type)
			{
				return this.value;
			}
			else if(NumberValueType.GameVariable == this.type)
			{
				VariableHandler handler = this.variableOrigin.GetFirst(baseEvent);
				if(handler != null)
				{
					// The cast truncates toward zero rather than rounding, so 2.9 becomes 2 and
					// -2.9 becomes -2.
					return (int)handler.GetFloat(this.key);
				}
			}
			else if(NumberValueType.PlayerPrefs == this.type)
			{
				// Unity's PlayerPrefs.GetInt returns 0 when the key does not exist.
				return PlayerPrefs.GetInt(this.key);
			}
			else if(NumberValueType.Formula == this.type)
			{
				// Truncated like the game variable value, so a result of 7.99 gives 7.
				return (int)ORK.Formulas.Get(this.formulaID).Calculate(new FormulaCall(this.formulaInitial,
					this.formulaUser.GetFirstCombatant(baseEvent),
					this.formulaTarget.GetFirstCombatant(baseEvent),
					baseEvent.SelectedData));
			}
			else if(NumberValueType.Random == this.type)
			{
				// The upper bound is passed as max + 1 and the result is capped at max. With min 2
				// and max 5, the call receives 2 and 6, and any result above 5 comes back as 5.
				return Mathf.Min(UnityWrapper.Range(this.min, this.max + 1), this.max);
			}
			// Time types arrive from the helper as floats and lose their fraction, so any delta
			// time below one second becomes 0. A game variable with no handler also ends here.
			return (int)NumberValueHelper.GetValue(this.type, this.key, this.min, this.max);
		}

		/// <summary>
		/// Gets the info text shown in the node editor.
		/// </summary>
		public string GetInfoText()
		{
			if(NumberValueType.GameVariable == this.type)
			{
				// Same format as the float version: key, then the origin's info text in
				// parentheses.
				return this.key + " (" + this.variableOrigin.GetInfoText() + ")";
			}
			return NumberValueHelper.GetInfoText(this.type, this.value, this.key, this.formulaID, this.min, this.max);
		}
	}
}
