// Replaces the scripting framework (namespace Makinom) on these machines: only what 002_MivoDor calls.
using System.Collections.Generic;

namespace Makinom
{
	/// <summary>
	/// Hands out empty lists and takes them back for reuse.
	/// </summary>
	public class ListPool<T>
	{
		private Stack<List<T>> lists = new Stack<List<T>>();

		/// <summary>
		/// Returns an empty list (a reused one if there is one).
		/// </summary>
		public List<T> Get()
		{
			return this.lists.Count > 0 ? this.lists.Pop() : new List<T>();
		}

		/// <summary>
		/// Takes a list back: it is emptied and handed out again later.
		/// </summary>
		/// <param name="list">The list.</param>
		public void Add(List<T> list)
		{
			if(list != null)
			{
				list.Clear();
				this.lists.Push(list);
			}
		}
	}
}
