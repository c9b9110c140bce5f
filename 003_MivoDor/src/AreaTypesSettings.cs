namespace MivoDor
{
	/// <summary>
	/// The area types of the project.
	/// </summary>
	public class AreaTypesSettings : BaseLanguageSettings<AreaType>
	{
		/// <summary>
		/// Creates the settings with the project's data.
		/// </summary>
		/// <param name="project">The project.</param>
		public AreaTypesSettings(ORKProjectAsset project)
		{
			this.LoadProject(project);
			this.SetRealIDs();
		}

		/// <summary>
		/// The file name of the data.
		/// </summary>
		public override string FILENAME
		{
			get { return "areaTypes"; }
		}

		/// <summary>
		/// The data type of the entries.
		/// </summary>
		public override ORKDataType DataType
		{
			get { return ORKDataType.AreaTypes; }
		}
	}
}
