namespace MivoDor
{
	/// <summary>
	/// The status bonuses of the project.
	/// </summary>
	public class StatusBonusesSettings : BaseLanguageSettings<MivoDor.Bonus.StatusBonus>
	{
		/// <summary>
		/// Loads the entries from the project.
		/// </summary>
		/// <param name="project">The project.</param>
		public StatusBonusesSettings(ORKProjectAsset project) : base()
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
				return "statusBonuses";
			}
		}

		/// <summary>
		/// The data type of the entries.
		/// </summary>
		public override ORKDataType DataType
		{
			get
			{
				return ORKDataType.StatusBonuses;
			}
		}
	}
}
