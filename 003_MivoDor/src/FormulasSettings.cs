using MivoDor.Formulas;

namespace MivoDor
{
	/// <summary>
	/// The formulas of the project.
	/// </summary>
	public class FormulasSettings : BaseLanguageSettings<Formula>
	{
		/// <summary>
		/// Loads the entries from the project.
		/// </summary>
		/// <param name="project">The project.</param>
		public FormulasSettings(ORKProjectAsset project) : base()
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
				return "formulas";
			}
		}

		/// <summary>
		/// The data type of the entries.
		/// </summary>
		public override ORKDataType DataType
		{
			get
			{
				return ORKDataType.Formulas;
			}
		}

		/// <summary>
		/// Gets the names with their type names in front.
		/// </summary>
		/// <returns>The typed names.</returns>
		/// <param name="addIndex">If set to <c>true</c> the index is added.</param>
		public string[] GetTypedNames(bool addIndex)
		{
			return this.GetTypedNames(addIndex, entry => ORK.FormulaTypes.GetName(entry.typeID));
		}
	}
}
