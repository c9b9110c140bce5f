/*
 * Decides whether one keyed variable of a variable handler matches a configured value, then
 * compares that outcome with the expected validity. String and bool variables are tested for
 * equality, float variables go through the handler's float check, and Vector3 variables are
 * reduced to their distance from a configured point before the same float check is applied.
 */
using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// Checks one variable of a variable handler.
	/// </summary>
	public class VariableCheck : BaseData
	{
		[ORKEditorHelp("Variable Key", "The key of the variable that will be checked.", "")]
		[ORKEditorInfo(isVariableField = true)]
		public string key = "";

		[ORKEditorHelp("Variable Type", "Select the type of the variable.", "")]
		[ORKEditorInfo(isEnumToolbar = true, toolbarWidth = 75)]
		public VariableType type = VariableType.String;

		[ORKEditorHelp("Is Valid", "The check must be valid.\nIf disabled, the check must not be valid.", "")]
		public bool isValid = true;

		[ORKEditorHelp("String Value", "The value the string variable is checked for.", "")]
		[ORKEditorLayout("type", VariableType.String, endCheckGroup = true)]
		public string stringValue = "";

		[ORKEditorHelp("Bool Value", "The value the bool variable is checked for.", "")]
		[ORKEditorLayout("type", VariableType.Bool, endCheckGroup = true)]
		public bool boolValue = true;

		[ORKEditorHelp("Check Type", "Select how the float variable is checked (a Vector3 variable is checked by its distance to the value).", "")]
		[ORKEditorLayout(new string[] {"type", "type"}, VariableType.Float, VariableType.Vector3, needed = Needed.One)]
		public ValueCheckType check = ValueCheckType.IsEqual;

		[ORKEditorHelp("Float Value", "The value the float variable is checked for (or the distance of a Vector3 variable).", "")]
		public float floatValue = 0;

		[ORKEditorHelp("Float Value 2", "The upper value of range checks.", "")]
		[ORKEditorLayout(endCheckGroup = true)]
		public float floatValue2 = 0;

		[ORKEditorHelp("Vector3 Value", "The value the Vector3 variable's distance is checked to.", "")]
		[ORKEditorLayout("type", VariableType.Vector3, endCheckGroup = true)]
		public Vector3 vector3Value = Vector3.zero;

		/// <summary>
		/// Checks the variable of the handler.
		/// </summary>
		public bool Check(VariableHandler handler)
		{
			// Stays false for a null handler and for variable types other than the four handled
			// here, such as Portrait or Party.
			bool result = false;
			if(handler != null)
			{
				if(VariableType.String == this.type)
				{
					// A missing string variable reads as "", so the default empty stringValue
					// matches it.
					result = handler.GetString(this.key) == this.stringValue;
				}
				else if(VariableType.Bool == this.type)
				{
					result = handler.GetBool(this.key) == this.boolValue;
				}
				else if(VariableType.Float == this.type)
				{
					result = handler.CheckFloat(this.key, this.floatValue, this.floatValue2, this.check);
				}
				else if(VariableType.Vector3 == this.type)
				{
					// For example, a stored (3, 4, 0) checked against the zero vector gives a
					// distance of 5, which is then tested against floatValue and floatValue2 using
					// check.
					result = ValueHelper.CheckValue(Vector3.Distance(handler.GetVector3(this.key), this.vector3Value),
						this.floatValue, this.floatValue2, this.check);
				}
			}
			// When isValid is false the outcome is inverted, so a failed comparison, or a null
			// handler, returns true.
			return result == this.isValid;
		}
	}
}
