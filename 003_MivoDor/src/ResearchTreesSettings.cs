namespace MivoDor
{
	/// <summary>
	/// Research tree settings.
	/// </summary>
	public class ResearchTreesSettings : BaseLanguageSettings<ResearchTreeSetting>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.ResearchTreesSettings"/> class.
		/// </summary>
		/// <param name="project">Project.</param>
		public ResearchTreesSettings(ORKProjectAsset project) : base()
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
				return "researchTrees";
			}
		}

		/// <summary>
		/// Gets the type of the data.
		/// </summary>
		public override ORKDataType DataType
		{
			get
			{
				return ORKDataType.ResearchTrees;
			}
		}

		/// <summary>
		/// Gets the names with their research type names in front.
		/// </summary>
		/// <returns>The typed names.</returns>
		/// <param name="addIndex">If set to <c>true</c> the index is added.</param>
		public string[] GetTypedNames(bool addIndex)
		{
			return this.GetTypedNames(addIndex, entry => ORK.ResearchTypes.GetName(entry.researchTypeID));
		}

		/// <summary>
		/// Gets the names of the research items of a research tree.
		/// </summary>
		/// <returns>The names.</returns>
		/// <param name="treeID">Research tree ID.</param>
		/// <param name="addIndex">If set to <c>true</c> the index is added.</param>
		public string[] GetNames(int treeID, bool addIndex)
		{
			if(treeID >= 0 && treeID < this.data.Length)
			{
				string[] list = new string[this.data[treeID].item.Length];
				for(int i = 0; i < list.Length; i++)
				{
					list[i] = addIndex ? i + ": " + this.GetName(treeID, i) : this.GetName(treeID, i);
				}
				return list;
			}
			return new string[0];
		}

		private ResearchItemSetting GetItem(int treeID, int itemID)
		{
			if(treeID >= 0 && treeID < this.data.Length &&
				itemID >= 0 && itemID < this.data[treeID].item.Length)
			{
				return this.data[treeID].item[itemID];
			}
			return null;
		}

		/// <summary>
		/// Gets the name of a research item.
		/// </summary>
		/// <param name="treeID">Research tree ID.</param>
		/// <param name="itemID">Research item index.</param>
		public string GetName(int treeID, int itemID)
		{
			ResearchItemSetting item = this.GetItem(treeID, itemID);
			return item != null ? item.settings.GetName() : "";
		}

		/// <summary>
		/// Gets the short name of a research item.
		/// </summary>
		/// <param name="treeID">Research tree ID.</param>
		/// <param name="itemID">Research item index.</param>
		public string GetShortName(int treeID, int itemID)
		{
			ResearchItemSetting item = this.GetItem(treeID, itemID);
			return item != null ? item.settings.GetShortName() : "";
		}

		/// <summary>
		/// Gets the description of a research item.
		/// </summary>
		/// <param name="treeID">Research tree ID.</param>
		/// <param name="itemID">Research item index.</param>
		public string GetDescription(int treeID, int itemID)
		{
			ResearchItemSetting item = this.GetItem(treeID, itemID);
			return item != null ? item.settings.GetDescription() : "";
		}
	}
}
