using UnityEngine;

namespace MivoDor.Events
{
	/// <summary>
	/// A prefab used by an event.
	/// </summary>
	public class EventPrefab : BaseData
	{
		[ORKEditorInfo(labelText = "Prefab")]
		public AssetSource<GameObject> prefab = new AssetSource<GameObject>();
	}
}
