namespace MivoDor
{
	/// <summary>
	/// The status effects of the project.
	/// </summary>
	public class StatusEffectsSettings : BaseLanguageSettings<StatusEffectSetting>
	{
		/// <summary>
		/// Loads the entries from the project.
		/// </summary>
		/// <param name="project">The project.</param>
		public StatusEffectsSettings(ORKProjectAsset project) : base()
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
				return "statusEffects";
			}
		}

		/// <summary>
		/// The data type of the entries.
		/// </summary>
		public override ORKDataType DataType
		{
			get
			{
				return ORKDataType.StatusEffects;
			}
		}

		/// <summary>
		/// Gets the status effect names with their type names in front (e.g. for typed popups).
		/// </summary>
		/// <param name="addIndex">If set to <c>true</c> the index is added to each name.</param>
		public string[] GetTypedNames(bool addIndex)
		{
			return this.GetTypedNames(addIndex, entry => ORK.StatusEffectTypes.GetName(entry.typeID));
		}
	}
}
