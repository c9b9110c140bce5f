using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// The prefab of an item, equipment or currency, spawned with an offset (e.g. when dropped).
	/// </summary>
	public class ItemPrefab : BaseData
	{
		/// <summary>
		/// The prefab.
		/// </summary>
		[ORKEditorHelp("Prefab", "Select the prefab used to display the item in the scene.", "")]
		public AssetSource<GameObject> prefab = new AssetSource<GameObject>();

		/// <summary>
		/// The offset added to the spawn position.
		/// </summary>
		[ORKEditorHelp("Spawn Offset", "The offset added to the position the prefab is spawned at.", "")]
		public Vector3 spawnOffset = Vector3.zero;

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.ItemPrefab"/> class.
		/// </summary>
		public ItemPrefab()
		{
		}

		/// <summary>
		/// Sets the data, upgrading a prefab that old data stored directly.
		/// </summary>
		/// <param name="data">Data.</param>
		public override void SetData(DataObject data)
		{
			base.SetData(data);
			if(data.Contains<GameObject>("prefab"))
			{
				this.Upgrade(data, "prefab", "spawnOffset");
			}
		}

		/// <summary>
		/// Reads the prefab and spawn offset from old data.
		/// </summary>
		/// <param name="data">Data.</param>
		/// <param name="prefabKey">The key of the prefab.</param>
		/// <param name="offsetKey">The key of the spawn offset.</param>
		public void Upgrade(DataObject data, string prefabKey, string offsetKey)
		{
			this.prefab = new AssetSource<GameObject>();
			this.prefab.Upgrade(data, prefabKey);
			float[] offset = null;
			data.Get(offsetKey, out offset);
			if(offset != null)
			{
				this.spawnOffset = ArrayHelper.GetVector3(offset);
			}
		}
	}
}
