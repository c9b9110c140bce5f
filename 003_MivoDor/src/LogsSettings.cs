namespace MivoDor
{
	/// <summary>
	/// Log settings.
	/// </summary>
	public class LogsSettings : BaseLanguageSettings<Log>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.LogsSettings"/> class.
		/// </summary>
		/// <param name="project">Project.</param>
		public LogsSettings(ORKProjectAsset project) : base()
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
				return "logs";
			}
		}

		/// <summary>
		/// Gets the type of the data.
		/// </summary>
		public override ORKDataType DataType
		{
			get
			{
				return ORKDataType.Logs;
			}
		}
	}
}
