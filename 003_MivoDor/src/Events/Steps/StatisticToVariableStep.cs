using UnityEngine;
using System;
using MivoDor;

namespace MivoDor.Events.Steps
{
	/// <summary>
	/// Statistic To Variable Step.
	/// </summary>
	[ORKEditorHelp("Statistic To Variable", "Stores a selected statistic value into a float game variable.", "")]
	[ORKEventStep(typeof(BaseEvent))]
	[ORKNodeInfo(new string[] { "Game/Statistic", "Value/Variable" })]
	public class StatisticToVariableStep : BaseEventStep
	{
		/// <summary>
		/// The selection of the statistic entry.
		/// </summary>
		public StatisticSelection selection = new StatisticSelection();
		
		/// <summary>
		/// The origin of the variable.
		/// </summary>
		[ORKEditorInfo(separator=true, labelText="Variable Settings")]
		public EventVariableOrigin variableOrigin = new EventVariableOrigin();
		/// <summary>
		/// The key of the variable.
		/// </summary>
		[ORKEditorInfo(separator=true, labelText="Variable Key")]
		public EventString key = new EventString();
		/// <summary>
		/// The value operator.
		/// </summary>
		[ORKEditorHelp("Operator", "Defines how the variable will be changed:\n" +
		               "- Add: Adds the value to the current value of the variable.\n" +
		               "- Sub: Subtracts the value from the current value of the variable.\n" +
		               "- Multiply: Multiplies the current value of the variable with the value.\n" +
		               "- Divide: Divides the current value of the variable by the value.\n" +
		               "- Modulo: Uses the modulo operator, current value of the variable % the value.\n" +
		               "- Power Of: The current variable value to the power of the value.\n" +
		               "- Log: The current variable value is used in a logarithmic calculation with the value as base.\n" +
		               "- Set: Sets the current variable value to the value.", "")]
		public FormulaOperator floatOperator = FormulaOperator.Set;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="StatisticToVariableStep"/> class.
		/// </summary>
		public StatisticToVariableStep()
			: base()
		{
		}
		
		/// <summary>
		/// Sets the data.
		/// </summary>
		/// <param name="data">Data.</param>
		public override void SetData (DataObject data)
		{
			base.SetData (data);
			
			// Variable settings are only read when an "origin" entry exists. Otherwise the
			// defaults from the field initializer stay.
			if(data.Contains<int>("origin"))
			{
				this.variableOrigin.SetData(data);
			}
		}
		
		/// <summary>
		/// Execute the specified event.
		/// </summary>
		/// <param name="baseEvent">Base event.</param>
		public override void Execute (BaseEvent baseEvent)
		{
			// The statistic is combined with the variable's current value by the chosen operator.
			// With Set it replaces that value, and with Add a current value of 5 and a statistic
			// of 3 give 8.
			this.variableOrigin.ChangeFloat(baseEvent, this.key.GetValue(baseEvent), 
			                                this.selection.Get(baseEvent), this.floatOperator);
			
			// There is no fail branch, so the event always continues with next, whatever the
			// statistic or variable held.
			baseEvent.StepFinished(this.next);
		}
		
		/// <summary>
		/// Gets the node details.
		/// </summary>
		/// <returns>The node details.</returns>
		public override string GetNodeDetails()
		{
			return this.variableOrigin.GetInfoText()+": "+this.selection.GetInfoText();
		}
	}
}
