namespace MivoDor
{
	/// <summary>
	/// Item type settings.
	/// </summary>
	public class ItemTypesSettings : BaseLanguageSettings<ItemType>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.ItemTypesSettings"/> class.
		/// </summary>
		/// <param name="project">Project.</param>
		public ItemTypesSettings(ORKProjectAsset project) : base()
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
				return "itemTypes";
			}
		}

		/// <summary>
		/// Gets the type of the data.
		/// </summary>
		public override ORKDataType DataType
		{
			get
			{
				return ORKDataType.ItemType;
			}
		}
	}
}
