namespace MivoDor
{
	/// <summary>
	/// Equipment part settings.
	/// </summary>
	public class EquipmentPartsSettings : BaseLanguageSettings<EquipmentPart>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.EquipmentPartsSettings"/> class.
		/// </summary>
		/// <param name="project">Project.</param>
		public EquipmentPartsSettings(ORKProjectAsset project) : base()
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
				return "equipmentParts";
			}
		}

		/// <summary>
		/// Gets the type of the data.
		/// </summary>
		public override ORKDataType DataType
		{
			get
			{
				return ORKDataType.EquipmentParts;
			}
		}
	}
}
