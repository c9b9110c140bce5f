namespace MivoDor
{
	/// <summary>
	/// The control maps of the project.
	/// </summary>
	public class ControlMapsSettings : BaseLanguageSettings<ControlMap>
	{
		/// <summary>
		/// Creates the settings with the project's data.
		/// </summary>
		/// <param name="project">The project.</param>
		public ControlMapsSettings(ORKProjectAsset project)
		{
			this.LoadProject(project);
			this.SetRealIDs();
		}

		/// <summary>
		/// The file name of the data.
		/// </summary>
		public override string FILENAME
		{
			get { return "controlMaps"; }
		}

		/// <summary>
		/// The data type of the entries.
		/// </summary>
		public override ORKDataType DataType
		{
			get { return ORKDataType.ControlMaps; }
		}
	}
}
