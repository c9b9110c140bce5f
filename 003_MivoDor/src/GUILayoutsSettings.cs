namespace MivoDor
{
	/// <summary>
	/// GUI layout settings.
	/// </summary>
	public class GUILayoutsSettings : BaseLanguageSettings<ORKGUILayout>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.GUILayoutsSettings"/> class.
		/// </summary>
		/// <param name="project">Project.</param>
		public GUILayoutsSettings(ORKProjectAsset project) : base()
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
				return "guiLayouts";
			}
		}

		/// <summary>
		/// Gets the type of the data.
		/// </summary>
		public override ORKDataType DataType
		{
			get
			{
				return ORKDataType.GUILayouts;
			}
		}
	}
}
