namespace MivoDor
{
	/// <summary>
	/// Console type settings.
	/// </summary>
	public class ConsoleTypesSettings : BaseLanguageSettings<ConsoleType>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.ConsoleTypesSettings"/> class.
		/// </summary>
		/// <param name="project">Project.</param>
		public ConsoleTypesSettings(ORKProjectAsset project) : base()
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
				return "consoleTypes";
			}
		}

		/// <summary>
		/// Gets the type of the data.
		/// </summary>
		public override ORKDataType DataType
		{
			get
			{
				return ORKDataType.ConsoleType;
			}
		}
	}
}
