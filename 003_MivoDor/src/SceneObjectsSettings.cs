namespace MivoDor
{
	/// <summary>
	/// The scene objects of the project.
	/// </summary>
	public class SceneObjectsSettings : BaseLanguageSettings<SceneObject>
	{
		/// <summary>
		/// Creates the settings with the project's data.
		/// </summary>
		/// <param name="project">The project.</param>
		public SceneObjectsSettings(ORKProjectAsset project)
		{
			this.LoadProject(project);
			this.SetRealIDs();
		}

		/// <summary>
		/// The file name of the data.
		/// </summary>
		public override string FILENAME
		{
			get { return "sceneObjects"; }
		}

		/// <summary>
		/// The data type of the entries.
		/// </summary>
		public override ORKDataType DataType
		{
			get { return ORKDataType.SceneObject; }
		}

		/// <summary>
		/// Gets the names with their type names in front.
		/// </summary>
		/// <returns>The typed names.</returns>
		/// <param name="addIndex">If set to <c>true</c> the index is added.</param>
		public string[] GetTypedNames(bool addIndex)
		{
			return this.GetTypedNames(addIndex, entry => ORK.SceneObjectTypes.GetName(entry.typeID));
		}
	}
}
