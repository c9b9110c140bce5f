namespace MivoDor
{
	/// <summary>
	/// The BattleGridFormation entries of the project.
	/// </summary>
	public class BattleGridFormationsSettings : BaseLanguageSettings<BattleGridFormation>
	{
		/// <summary>
		/// Loads the entries from the project.
		/// </summary>
		/// <param name="project">The project.</param>
		public BattleGridFormationsSettings(ORKProjectAsset project) : base()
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
				return "battleGridFormations";
			}
		}

		/// <summary>
		/// The data type of the entries.
		/// </summary>
		public override ORKDataType DataType
		{
			get
			{
				return ORKDataType.BattleGridFormations;
			}
		}
	}
}
