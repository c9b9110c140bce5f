namespace MivoDor
{
	/// <summary>
	/// Combatant selection settings: the menus used to select a combatant (e.g. the target of an item).
	/// </summary>
	public class CombatantSelectionsSettings : BaseLanguageSettings<CombatantSelectionSetting>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.CombatantSelectionsSettings"/> class.
		/// </summary>
		/// <param name="project">Project.</param>
		public CombatantSelectionsSettings(ORKProjectAsset project) : base()
		{
			this.LoadProject(project);
			this.SetRealIDs(this.data);
		}

		/// <summary>
		/// Gets the filename.
		/// </summary>
		public override string FILENAME
		{
			get
			{
				return "combatantSelections";
			}
		}

		/// <summary>
		/// Gets the type of the data.
		/// </summary>
		public override ORKDataType DataType
		{
			get
			{
				return ORKDataType.CombatantSelections;
			}
		}
	}
}
