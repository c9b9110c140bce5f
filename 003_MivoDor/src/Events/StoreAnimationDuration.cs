namespace MivoDor.Events
{
	using UnityEngine;

	using MivoDor;
	using MivoDor.Behaviours;
	
	/// <summary>
	/// Store animation duration.
	/// </summary>
	public class StoreAnimationDuration : BaseData
	{
		/// <summary>
		/// The variable origin.
		/// </summary>
		[ORKEditorInfo(separator=true,labelText="Variable Settings")]
		[ORKEditorLayout(autoInit=true)]
		public EventVariableOrigin variableOrigin;

		/// <summary>
		/// The variable key.
		/// </summary>
		[ORKEditorInfo(separator=true,labelText="Variable Key")]
		[ORKEditorLayout(autoInit=true)]
		public EventString key;
		

		/// <summary>
		/// Store the duration or not.
		/// </summary>
		[ORKEditorHelp("Store Duration", "Store the duration of the" +
			" animation into a float game variable.", "")]
		public bool store = false;
		
		/// <summary>
		/// The normalized time of the animation.
		/// </summary>
		[ORKEditorHelp("Normalized Time (0-1)", "Define which amount of the" +
			" animation's play time to store.\nThe value is defined between" +
			" 0 and 1, 0 being no time and 1 being full time.\nE.g. 0.5" +
			" will store half of the animation's duration.",
			"")]
		[ORKEditorLayout("store", true)]
		[ORKEditorLimit(0f, 1f)]
		public float normalizedTime = 1;

		/// <summary>
		/// The operator.
		/// </summary>
		[ORKEditorHelp("Operator", "Defines how the variable will be" +
			" changed:\n- Add: Adds the value to the current value of the" +
			" variable.\n- Sub: Subtracts the value from the current value" +
			" of the variable.\n- Multiply: Multiplies the current value" +
			" of the variable with the value.\n" +
			"- Divide: Divides the current value of the variable by the" +
			" value.\n- Modulo: Uses the modulo operator," +
			" current value of the variable % the value.\n" +
			"- Power Of: The current variable value to the power of the" +
			" value.\n- Log: The current variable value is used in a" +
			" logarithmic calculation with the value as base.\n" +
			"- Set: Sets the current variable value to the value.", "")]
		[ORKEditorLayout(endCheckGroup = true)]
		public FormulaOperator floatOperator = FormulaOperator.Set;

		
		/// <summary>
		/// Creates a new instance of <see cref="StoreAnimationDuration"/>.
		/// </summary>
		public StoreAnimationDuration()
		{}
		

		/// <summary>
		/// Stores the duration.
		/// </summary>
		/// <param name="baseEvent">The event instance.</param>
		/// <param name="duration">The duration.</param>
		public void Store(BaseEvent baseEvent, float duration)
		{
			// When storing is off nothing is written, and the variable keeps its previous value.
			if (store)
			{
				// The stored amount is the duration scaled by the normalized time. For example, a
				// 2.0 second animation with normalizedTime 0.5 stores 1.0. The key is resolved on
				// each call. Set overwrites the variable, while the other operators combine the
				// amount with the current value.
				this.variableOrigin.ChangeFloat(baseEvent,
					this.key.GetValue(baseEvent), duration*this.normalizedTime,
					this.floatOperator);
			}
		}
		
	}
}
