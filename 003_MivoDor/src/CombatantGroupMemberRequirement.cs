namespace MivoDor
{
	/// <summary>
	/// Combatant group member requirement.
	/// </summary>
    public class CombatantGroupMemberRequirement : BaseData
    {	
		[ORKEditorLayout("checkDifficulty", true, endCheckGroup=true, autoInit=true)]
		public DifficultyCheck difficultyCheck;

		[ORKEditorHelp("Check Difficulty", "Only use the combatant at certain difficulties.", "")]
		public bool checkDifficulty = false;
		
		[ORKEditorInfo(separator=true, labelText="Variable Conditions")]
		public VariableCondition variableCondition = new VariableCondition();
		

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.CombatantGroupMemberRequirement"/> class.
		/// </summary>
		public CombatantGroupMemberRequirement()
		{
		}
		

		/// <summary>
		/// Checks the requirements.
		/// </summary>
		/// <returns><c>true</c> if all checks were met</returns>
		/// <remarks>Checks the variable conditions and the difficulty settings.</remarks>
		public bool Check()
		{
			// difficultyCheck is only read when checkDifficulty is true. The variable conditions
			// are always checked.
			if ((this.checkDifficulty == false || this.difficultyCheck.Check() == true) 
			    && this.variableCondition.CheckVariables() == true)
			{
				return true;
			}
			return false;
		}
    }
}
