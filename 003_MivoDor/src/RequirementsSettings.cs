namespace MivoDor
{
	/// <summary>
	/// The requirements of the project.
	/// </summary>
	public class RequirementsSettings : BaseLanguageSettings<Requirement>
	{
		/// <summary>
		/// Loads the entries from the project.
		/// </summary>
		/// <param name="project">The project.</param>
		public RequirementsSettings(ORKProjectAsset project) : base()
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
				return "requirements";
			}
		}

		/// <summary>
		/// The data type of the entries.
		/// </summary>
		public override ORKDataType DataType
		{
			get
			{
				return ORKDataType.Requirements;
			}
		}
	}
}
