using System.Collections.Generic;

namespace MivoDor
{
	/// <summary>
	/// Sorts type IDs (item types, ability trees, ...) by ID or by name.
	/// </summary>
	public class TypeSorter : BaseData
	{
		[ORKEditorHelp("Sort By Name", "The types are sorted by name.\nIf disabled, they are sorted by ID.", "")]
		public bool sortByName = false;

		[ORKEditorHelp("Invert Order", "The sorted order is inverted.", "")]
		public bool invert = false;

		/// <summary>
		/// Creates a sorter by ID.
		/// </summary>
		public TypeSorter()
		{
		}

		/// <summary>
		/// Sorts the type IDs of the data type (types without names are sorted by ID).
		/// </summary>
		public void Sort(ref List<int> types, ORKDataType dataType)
		{
			if(types == null)
			{
				return;
			}
			GetName getName = this.sortByName ? ORK.GetNameFunction(dataType) : null;
			if(getName != null)
			{
				types.Sort(delegate(int a, int b)
				{
					int result = string.Compare(getName(a), getName(b), System.StringComparison.CurrentCulture);
					return result != 0 ? result : a.CompareTo(b);
				});
			}
			else
			{
				types.Sort();
			}
			if(this.invert)
			{
				types.Reverse();
			}
		}
	}
}
