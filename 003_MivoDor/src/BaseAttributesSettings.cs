namespace MivoDor
{
	/// <summary>
	/// What the attack and defence attribute settings share: the names and texts of the sub
	/// attributes of an attribute.
	/// </summary>
	public abstract class BaseAttributesSettings<T, TSub> : BaseLanguageSettings<T>
		where T : BaseIndexData, new() where TSub : IContentSimple
	{
		/// <summary>
		/// Gets a sub attribute of an attribute.
		/// </summary>
		/// <param name="index">The attribute index.</param>
		/// <param name="subIndex">The sub attribute index.</param>
		public abstract TSub Get(int index, int subIndex);

		/// <summary>
		/// Gets the number of sub attributes of an attribute.
		/// </summary>
		/// <param name="index">The attribute index.</param>
		public abstract int AttributeCount(int index);

		/// <summary>
		/// Gets the sub attribute names of an attribute.
		/// </summary>
		/// <param name="index">The attribute index.</param>
		public string[] GetNames(int index)
		{
			return this.GetNames(index, false);
		}

		/// <summary>
		/// Gets the sub attribute names of an attribute.
		/// </summary>
		/// <param name="index">The attribute index.</param>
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
		/// <param name="index">The attribute index.</param>
		/// <param name="subIndex">The sub attribute index.</param>
		public string GetName(int index, int subIndex)
		{
			return this.Get(index, subIndex).GetName();
		}

		/// <summary>
		/// Gets the short name of a sub attribute.
		/// </summary>
		/// <param name="index">The attribute index.</param>
		/// <param name="subIndex">The sub attribute index.</param>
		public string GetShortName(int index, int subIndex)
		{
			return this.Get(index, subIndex).GetShortName();
		}

		/// <summary>
		/// Gets the description of a sub attribute.
		/// </summary>
		/// <param name="index">The attribute index.</param>
		/// <param name="subIndex">The sub attribute index.</param>
		public string GetDescription(int index, int subIndex)
		{
			return this.Get(index, subIndex).GetDescription();
		}
	}
}
