namespace MivoDor
{
	/// <summary>
	/// A named variable condition that other settings can use.
	/// </summary>
	public class VariableConditionTemplate : BaseIndexData
	{
		[ORKEditorHelp("Name", "The name of the variable condition template.", "")]
		[ORKEditorInfo("Base Settings", "The name of the template.", "", endFoldout = true, expandWidth = true)]
		public string name = "";

		[ORKEditorInfo("Variable Condition", "The variables that will be checked.", "", endFoldout = true)]
		public VariableCondition condition = new VariableCondition();

		/// <summary>
		/// Creates an empty template.
		/// </summary>
		public VariableConditionTemplate()
		{
		}

		/// <summary>
		/// Creates a template with a name.
		/// </summary>
		public VariableConditionTemplate(string name)
		{
			this.name = name;
		}
	}
}
