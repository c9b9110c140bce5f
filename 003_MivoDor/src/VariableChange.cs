/*
 * Applies one configured change to a variable handler: the type field decides which of the value
 * fields is used, string and bool values are written directly, and float and Vector3 values are
 * handed to the handler together with their operator.
 */
using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// Changes one variable of a variable handler.
	/// </summary>
	public class VariableChange : BaseData
	{
		[ORKEditorHelp("Variable Key", "The key of the variable that will be changed.", "")]
		[ORKEditorInfo(isVariableField = true)]
		public string key = "";

		[ORKEditorHelp("Variable Type", "Select the type of the variable.", "")]
		[ORKEditorInfo(isEnumToolbar = true, toolbarWidth = 75)]
		public VariableType type = VariableType.String;

		[ORKEditorHelp("String Value", "The value the string variable is set to.", "")]
		[ORKEditorLayout("type", VariableType.String, endCheckGroup = true)]
		public string stringValue = "";

		[ORKEditorHelp("Bool Value", "The value the bool variable is set to.", "")]
		[ORKEditorLayout("type", VariableType.Bool, endCheckGroup = true)]
		public bool boolValue = true;

		/// <summary>
		/// Only read when type is Float; this layout group stays open so the float value below is
		/// shown with it.
		/// </summary>
		[ORKEditorHelp("Operator", "Select how the float variable is changed by the value.", "")]
		[ORKEditorLayout("type", VariableType.Float)]
		public FormulaOperator floatOperator = FormulaOperator.Set;

		[ORKEditorHelp("Float Value", "The value used to change the float variable.", "")]
		[ORKEditorLayout(endCheckGroup = true)]
		public float floatValue = 0;

		[ORKEditorHelp("Operator", "Select how the Vector3 variable is changed by the value.", "")]
		[ORKEditorLayout("type", VariableType.Vector3)]
		public Vector3Operator vector3Operator = Vector3Operator.Set;

		/// <summary>
		/// Shares the Vector3 layout group opened by the operator above, which the normalize field
		/// closes.
		/// </summary>
		[ORKEditorHelp("Vector3 Value", "The value used to change the Vector3 variable.", "")]
		public Vector3 vector3Value = Vector3.zero;

		/// <summary>
		/// Only passed on for Vector3 changes; it has no effect on the other types.
		/// </summary>
		[ORKEditorHelp("Normalize", "The result is normalized.", "")]
		[ORKEditorLayout(endCheckGroup = true)]
		public bool normalize = false;

		/// <summary>
		/// Changes the variable of the handler.
		/// </summary>
		public void Change(VariableHandler handler)
		{
			// A null handler makes the call do nothing.
			if(handler != null)
			{
				// Exactly one branch runs, picked by type; the value fields of the other types are
				// ignored.
				if(VariableType.String == this.type)
				{
					handler.Set(this.key, this.stringValue);
				}
				else if(VariableType.Bool == this.type)
				{
					handler.Set(this.key, this.boolValue);
				}
				else if(VariableType.Float == this.type)
				{
					handler.ChangeFloat(this.key, this.floatValue, this.floatOperator);
				}
				else if(VariableType.Vector3 == this.type)
				{
					handler.ChangeVector3(this.key, this.vector3Value, this.vector3Operator, this.normalize);
				}
			}
		}
	}
}
