// Replaces the scripting framework (namespace Makinom) on these machines: only what 002_MivoDor calls.
using UnityEngine;

namespace Makinom
{
	/// <summary>
	/// The pools of reused lists.
	/// </summary>
	public class PoolingHandler
	{
		/// <summary>
		/// The pool of game object lists.
		/// </summary>
		public ListPool<GameObject> GameObjectLists = new ListPool<GameObject>();
	}
}
