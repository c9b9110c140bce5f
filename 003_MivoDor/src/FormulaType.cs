namespace MivoDor
{
	/// <summary>
	/// A formula type, used to sort formulas.
	/// </summary>
	public class FormulaType : BaseIndexData
	{
		[ORKEditorHelp("Name", "The name of the formula type.", "")]
		[ORKEditorInfo("Base Settings", "Set the name of the formula type.", "", endFoldout = true, expandWidth = true)]
		public string name = "";

		/// <summary>
		/// Creates a formula type.
		/// </summary>
		public FormulaType()
		{
		}

		/// <summary>
		/// Creates a formula type with a name.
		/// </summary>
		/// <param name="name">The name.</param>
		public FormulaType(string name)
		{
			this.name = name;
		}
	}
}
