namespace MivoDor
{
	/// <summary>
	/// The ability trees of the project.
	/// </summary>
	public class AbilityTreesSettings : BaseLanguageSettings<AbilityTree>
	{
		/// <summary>
		/// Loads the entries from the project.
		/// </summary>
		/// <param name="project">The project.</param>
		public AbilityTreesSettings(ORKProjectAsset project) : base()
		{
			this.LoadProject(project);
			BaseIndexData[] clb = this.data;
			this.SetRealIDs(clb);
		}

		/// <summary>
		/// The file name of the data.
		/// </summary>
		public override string FILENAME
		{
			get
			{
				return "abilityTrees";
			}
		}

		/// <summary>
		/// The data type of the entries.
		/// </summary>
		public override ORKDataType DataType
		{
			get
			{
				return ORKDataType.AbilityTrees;
			}
		}
	}
}
