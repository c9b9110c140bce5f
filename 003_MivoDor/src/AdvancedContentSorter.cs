using System.Collections.Generic;
using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// Sorts shortcuts (e.g. items, AI behaviours) by ID, name or price.
	/// </summary>
	public class AdvancedContentSorter : ContentSorter
	{
		[ORKEditorHelp("Sort By Price", "The shortcuts are sorted by their buy price for the combatant.\n" +
			"Shortcuts with the same price are sorted by name or ID.", "")]
		public bool sortByPrice = false;

		/// <summary>
		/// Initializes a new instance of the <see cref="AdvancedContentSorter"/> class.
		/// </summary>
		public AdvancedContentSorter() : base()
		{
		}

		/// <summary>
		/// Sorts a list of shortcuts.
		/// </summary>
		/// <param name="combatant">The combatant used for the prices.</param>
		/// <param name="list">The list.</param>
		public void Sort<T>(Combatant combatant, ref List<T> list) where T : IShortcut
		{
			if(list != null)
			{
				list.Sort(delegate(T a, T b)
				{
					if(this.sortByPrice)
					{
						int result = a.BuyPrice(combatant).CompareTo(b.BuyPrice(combatant));
						if(result != 0)
						{
							return result;
						}
					}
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
