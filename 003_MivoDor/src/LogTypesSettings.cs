namespace MivoDor
{
	/// <summary>
	/// Log type settings.
	/// </summary>
	public class LogTypesSettings : BaseLanguageSettings<LogType>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.LogTypesSettings"/> class.
		/// </summary>
		/// <param name="project">Project.</param>
		public LogTypesSettings(ORKProjectAsset project) : base()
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
				return "logTypes";
			}
		}

		/// <summary>
		/// Gets the type of the data.
		/// </summary>
		public override ORKDataType DataType
		{
			get
			{
				return ORKDataType.LogTypes;
			}
		}
	}
}
