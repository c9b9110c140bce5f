namespace MivoDor
{
	/// <summary>
	/// The combatants of the project.
	/// </summary>
	public class CombatantsSettings : BaseLanguageSettings<CombatantSetting>
	{
		/// <summary>
		/// Loads the entries from the project.
		/// </summary>
		/// <param name="project">The project.</param>
		public CombatantsSettings(ORKProjectAsset project) : base()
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
				return "combatants";
			}
		}

		/// <summary>
		/// The data type of the entries.
		/// </summary>
		public override ORKDataType DataType
		{
			get
			{
				return ORKDataType.Combatant;
			}
		}

		/// <summary>
		/// Creates a combatant of the combatant setting and adds it to the group.
		/// The combatant still has to be set up by <see cref="Combatant.Init()"/>.
		/// </summary>
		/// <param name="index">The combatant setting index.</param>
		/// <param name="group">The group the combatant joins.</param>
		/// <param name="showNotification">If set to <c>true</c> the join notification is shown.</param>
		/// <param name="showConsole">If set to <c>true</c> the join console text is shown.</param>
		public Combatant Create(int index, Group group, bool showNotification, bool showConsole)
		{
			Combatant combatant = new Combatant(index, group);
			group.Join(combatant, showNotification, showConsole);
			return combatant;
		}

		/// <summary>
		/// Gets the combatant names with their type names in front (e.g. for typed popups).
		/// </summary>
		/// <param name="addIndex">If set to <c>true</c> the index is added to each name.</param>
		public string[] GetTypedNames(bool addIndex)
		{
			return this.GetTypedNames(addIndex, entry => ORK.CombatantTypes.GetName(entry.typeID));
		}
	}
}
