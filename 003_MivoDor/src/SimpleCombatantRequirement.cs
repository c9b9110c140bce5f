namespace MivoDor
{
	/// <summary>
	/// Requirements on a combatant: status requirements (own or a template) and variable
	/// conditions.
	/// </summary>
	public class SimpleCombatantRequirement : BaseData
	{
		/// <summary>
		/// Use a status requirement template.
		/// </summary>
		[ORKEditorHelp("Use Template", "Use a status requirement template instead of own requirements.", "")]
		public bool useTemplate = false;

		/// <summary>
		/// The status requirement template.
		/// </summary>
		[ORKEditorHelp("Template", "Select the status requirement template.", "")]
		[ORKEditorInfo(ORKDataType.StatusRequirementTemplate)]
		[ORKEditorLayout("useTemplate", true)]
		public int templateID = 0;

		/// <summary>
		/// All or one of the requirements must be met.
		/// </summary>
		[ORKEditorHelp("Needed", "Select if all or only one of the requirements must be met.", "")]
		[ORKEditorLayout(elseCheckGroup = true)]
		public Needed needed = Needed.All;

		/// <summary>
		/// The status requirements.
		/// </summary>
		[ORKEditorLayout(endCheckGroup = true)]
		public StatusRequirement[] req = new StatusRequirement[0];

		/// <summary>
		/// The variable conditions.
		/// </summary>
		[ORKEditorInfo(separator = true, labelText = "Variable Conditions")]
		public VariableCondition variableCondition = new VariableCondition();

		/// <summary>
		/// Creates the requirements.
		/// </summary>
		public SimpleCombatantRequirement()
		{
		}

		/// <summary>
		/// Checks the requirements on a combatant (variable conditions on the game variables).
		/// </summary>
		/// <param name="combatant">The combatant.</param>
		public bool Check(Combatant combatant)
		{
			return this.Check(combatant, ORK.Game.Variables);
		}

		/// <summary>
		/// Checks the requirements on a combatant, the variable conditions on the variables.
		/// </summary>
		/// <param name="combatant">The combatant.</param>
		/// <param name="variables">The variables checked by the conditions.</param>
		public bool Check(Combatant combatant, VariableHandler variables)
		{
			bool status = this.useTemplate ?
				ORK.StatusRequirementTemplates.Get(this.templateID).Check(combatant) :
				StatusRequirement.Check(combatant, this.req, this.needed);
			return status && this.variableCondition.CheckVariables(variables);
		}
	}
}
