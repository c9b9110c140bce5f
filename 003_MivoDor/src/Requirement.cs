namespace MivoDor
{
	/// <summary>
	/// A requirement template: variable conditions and an optional difficulty check.
	/// </summary>
	public class Requirement : BaseLanguageData
	{
		/// <summary>
		/// Check the game's difficulty.
		/// </summary>
		[ORKEditorHelp("Check Difficulty", "The requirement is only met at certain difficulties.", "")]
		[ORKEditorInfo("Requirement Settings", "Define the conditions of this requirement.", "")]
		public bool checkDifficulty = false;

		/// <summary>
		/// The difficulty check.
		/// </summary>
		[ORKEditorLayout("checkDifficulty", true, endCheckGroup = true, autoInit = true)]
		public DifficultyCheck difficultyCheck;

		/// <summary>
		/// The variable conditions.
		/// </summary>
		[ORKEditorInfo(separator = true, labelText = "Variable Conditions", endFoldout = true)]
		public VariableCondition variableCondition = new VariableCondition();

		/// <summary>
		/// Creates a requirement.
		/// </summary>
		public Requirement()
		{
		}

		/// <summary>
		/// Creates a requirement with a name.
		/// </summary>
		/// <param name="name">The name.</param>
		public Requirement(string name) : base(name)
		{
		}

		/// <summary>
		/// True if the difficulty (if checked) and the variable conditions are met.
		/// </summary>
		public bool Check()
		{
			return (!this.checkDifficulty || this.difficultyCheck.Check()) &&
				this.variableCondition.CheckVariables();
		}
	}
}
