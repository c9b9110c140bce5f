namespace MivoDor
{
	/// <summary>
	/// Faction settings.
	/// </summary>
	public class FactionsSettings : BaseLanguageSettings<FactionSetting>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.FactionsSettings"/> class.
		/// </summary>
		/// <param name="project">Project.</param>
		public FactionsSettings(ORKProjectAsset project) : base()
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
				return "factions";
			}
		}

		/// <summary>
		/// Gets the type of the data.
		/// </summary>
		public override ORKDataType DataType
		{
			get
			{
				return ORKDataType.Factions;
			}
		}
	}
}
