namespace MivoDor
{
	/// <summary>
	/// Research type settings.
	/// </summary>
	public class ResearchTypesSettings : BaseLanguageSettings<ResearchType>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.ResearchTypesSettings"/> class.
		/// </summary>
		/// <param name="project">Project.</param>
		public ResearchTypesSettings(ORKProjectAsset project) : base()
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
				return "researchTypes";
			}
		}

		/// <summary>
		/// Gets the type of the data.
		/// </summary>
		public override ORKDataType DataType
		{
			get
			{
				return ORKDataType.ResearchTypes;
			}
		}
	}
}
