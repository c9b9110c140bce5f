namespace MivoDor
{
	/// <summary>
	/// GUI layer settings.
	/// </summary>
	public class GUILayersSettings : BaseLanguageSettings<ORKGUILayer>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.GUILayersSettings"/> class.
		/// </summary>
		/// <param name="project">Project.</param>
		public GUILayersSettings(ORKProjectAsset project) : base()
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
				return "guiLayers";
			}
		}

		/// <summary>
		/// Gets the type of the data.
		/// </summary>
		public override ORKDataType DataType
		{
			get
			{
				return ORKDataType.GUILayers;
			}
		}

		/// <summary>
		/// Initializes the UI matrices of the GUI layers.
		/// </summary>
		public void InitUIMatrices()
		{
			for(int i = 0; i < this.data.Length; i++)
			{
				this.data[i].InitializeMatrix();
			}
		}
	}
}
