namespace MivoDor
{
	/// <summary>
	/// The ActionCombo entries of the project.
	/// </summary>
	public class ActionCombosSettings : BaseLanguageSettings<ActionCombo>
	{
		/// <summary>
		/// Loads the entries from the project.
		/// </summary>
		/// <param name="project">The project.</param>
		public ActionCombosSettings(ORKProjectAsset project) : base()
		{
			this.LoadProject(project);
			BaseIndexData[] clb = this.data;
			this.SetRealIDs(clb);
		}

		/// <summary>
		/// The file name of the data.
		/// </summary>
		public override string FILENAME
		{
			get
			{
				return "actionCombos";
			}
		}

		/// <summary>
		/// The data type of the entries.
		/// </summary>
		public override ORKDataType DataType
		{
			get
			{
				return ORKDataType.ActionCombos;
			}
		}
	}
}
