namespace MivoDor
{
	/// <summary>
	/// The BattleRangeTemplate entries of the project.
	/// </summary>
	public class BattleRangeTemplatesSettings : BaseLanguageSettings<BattleRangeTemplate>
	{
		/// <summary>
		/// Loads the entries from the project.
		/// </summary>
		/// <param name="project">The project.</param>
		public BattleRangeTemplatesSettings(ORKProjectAsset project) : base()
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
				return "battleRangeTemplates";
			}
		}

		/// <summary>
		/// The data type of the entries.
		/// </summary>
		public override ORKDataType DataType
		{
			get
			{
				return ORKDataType.BattleRangeTemplates;
			}
		}
	}
}
