using UnityEngine;

using MivoDor;
using MivoDor.Behaviours;

namespace MivoDor.UI
{
	/// <summary>
	/// Prefab view instance.
	/// </summary>
	public class PrefabViewCombatant : IPortrait
	{
		/// <summary>
		/// The combatant.
		/// </summary>
		private Combatant combatant;
		/// <summary>
		/// The setting.
		/// </summary>
		private CombatantPrefabViewPortrait setting;
		/// <summary>
		/// The prefab view instance.
		/// </summary>
		private CombatantPrefabViewInstance prefabViewInstance;


		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.UI.PrefabViewCombatant"/> class.
		/// </summary>
		/// <param name="combatant">Combatant.</param>
		/// <param name="setting">Setting.</param>
		public PrefabViewCombatant(Combatant combatant, CombatantPrefabViewPortrait setting)
		{
			// The prefab view is not created here; it is built lazily through PrefabView.
			this.combatant = combatant;
			this.setting = setting;
		}
		
		
		/// <summary>
		/// Gets the draw image.
		/// </summary>
		/// <value>The image.</value>
		public Texture Image
		{
			get
			{
				// Reads the field directly so asking for the image never creates a prefab view.
				return this.prefabViewInstance != null ? this.prefabViewInstance.Image : null;
			}
		}

		/// <summary>
		/// Gets a value indicating whether this <see cref="MivoDor.UI.PrefabViewCombatant"/> use alpha mask.
		/// </summary>
		/// <value><c>true</c> if use alpha mask; otherwise, <c>false</c>.</value>
		public bool UseAlphaMask
		{
			get
			{
				return this.setting.UseAlphaMask;
			}
		}

		/// <summary>
		/// Gets a value indicating whether this <see cref="MivoDor.UI.PrefabViewCombatant"/> own portrait position.
		/// </summary>
		/// <value><c>true</c> if own portrait position; otherwise, <c>false</c>.</value>
		public bool OwnPortraitPosition
		{
			get
			{
				return this.setting.OwnPortraitPosition;
			}
		}

		/// <summary>
		/// Gets the portrait position.
		/// </summary>
		/// <value>The portrait position.</value>
		public PortraitPosition PortraitPosition
		{
			get
			{
				return this.setting.PortraitPosition;
			}
		}

		/// <summary>
		/// Gets the prefab view.
		/// </summary>
		/// <value>The prefab view.</value>
		private CombatantPrefabViewInstance PrefabView
		{
			get
			{
				// Lazily created on first use, so a portrait that is never initialized allocates
				// no view.
				if(this.prefabViewInstance == null)
				{
					this.prefabViewInstance = new CombatantPrefabViewInstance(this.setting);
				}
				return this.prefabViewInstance;
			}
		}

		
		/// <summary>
		/// Sets the prefab.
		/// </summary>
		/// <param name="prefab">Prefab.</param>
		public void SetPrefab(GameObject prefab)
		{
			// A null prefab is ignored and the equipment viewers are left as they are.
			if(prefab != null)
			{
				this.PrefabView.SetPrefab(prefab);
				// Called after the swap because a new prefab instance brings new equipment viewer
				// components that must be configured.
				this.SetEquipmentViewers();
			}
		}

		/// <summary>
		/// Gets the material.
		/// </summary>
		/// <returns>The material.</returns>
		public Material GetMaterial()
		{
			return this.setting.GetMaterial();
		}

		/// <summary>
		/// Init this instance.
		/// </summary>
		public void Init()
		{
			if(Application.isPlaying == true)
			{
				// The view must be initialized before the equipment viewers are set, since they
				// are read from the spawned instance.
				this.PrefabView.Init();

				this.SetEquipmentViewers();
			}
		}

		/// <summary>
		/// Sets the equipment viewers.
		/// </summary>
		private void SetEquipmentViewers()
		{
			// Without an instance there are no viewers to configure, e.g. when no prefab could be
			// spawned.
			if(this.PrefabView.PrefabInstance != null)
			{
				EquipmentViewer[] tmp = this.PrefabView.PrefabInstance.GetComponentsInChildren<EquipmentViewer>();
				if(tmp != null)
				{
					for(int i=0; i<tmp.Length; i++)
					{
						if(tmp[i] != null)
						{
							// Marks each viewer as part of a portrait and binds it to this
							// combatant, using the portrait instance as its root.
							tmp[i].IsPrefabViewPortrait = true;
							tmp[i].Root = this.PrefabView.PrefabInstance.transform;
							tmp[i].IgnoreConditions = this.setting.ignoreEquipmentViewerConditions;
							tmp[i].Combatant = this.combatant;
						}
					}
				}
			}
		}

		/// <summary>
		/// Clears the instance.
		/// </summary>
		public void Clear()
		{
			// Checks the field, not the property, so Clear never creates a view only to clear it.
			if(this.prefabViewInstance != null)
			{
				this.PrefabView.Clear();
			}
		}
	}
}
