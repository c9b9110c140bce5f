namespace MivoDor
{
	/// <summary>
	/// The areas of the project.
	/// </summary>
	public class AreasSettings : BaseLanguageSettings<Area>
	{
		/// <summary>
		/// Creates the settings with the project's data.
		/// </summary>
		/// <param name="project">The project.</param>
		public AreasSettings(ORKProjectAsset project)
		{
			this.LoadProject(project);
			this.SetRealIDs();
		}

		/// <summary>
		/// The file name of the data.
		/// </summary>
		public override string FILENAME
		{
			get { return "areas"; }
		}

		/// <summary>
		/// The data type of the entries.
		/// </summary>
		public override ORKDataType DataType
		{
			get { return ORKDataType.Areas; }
		}

		/// <summary>
		/// Gets the names with their type names in front.
		/// </summary>
		/// <returns>The typed names.</returns>
		/// <param name="addIndex">If set to <c>true</c> the index is added.</param>
		public string[] GetTypedNames(bool addIndex)
		{
			return this.GetTypedNames(addIndex, entry => ORK.AreaTypes.GetName(entry.typeID));
		}
	}
}
