namespace MivoDor
{
	/// <summary>
	/// Quantity selection settings.
	/// </summary>
	public class QuantitySelectionsSettings : BaseLanguageSettings<QuantitySelectionSetting>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.QuantitySelectionsSettings"/> class.
		/// </summary>
		/// <param name="project">Project.</param>
		public QuantitySelectionsSettings(ORKProjectAsset project) : base()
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
				return "quantitySelections";
			}
		}

		/// <summary>
		/// Gets the type of the data.
		/// </summary>
		public override ORKDataType DataType
		{
			get
			{
				return ORKDataType.QuantitySelections;
			}
		}
	}
}
