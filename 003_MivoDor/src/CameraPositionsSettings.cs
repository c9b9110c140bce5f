namespace MivoDor
{
	/// <summary>
	/// The camera positions of the project.
	/// </summary>
	public class CameraPositionsSettings : BaseLanguageSettings<CameraPosition>
	{
		/// <summary>
		/// Creates the settings with the project's data.
		/// </summary>
		/// <param name="project">The project.</param>
		public CameraPositionsSettings(ORKProjectAsset project)
		{
			this.LoadProject(project);
			this.SetRealIDs();
		}

		/// <summary>
		/// The file name of the data.
		/// </summary>
		public override string FILENAME
		{
			get { return "cameraPositions"; }
		}

		/// <summary>
		/// The data type of the entries.
		/// </summary>
		public override ORKDataType DataType
		{
			get { return ORKDataType.CameraPositions; }
		}
	}
}
