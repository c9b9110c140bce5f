namespace MivoDor
{
	/// <summary>
	/// The variables of an item, equipment or ability instance: saving, initial changes and
	/// changes made whenever the variables change.
	/// </summary>
	public class ShortcutVariableChanges : BaseData
	{
		/// <summary>
		/// Whether the instance's variables are saved with the game.
		/// </summary>
		[ORKEditorHelp("Save Variables", "The variables of an instance are saved with the game.", "")]
		[ORKEditorInfo("Variable Settings", "Each instance has its own variables.", "")]
		public bool variableSave = false;

		/// <summary>
		/// Whether the changes are done again when loading a saved instance.
		/// </summary>
		[ORKEditorHelp("Use When Loading", "The variable changes are also used when loading a saved instance.", "")]
		[ORKEditorLayout("variableSave", true, endCheckGroup = true)]
		public bool variableUseWhenLoading = false;

		/// <summary>
		/// Whether variable text codes in the description are replaced.
		/// </summary>
		[ORKEditorHelp("Variable Description", "Variable text codes in the description are replaced by the instance's variables.", "")]
		public bool useVariableDescription = false;

		/// <summary>
		/// The changes done when an instance is created.
		/// </summary>
		[ORKEditorInfo("Initial Variable Changes", "Changes the variables when an instance is created.", "", endFoldout = true)]
		public VariableSetter variableChanges = new VariableSetter();

		/// <summary>
		/// Whether the update changes are used.
		/// </summary>
		[ORKEditorHelp("Use Update Changes", "Changes the variables each time a variable of the instance changes.", "")]
		public bool useUpdateVariableChanges = false;

		/// <summary>
		/// The changes done each time a variable changes.
		/// </summary>
		[ORKEditorInfo("Update Variable Changes", "Changes the variables each time a variable of the instance changes.", "", endFoldout = true, endFolds = 2)]
		[ORKEditorLayout("useUpdateVariableChanges", true, endCheckGroup = true, autoInit = true)]
		public VariableSetter updateVariableChanges;

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.ShortcutVariableChanges"/> class.
		/// </summary>
		public ShortcutVariableChanges()
		{
		}

		/// <summary>
		/// Gets whether there are update changes.
		/// </summary>
		public bool HasUpdateChanges
		{
			get
			{
				return this.useUpdateVariableChanges
					&& this.updateVariableChanges != null
					&& this.updateVariableChanges.HasChanges;
			}
		}
	}
}
