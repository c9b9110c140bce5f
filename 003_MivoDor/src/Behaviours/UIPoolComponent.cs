using UnityEngine;

namespace MivoDor.Behaviours
{
	/// <summary>
	/// Marks a UI object created from a prefab, so it can be pooled and reused for the same prefab.
	/// </summary>
	public class UIPoolComponent : MonoBehaviour
	{
		/// <summary>
		/// The prefab the object was created from.
		/// </summary>
		public GameObject prefab;


		/// <summary>
		/// Gets the prefab the object was created from.
		/// </summary>
		public GameObject Prefab
		{
			get { return this.prefab; }
		}
	}
}
