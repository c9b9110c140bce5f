namespace MivoDor
{
	/// <summary>
	/// Log text settings.
	/// </summary>
	public class LogTextsSettings : BaseLanguageSettings<LogText>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.LogTextsSettings"/> class.
		/// </summary>
		/// <param name="project">Project.</param>
		public LogTextsSettings(ORKProjectAsset project) : base()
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
				return "logTexts";
			}
		}

		/// <summary>
		/// Gets the type of the data.
		/// </summary>
		public override ORKDataType DataType
		{
			get
			{
				return ORKDataType.LogTexts;
			}
		}
	}
}
