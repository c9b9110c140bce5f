using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// The prefab settings of an item, currency or crafting recipe.
	/// </summary>
	public class ItemPrefabSettings : BaseData
	{
		/// <summary>
		/// The item's prefab.
		/// </summary>
		[ORKEditorInfo("Prefab Settings", "The prefab used to display the item in the scene, e.g. when dropped.", "", endFoldout = true)]
		public ItemPrefab prefab = new ItemPrefab();

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.ItemPrefabSettings"/> class.
		/// </summary>
		public ItemPrefabSettings()
		{
		}

		/// <summary>
		/// Sets the prefab on a prefab view portrait that has no prefab of its own.
		/// </summary>
		/// <param name="portrait">The portrait.</param>
		/// <param name="variableSource">The variable source (unused by items without conditional prefabs).</param>
		public void SetPortraitPrefab(TypePrefabViewPortrait portrait, IVariableSource variableSource = null)
		{
			if(portrait != null && portrait.CanSetPrefab)
			{
				portrait.SetPrefab(this.prefab.prefab);
			}
		}
	}
}
