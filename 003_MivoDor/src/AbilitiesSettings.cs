namespace MivoDor
{
	/// <summary>
	/// The abilities of the project.
	/// </summary>
	public class AbilitiesSettings : BaseLanguageSettings<Ability>
	{
		/// <summary>
		/// Loads the entries from the project.
		/// </summary>
		/// <param name="project">The project.</param>
		public AbilitiesSettings(ORKProjectAsset project) : base()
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
				return "abilities";
			}
		}

		/// <summary>
		/// The data type of the entries.
		/// </summary>
		public override ORKDataType DataType
		{
			get
			{
				return ORKDataType.Ability;
			}
		}

		/// <summary>
		/// Gets the ability names with their type names in front (e.g. for typed popups).
		/// </summary>
		/// <param name="addIndex">If set to <c>true</c> the index is added to each name.</param>
		public string[] GetTypedNames(bool addIndex)
		{
			return this.GetTypedNames(addIndex, entry => ORK.AbilityTypes.GetName(entry.abilityType));
		}
	}
}
