using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// Sorts contents by name, ID, type or value.
	/// </summary>
	public class AdvancedContentSorter : BaseData
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="AdvancedContentSorter"/> class.
		/// </summary>
		public AdvancedContentSorter() : base()
		{
		}
	}
}
