namespace MivoDor
{
	/// <summary>
	/// The scene object types of the project.
	/// </summary>
	public class SceneObjectTypesSettings : BaseLanguageSettings<SceneObjectType>
	{
		/// <summary>
		/// Creates the settings with the project's data.
		/// </summary>
		/// <param name="project">The project.</param>
		public SceneObjectTypesSettings(ORKProjectAsset project)
		{
			this.LoadProject(project);
			this.SetRealIDs();
		}

		/// <summary>
		/// The file name of the data.
		/// </summary>
		public override string FILENAME
		{
			get { return "sceneObjectTypes"; }
		}

		/// <summary>
		/// The data type of the entries.
		/// </summary>
		public override ORKDataType DataType
		{
			get { return ORKDataType.SceneObjectTypes; }
		}
	}
}
