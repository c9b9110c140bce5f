namespace MivoDor
{
	/// <summary>
	/// The attack attributes of the project.
	/// </summary>
	public class AttackAttributesSettings : BaseLanguageSettings<AttackAttributeSetting>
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
				return ORKDataType.AttackAttributes;
			}
		}

		/// <summary>
		/// Gets a sub attribute of an attack attribute.
		/// </summary>
		/// <param name="index">The attack attribute index.</param>
		/// <param name="subIndex">The sub attribute index.</param>
		public AttackSubAttribute Get(int index, int subIndex)
		{
			return this.Get(index).attribute[subIndex];
		}

		/// <summary>
		/// Gets the number of sub attributes of an attack attribute.
		/// </summary>
		/// <param name="index">The attack attribute index.</param>
		public int AttributeCount(int index)
		{
			return this.Get(index).attribute.Length;
		}

		/// <summary>
		/// Gets the sub attribute names of an attack attribute.
		/// </summary>
		/// <param name="index">The attack attribute index.</param>
		public string[] GetNames(int index)
		{
			return this.GetNames(index, false);
		}

		/// <summary>
		/// Gets the sub attribute names of an attack attribute.
		/// </summary>
		/// <param name="index">The attack attribute index.</param>
		/// <param name="addIndex">If set to <c>true</c> the index is added to each name.</param>
		public string[] GetNames(int index, bool addIndex)
		{
			string[] list = new string[this.AttributeCount(index)];
			for(int i = 0; i < list.Length; i++)
			{
				list[i] = addIndex ? i + ": " + this.GetName(index, i) : this.GetName(index, i);
			}
			return list;
		}

		/// <summary>
		/// Gets the name of a sub attribute.
		/// </summary>
		/// <param name="index">The attack attribute index.</param>
		/// <param name="subIndex">The sub attribute index.</param>
		public string GetName(int index, int subIndex)
		{
			return this.Get(index, subIndex).GetName();
		}

		/// <summary>
		/// Gets the short name of a sub attribute.
		/// </summary>
		/// <param name="index">The attack attribute index.</param>
		/// <param name="subIndex">The sub attribute index.</param>
		public string GetShortName(int index, int subIndex)
		{
			return this.Get(index, subIndex).GetShortName();
		}

		/// <summary>
		/// Gets the description of a sub attribute.
		/// </summary>
		/// <param name="index">The attack attribute index.</param>
		/// <param name="subIndex">The sub attribute index.</param>
		public string GetDescription(int index, int subIndex)
		{
			return this.Get(index, subIndex).GetDescription();
		}
	}
}
