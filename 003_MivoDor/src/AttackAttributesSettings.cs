namespace MivoDor
{
	/// <summary>
	/// The attack attributes of the project.
	/// </summary>
	public class AttackAttributesSettings : BaseAttributesSettings<AttackAttributeSetting, AttackSubAttribute>
	{
		/// <summary>
		/// Loads the entries from the project.
		/// </summary>
		/// <param name="project">The project.</param>
		public AttackAttributesSettings(ORKProjectAsset project) : base()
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
				return "attackAttributes";
			}
		}

		/// <summary>
		/// The data type of the entries.
		/// </summary>
		public override ORKDataType DataType
		{
			get
			{
				return ORKDataType.AttackAttribute;
			}
		}

		/// <summary>
		/// Gets a sub attribute of an attack attribute.
		/// </summary>
		/// <param name="index">The attack attribute index.</param>
		/// <param name="subIndex">The sub attribute index.</param>
		public override AttackSubAttribute Get(int index, int subIndex)
		{
			return this.Get(index).attribute[subIndex];
		}

		/// <summary>
		/// Gets the number of sub attributes of an attack attribute.
		/// </summary>
		/// <param name="index">The attack attribute index.</param>
		public override int AttributeCount(int index)
		{
			return this.Get(index).attribute.Length;
		}
	}
}
