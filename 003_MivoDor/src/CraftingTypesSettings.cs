namespace MivoDor
{
	/// <summary>
	/// Crafting type settings.
	/// </summary>
	public class CraftingTypesSettings : BaseLanguageSettings<CraftingType>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.CraftingTypesSettings"/> class.
		/// </summary>
		/// <param name="project">Project.</param>
		public CraftingTypesSettings(ORKProjectAsset project) : base()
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
				return "craftingTypes";
			}
		}

		/// <summary>
		/// Gets the type of the data.
		/// </summary>
		public override ORKDataType DataType
		{
			get
			{
				return ORKDataType.CraftingTypes;
			}
		}
	}
}
