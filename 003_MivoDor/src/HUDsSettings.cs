namespace MivoDor
{
	/// <summary>
	/// HUD settings.
	/// </summary>
	public class HUDsSettings : BaseLanguageSettings<HUDSetting>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.HUDsSettings"/> class.
		/// </summary>
		/// <param name="project">Project.</param>
		public HUDsSettings(ORKProjectAsset project) : base()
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
				return "huds";
			}
		}

		/// <summary>
		/// Gets the type of the data.
		/// </summary>
		public override ORKDataType DataType
		{
			get
			{
				return ORKDataType.HUDs;
			}
		}
	}
}
