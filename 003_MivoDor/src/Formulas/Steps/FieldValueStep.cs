using MivoDor.Reflection;

namespace MivoDor.Formulas.Steps
{
	/// <summary>
	/// The value of a field or property of a component on a combatant's game object, or of a
	/// static field or property of a class, is used.
	/// </summary>
	[ORKNodeInfo("Function")]
	[ORKEditorHelp("Field Value", "The value of a field or property of a component on a combatant's game object " +
		"(or a static field/property of a class) is used.\nSupports int and float values.", "")]
	public class FieldValueStep : BaseFormulaStep
	{
		/// <summary>
		/// The operator decides how this formula step is calculated to the current value of the formula.
		/// </summary>
		[ORKEditorHelp("Operator", "The operator decides how this formula step is calculated to the current value" +
			" of the formula:" +
			"\n- Add: Adds this step's result to the current value of the formula." +
			"\n- Sub: Subtracts this step's result from the current value of the formula." +
			"\n- Multiply: Multiplies the current value of the formula with this step's value." +
			"\n- Divide: Divides the current value of the formula by this step's value." +
			"\n- Modulo: Uses the modulo operator, current value of the formula % this step's value." +
			"\n- Power Of: The current formula value to the power of this step's value." +
			"\n- Log: The current formula value is used in a logarithmic calculation with this step's value as base." +
			"\n- Set: Sets the current formula value to this step's result.", "")]
		public FormulaOperator formulaOperator = FormulaOperator.Set;

		/// <summary>
		/// A static field or property of the class is used.
		/// </summary>
		[ORKEditorHelp("Is Static", "A static field/property of the class is used.\n" +
			"If disabled, a component on the combatant's game object is used.", "")]
		[ORKEditorInfo(separator = true)]
		public bool isStatic = false;

		/// <summary>
		/// The name of the component or class.
		/// </summary>
		[ORKEditorHelp("Class Name", "The name of the component or class that contains the field/property.", "")]
		[ORKEditorInfo(expandWidth = true)]
		public string name = "";

		/// <summary>
		/// The combatant whose game object holds the component.
		/// </summary>
		[ORKEditorInfo(separator = true)]
		[ORKEditorLayout("isStatic", false, endCheckGroup = true)]
		public FormulaStatusOrigin origin = new FormulaStatusOrigin();

		/// <summary>
		/// The field or property.
		/// </summary>
		[ORKEditorInfo(separator = true)]
		public FormulaGetFieldValue field = new FormulaGetFieldValue();

		/// <summary>
		/// Creates a field value step.
		/// </summary>
		public FieldValueStep()
		{
		}

		/// <summary>
		/// Uses the value of the field with the operator (no change if it isn't a number).
		/// </summary>
		/// <returns>The next step.</returns>
		/// <param name="call">The formula call.</param>
		public override int Calculate(FormulaCall call)
		{
			object instance = null;
			if(!this.isStatic)
			{
				Combatant combatant = this.origin.GetCombatant(call);
				instance = combatant != null ? ComponentHelper.Get(combatant.GameObject, this.name) : null;
			}
			object value = this.field.GetValue(instance, this.name, this.isStatic, call);
			if(value is int || value is float)
			{
				ValueHelper.UseOperator(ref call.result, System.Convert.ToSingle(value), this.formulaOperator);
			}
			return this.next;
		}

		/// <summary>
		/// Gets the details of the node shown in the node editor.
		/// </summary>
		public override string GetNodeDetails()
		{
			return this.formulaOperator + " " + (this.isStatic ? "" : this.origin.GetInfoText() + ": ") +
				this.name + "." + this.field.fieldName;
		}
	}
}
