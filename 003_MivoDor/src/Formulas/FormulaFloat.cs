/*
 * Resolves the float a formula step uses, from a source picked by the type field. GetValue returns
 * the stored value directly, reads a game variable from the global store or from the variables in
 * a formula call's selected data, or runs another formula with a new call. Every other type goes
 * to NumberValueHelper with the key and random bounds. GetInfoText builds the node editor label
 * the same way, with its own text only for game variables.
 */
namespace MivoDor.Formulas
{
	/// <summary>
	/// A float value used by a formula step: a defined value or a value from a variable, formula, time or random.
	/// </summary>
	public class FormulaFloat : BaseData
	{
		[ORKEditorHelp("Value Type", "Select where the value comes from:\n" +
			"- Value: A defined value.\n" +
			"- Game Variable: The value of a game variable (float).\n" +
			"- Player Prefs: The value of a PlayerPrefs float variable.\n" +
			"- Formula: The result of another formula, using the same user, target and selected data.\n" +
			"- Game Time: The time in seconds the game is running.\n" +
			"- Time Of Day: The seconds since midnight (system time).\n" +
			"- Date And Time: The days since 1970 (system time).\n" +
			"- Random: A random value between minimum and maximum.\n" +
			"- Delta Time: The time in seconds since the last frame.", "")]
		public NumberValueType type = NumberValueType.Value;

		[ORKEditorHelp("Value", "The value that will be used.", "")]
		[ORKEditorLayout("type", NumberValueType.Value, endCheckGroup = true)]
		public float value = 0;

		/// <summary>
		/// Only read for the Game Variable type; when false, GetValue reads ORK.Game.Variables
		/// instead.
		/// </summary>
		[ORKEditorHelp("Use Selected Data", "Use the variables of the selected data stored with the selected key.\n" +
			"If disabled, the global variables are used.", "")]
		[ORKEditorLayout("type", NumberValueType.GameVariable)]
		public bool useSelectedData = false;

		[ORKEditorHelp("Selected Key", "The key of the selected data that holds the variables.", "")]
		[ORKEditorInfo(expandWidth = true)]
		[ORKEditorLayout("useSelectedData", true, endCheckGroup = true, endGroups = 2)]
		public string selectedKey = "";

		/// <summary>
		/// Shared by the Game Variable and Player Prefs types, and also passed to NumberValueHelper
		/// for every other type.
		/// </summary>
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
		/// Becomes the result of the new formula call before its first step runs.
		/// </summary>
		[ORKEditorHelp("Initial Value", "The initial value of the formula.", "")]
		[ORKEditorLayout(endCheckGroup = true)]
		public float formulaInitial = 0;

		[ORKEditorHelp("Minimum", "The minimum random value (inclusive).", "")]
		[ORKEditorLayout("type", NumberValueType.Random)]
		public float min = 0;

		[ORKEditorHelp("Maximum", "The maximum random value (inclusive).", "")]
		[ORKEditorLayout(endCheckGroup = true)]
		public float max = 0;


		/// <summary>
		/// Creates a new formula float with the value 0.
		/// </summary>
		public FormulaFloat()
		{
		}

		/// <summary>
		/// Creates a new formula float with a defined value.
		/// </summary>
		/// <param name="value">The value.</param>
		public FormulaFloat(float value)
		{
			this.value = value;
		}


		/// <summary>
		/// Gets the value.
		/// </summary>
		/// <param name="call">The formula call.</param>
		public float GetValue(FormulaCall call)
		{
			if(NumberValueType.Value == this.type)
			{
				return this.value;
			}
			else if(NumberValueType.GameVariable == this.type)
			{
				if(this.useSelectedData)
				{
					// Only the first variable handler found under the selected key is read.
					VariableHandler handler = SelectedDataHelper.GetFirstVariableHandler(
						call.selectedData.Get(this.selectedKey));
					// With no handler, this branch returns nothing and control falls through to
					// the NumberValueHelper call at the end.
					if(handler != null)
					{
						return handler.GetFloat(this.key);
					}
				}
				else
				{
					return ORK.Game.Variables.GetFloat(this.key);
				}
			}
			else if(NumberValueType.Formula == this.type)
			{
				// A new call leaves the caller's result untouched, so the nested formula starts
				// from formulaInitial rather than from the current value.
				FormulaCall call2 = new FormulaCall(this.formulaInitial, call.user, call.target, call.selectedData);
				// Copied so that a preview stays a preview through nested formulas.
				call2.isPreview = call.isPreview;
				return ORK.Formulas.Get(this.formulaID).Calculate(call2);
			}
			return NumberValueHelper.GetValue(this.type, this.key, this.min, this.max);
		}

		/// <summary>
		/// Gets the info text shown in the node editor.
		/// </summary>
		public string GetInfoText()
		{
			if(NumberValueType.GameVariable == this.type)
			{
				// For example, key "hp" with selected key "user" gives "hp (Selected user)",
				// otherwise "hp (Global)".
				return this.key + (this.useSelectedData ? " (Selected " + this.selectedKey + ")" : " (Global)");
			}
			return NumberValueHelper.GetInfoText(this.type, this.value, this.key, this.formulaID, this.min, this.max);
		}
	}
}
