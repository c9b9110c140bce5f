using System.Collections.Generic;
using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// Sorts contents (e.g. abilities, research items, bestiary entries) by ID or by name.
	/// </summary>
	public class ContentSorter : BaseData
	{
		[ORKEditorHelp("Sort By Name", "The contents are sorted by name.\nIf disabled, they are sorted by ID.", "")]
		public bool sortByName = false;

		[ORKEditorHelp("Invert Order", "The sorted order is inverted.", "")]
		public bool invert = false;

		/// <summary>
		/// Initializes a new instance of the <see cref="ContentSorter"/> class.
		/// </summary>
		public ContentSorter() : base()
		{
		}

		/// <summary>
		/// Compares two contents by name or ID (names equal are compared by ID).
		/// </summary>
		/// <returns>The comparison result.</returns>
		/// <param name="a">The first content.</param>
		/// <param name="b">The second content.</param>
		protected int Compare(IContentSimple a, IContentSimple b)
		{
			if(this.sortByName)
			{
				int result = string.Compare(a.GetName(), b.GetName(), System.StringComparison.CurrentCulture);
				if(result != 0)
				{
					return result;
				}
			}
			return a.ID.CompareTo(b.ID);
		}

		/// <summary>
		/// Sorts a list of contents.
		/// </summary>
		/// <param name="list">The list.</param>
		public void Sort<T>(ref List<T> list) where T : IContentSimple
		{
			if(list != null)
			{
				list.Sort(delegate(T a, T b)
				{
					return this.Compare(a, b);
				});
				if(this.invert)
				{
					list.Reverse();
				}
			}
		}
	}
}
