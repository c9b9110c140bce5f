using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// Sorts contents by name or ID.
	/// </summary>
	public class ContentSorter : BaseData
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ContentSorter"/> class.
		/// </summary>
		public ContentSorter() : base()
		{
		}
	}
}
