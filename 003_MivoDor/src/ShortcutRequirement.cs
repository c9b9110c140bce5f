using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// Requirements of a shortcut slot's content: variable conditions checked on the shortcut's
	/// variables or the global variables.
	/// </summary>
	public class ShortcutRequirement : BaseData
	{
		[ORKEditorHelp("Use Shortcut Variables", "Check the variables of the shortcut (item, ability, equipment), if available.\n" +
			"If disabled, the global variables are checked.", "")]
		public bool useShortcutVariables = false;

		[ORKEditorInfo(separator = true, labelText = "Variable Conditions")]
		public VariableCondition variableCondition = new VariableCondition();

		/// <summary>
		/// Initializes a new instance of the <see cref="ShortcutRequirement"/> class.
		/// </summary>
		public ShortcutRequirement() : base()
		{
		}

		/// <summary>
		/// Checks the requirements for a shortcut.
		/// </summary>
		/// <returns><c>true</c>, if the requirements are met.</returns>
		/// <param name="shortcut">The shortcut (can be <c>null</c>).</param>
		public bool Check(IShortcut shortcut)
		{
			VariableHandler handler = ORK.Game.Variables;
			if(this.useShortcutVariables)
			{
				IVariableSource source = shortcut as IVariableSource;
				if(source != null && source.HasVariables)
				{
					handler = source.Variables;
				}
			}
			return this.variableCondition.CheckVariables(handler);
		}
	}
}
