namespace MivoDor
{
	/// <summary>
	/// Checks variables of a variable handler (the game variables if none is given).
	/// </summary>
	public class VariableCondition : BaseData
	{
		[ORKEditorHelp("Needed", "Either all or only one of the variable checks must be valid.", "")]
		[ORKEditorInfo(isEnumToolbar = true, toolbarWidth = 75)]
		public Needed needed = Needed.All;

		[ORKEditorArray(false, "Add Variable Check", "Adds a variable check.", "",
			"Remove", "Removes this variable check.", "", isCopy = true, isMove = true, foldout = true,
			foldoutText = new string[] {"Variable Check", "Define the variable that will be checked.", ""})]
		public VariableCheck[] condition = new VariableCheck[0];

		/// <summary>
		/// True if there are variable checks.
		/// </summary>
		public bool Has
		{
			get { return this.condition.Length > 0; }
		}

		/// <summary>
		/// Checks the game variables.
		/// </summary>
		public bool CheckVariables()
		{
			return this.CheckVariables(ORK.Game.Variables);
		}

		/// <summary>
		/// Checks the variables of the handler; without checks the condition is valid.
		/// </summary>
		public bool CheckVariables(VariableHandler handler)
		{
			if(this.condition.Length == 0)
			{
				return true;
			}
			for(int i = 0; i < this.condition.Length; i++)
			{
				bool valid = this.condition[i].Check(handler);
				if(valid && Needed.One == this.needed)
				{
					return true;
				}
				else if(!valid && Needed.All == this.needed)
				{
					return false;
				}
			}
			return Needed.All == this.needed;
		}
	}
}
