using MivoDor.Formulas;

namespace MivoDor
{
	/// <summary>
	/// A float value: a defined value, a variable, a PlayerPrefs value, a formula result, a time
	/// or a random value.
	/// </summary>
	public class FloatValue : BaseData
	{
		[ORKEditorHelp("Value Type", "Select where the value comes from:\n" +
			"- Value: A defined value.\n" +
			"- Game Variable: The value of a float variable.\n" +
			"- Player Prefs: The value of a PlayerPrefs float variable.\n" +
			"- Formula: The result of a formula.\n" +
			"- Game Time: The time in seconds the game is running.\n" +
			"- Time Of Day: The seconds since midnight (system time).\n" +
			"- Date And Time: The days since 1970 (system time).\n" +
			"- Random: A random value between minimum and maximum.\n" +
			"- Delta Time: The time in seconds since the last frame.", "")]
		public NumberValueType type = NumberValueType.Value;

		[ORKEditorHelp("Value", "The value that will be used.", "")]
		[ORKEditorLayout("type", NumberValueType.Value, endCheckGroup = true)]
		public float value = 0;

		[ORKEditorHelp("Variable Origin", "Select which variables are used:\n" +
			"- Local: The local variables of the caller.\n" +
			"- Global: The game variables.\n" +
			"- Object: The variables of the user.\n" +
			"- Selected: The variables of the target.", "")]
		[ORKEditorLayout("type", NumberValueType.GameVariable, endCheckGroup = true)]
		public VariableOrigin origin = VariableOrigin.Global;

		[ORKEditorHelp("Key", "The key (name) of the variable or PlayerPrefs variable that holds the value.", "")]
		[ORKEditorInfo(expandWidth = true, isVariableField = true)]
		[ORKEditorLayout(new string[] {"type", "type"},
			new object[] {NumberValueType.GameVariable, NumberValueType.PlayerPrefs},
			needed = Needed.One, endCheckGroup = true)]
		public string key = "";

		[ORKEditorHelp("Formula", "Select the formula that will be used (with user and target of the caller).", "")]
		[ORKEditorInfo(ORKDataType.Formulas)]
		[ORKEditorLayout("type", NumberValueType.Formula)]
		public int formulaID = 0;

		[ORKEditorHelp("Initial Value", "The initial value of the formula.", "")]
		[ORKEditorLayout(endCheckGroup = true)]
		public float formulaInitial = 0;

		[ORKEditorHelp("Minimum", "The minimum random value.", "")]
		[ORKEditorLayout("type", NumberValueType.Random)]
		public float min = 0;

		[ORKEditorHelp("Maximum", "The maximum random value.", "")]
		[ORKEditorLayout(endCheckGroup = true)]
		public float max = 0;

		/// <summary>
		/// Creates a value of 0.
		/// </summary>
		public FloatValue()
		{
		}

		/// <summary>
		/// Creates a defined value.
		/// </summary>
		public FloatValue(float value)
		{
			this.value = value;
		}

		/// <summary>
		/// True if the value is a formula result.
		/// </summary>
		public bool IsFormula()
		{
			return NumberValueType.Formula == this.type;
		}

		/// <summary>
		/// Gets the value for a combatant (as user and target).
		/// </summary>
		public float GetValue(Combatant combatant)
		{
			return this.GetValue(combatant, combatant, null, null);
		}

		/// <summary>
		/// Gets the value for the user and target.
		/// </summary>
		public float GetValue(Combatant user, Combatant target)
		{
			return this.GetValue(user, target, null, null);
		}

		/// <summary>
		/// Gets the value for the user and target, with the caller's local variables and selected data.
		/// </summary>
		public float GetValue(Combatant user, Combatant target, VariableHandler localVariables, SelectedDataHandler selectedData)
		{
			if(NumberValueType.Value == this.type)
			{
				return this.value;
			}
			else if(NumberValueType.GameVariable == this.type)
			{
				VariableHandler handler = ORK.Game.Variables;
				if(VariableOrigin.Local == this.origin)
				{
					handler = localVariables;
				}
				else if(VariableOrigin.Object == this.origin)
				{
					handler = VariableHandler.GetHandler(user);
				}
				else if(VariableOrigin.Selected == this.origin)
				{
					handler = VariableHandler.GetHandler(target);
				}
				return handler != null ? handler.GetFloat(this.key) : 0;
			}
			else if(NumberValueType.Formula == this.type)
			{
				return ORK.Formulas.Get(this.formulaID).Calculate(
					new FormulaCall(this.formulaInitial, user, target, selectedData));
			}
			return NumberValueHelper.GetValue(this.type, this.key, this.min, this.max);
		}
	}
}
