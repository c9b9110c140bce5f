using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// The prefab settings of an equipment (or one of its levels).
	/// </summary>
	public class EquipmentPrefabSettings : BaseData
	{
		/// <summary>
		/// The equipment's prefab.
		/// </summary>
		[ORKEditorInfo("Prefab Settings", "The prefab used to display the equipment in the scene, e.g. in equipment viewers or when dropped.", "", endFoldout = true)]
		public ItemPrefab prefab = new ItemPrefab();

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.EquipmentPrefabSettings"/> class.
		/// </summary>
		public EquipmentPrefabSettings()
		{
		}

		/// <summary>
		/// Sets the prefab on a prefab view portrait that has no prefab of its own.
		/// </summary>
		/// <param name="portrait">The portrait.</param>
		/// <param name="variableSource">The variable source.</param>
		public void SetPortraitPrefab(TypePrefabViewPortrait portrait, IVariableSource variableSource)
		{
			if(portrait != null && portrait.CanSetPrefab)
			{
				portrait.SetPrefab(this.prefab.prefab);
			}
		}
	}
}
