using MivoDor.AI;

namespace MivoDor
{
	/// <summary>
	/// The AI rulesets of the project.
	/// </summary>
	public class AIRulesetsSettings : BaseLanguageSettings<AIRuleset>
	{
		/// <summary>
		/// Loads the entries from the project.
		/// </summary>
		/// <param name="project">The project.</param>
		public AIRulesetsSettings(ORKProjectAsset project) : base()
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
				return "aiRulesets";
			}
		}

		/// <summary>
		/// The data type of the entries.
		/// </summary>
		public override ORKDataType DataType
		{
			get
			{
				return ORKDataType.AIRulesets;
			}
		}

		/// <summary>
		/// Gets the names with their type names in front.
		/// </summary>
		/// <returns>The typed names.</returns>
		/// <param name="addIndex">If set to <c>true</c> the index is added.</param>
		public string[] GetTypedNames(bool addIndex)
		{
			return this.GetTypedNames(addIndex, entry => ORK.AITypes.GetName(entry.typeID));
		}
	}
}
