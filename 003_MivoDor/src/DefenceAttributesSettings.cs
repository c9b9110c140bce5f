namespace MivoDor
{
	/// <summary>
	/// The defence attributes of the project.
	/// </summary>
	public class DefenceAttributesSettings : BaseAttributesSettings<DefenceAttributeSetting, DefenceSubAttribute>
	{
		/// <summary>
		/// Loads the entries from the project.
		/// </summary>
		/// <param name="project">The project.</param>
		public DefenceAttributesSettings(ORKProjectAsset project) : base()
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
				return "defenceAttributes";
			}
		}

		/// <summary>
		/// The data type of the entries.
		/// </summary>
		public override ORKDataType DataType
		{
			get
			{
				return ORKDataType.DefenceAttribute;
			}
		}

		/// <summary>
		/// Gets a sub attribute of an defence attribute.
		/// </summary>
		/// <param name="index">The defence attribute index.</param>
		/// <param name="subIndex">The sub attribute index.</param>
		public override DefenceSubAttribute Get(int index, int subIndex)
		{
			return this.Get(index).attribute[subIndex];
		}

		/// <summary>
		/// Gets the number of sub attributes of a defence attribute.
		/// </summary>
		/// <param name="index">The defence attribute index.</param>
		public override int AttributeCount(int index)
		{
			return this.Get(index).attribute.Length;
		}
	}
}
