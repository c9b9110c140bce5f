namespace MivoDor
{
	/// <summary>
	/// The ability developments of the project.
	/// </summary>
	public class AbilityDevelopmentsSettings : BaseLanguageSettings<AbilityDevelopment>
	{
		/// <summary>
		/// Loads the entries from the project.
		/// </summary>
		/// <param name="project">The project.</param>
		public AbilityDevelopmentsSettings(ORKProjectAsset project) : base()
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
				return "abilityDevelopments";
			}
		}

		/// <summary>
		/// The data type of the entries.
		/// </summary>
		public override ORKDataType DataType
		{
			get
			{
				return ORKDataType.AbilityDevelopments;
			}
		}
	}
}
