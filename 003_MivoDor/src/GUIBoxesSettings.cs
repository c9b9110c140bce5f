namespace MivoDor
{
	/// <summary>
	/// GUI box settings.
	/// </summary>
	public class GUIBoxesSettings : BaseLanguageSettings<GUIBoxSetting>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.GUIBoxesSettings"/> class.
		/// </summary>
		/// <param name="project">Project.</param>
		public GUIBoxesSettings(ORKProjectAsset project) : base()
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
				return "guiBoxes";
			}
		}

		/// <summary>
		/// Gets the type of the data.
		/// </summary>
		public override ORKDataType DataType
		{
			get
			{
				return ORKDataType.GUIBox;
			}
		}

		/// <summary>
		/// Creates a new GUI box of a GUI box setting.
		/// </summary>
		/// <returns>The GUI box.</returns>
		/// <param name="index">The GUI box ID.</param>
		public GUIBox Create(int index)
		{
			return new GUIBox(this.Get(index));
		}

		/// <summary>
		/// Gets the names with the name of their GUI layer in front.
		/// </summary>
		/// <returns>The typed names.</returns>
		/// <param name="addIndex">If set to <c>true</c> the index is added.</param>
		public string[] GetTypedNames(bool addIndex)
		{
			return this.GetTypedNames(addIndex, entry => ORK.GUILayers.GetName(entry.layerID));
		}
	}
}
