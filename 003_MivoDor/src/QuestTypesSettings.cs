namespace MivoDor
{
	/// <summary>
	/// Game quest type settings.
	/// </summary>
	public class QuestTypesSettings : BaseLanguageSettings<QuestType>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.QuestTypesSettings"/> class.
		/// </summary>
		/// <param name="project">Project.</param>
		public QuestTypesSettings(ORKProjectAsset project)
		{
			// The data must be loaded before SetRealIDs runs on it.
			LoadProject (project);
			
			this.SetRealIDs (this.data);
		}

		/// <summary>
		/// Gets the filename.
		/// </summary>
		/// <value>The filename.</value>
		public override string FILENAME 
		{
			get {
				// File name under which the quest type data of the project is stored and looked
				// up.
				return "questTypes";
			}
		}
	
		/// <summary>
		/// Gets the type of the data.
		/// </summary>
		/// <value>The type of the data.</value>
		public override ORKDataType DataType
		{
			get
			{
				return ORKDataType.QuestTypes;
			}
		}
	}
}
