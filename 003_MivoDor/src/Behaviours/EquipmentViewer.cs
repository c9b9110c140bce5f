using UnityEngine;

namespace MivoDor.Behaviours
{
	/// <summary>
	/// Shows the equipment of an equipment part of a combatant: the equipped weapon's or armor's
	/// prefab is spawned as child of the game object (and removed when unequipped).
	/// </summary>
	public class EquipmentViewer : MonoBehaviour
	{
		/// <summary>
		/// The equipment part that is shown.
		/// </summary>
		public int partID = 0;


		// in-game
		private Combatant combatant;

		private Transform root;

		private bool isPrefabViewPortrait = false;

		private bool ignoreConditions = false;

		private GameObject instance;

		private EquipShortcut shown;


		/// <summary>
		/// Gets or sets the transform the combatant is searched from (this game object's root if not set).
		/// </summary>
		public Transform Root
		{
			get { return this.root != null ? this.root : this.transform.root; }
			set { this.root = value; }
		}

		/// <summary>
		/// Gets or sets if the viewer is part of a prefab view portrait.
		/// </summary>
		public bool IsPrefabViewPortrait
		{
			get { return this.isPrefabViewPortrait; }
			set { this.isPrefabViewPortrait = value; }
		}

		/// <summary>
		/// Gets or sets if the part is shown even when viewers of the part are blocked.
		/// </summary>
		public bool IgnoreConditions
		{
			get { return this.ignoreConditions; }
			set
			{
				this.ignoreConditions = value;
				this.Refresh();
			}
		}

		/// <summary>
		/// Gets or sets the combatant whose equipment is shown.
		/// </summary>
		public Combatant Combatant
		{
			get { return this.combatant; }
			set
			{
				if(this.combatant != value)
				{
					if(this.combatant != null)
					{
						this.combatant.Equipment.SimpleChanged -= this.Refresh;
					}
					this.combatant = value;
					if(this.combatant != null)
					{
						this.combatant.Equipment.SimpleChanged += this.Refresh;
					}
				}
				this.Refresh();
			}
		}

		/// <summary>
		/// Finds the combatant (in the parents of the root).
		/// </summary>
		public void FindCombatant()
		{
			CombatantComponent component = this.Root.GetComponentInChildren<CombatantComponent>();
			if(component == null)
			{
				component = this.GetComponentInParent<CombatantComponent>();
			}
			this.Combatant = component != null ? component.combatant : null;
		}

		/// <summary>
		/// Finds the combatant when the viewer starts.
		/// </summary>
		protected virtual void Start()
		{
			if(this.combatant == null && !this.isPrefabViewPortrait)
			{
				this.FindCombatant();
			}
		}

		/// <summary>
		/// Stops following the combatant's equipment.
		/// </summary>
		protected virtual void OnDestroy()
		{
			if(this.combatant != null)
			{
				this.combatant.Equipment.SimpleChanged -= this.Refresh;
			}
		}

		/// <summary>
		/// Spawns the prefab of the equipped equipment (removing the former one).
		/// </summary>
		public void Refresh()
		{
			EquipShortcut equipment = null;
			if(this.combatant != null && this.partID >= 0 &&
				this.partID < this.combatant.Equipment.Parts.Length)
			{
				EquipPartSlot slot = this.combatant.Equipment.Parts[this.partID];
				if(slot.Equipped && (this.ignoreConditions || slot.DisplayViewer))
				{
					equipment = slot.Equipment;
				}
			}
			if(equipment != this.shown)
			{
				if(this.instance != null)
				{
					GameObject.Destroy(this.instance);
					this.instance = null;
				}
				this.shown = equipment;
				EquipmentPrefabSettings settings = equipment != null ? equipment.GetPrefabSettings() : null;
				GameObject prefab = settings != null ? (GameObject)settings.prefab.prefab : null;
				if(prefab != null)
				{
					this.instance = (GameObject)GameObject.Instantiate(prefab);
					this.instance.transform.SetParent(this.transform, false);
					this.instance.transform.localPosition = settings.prefab.spawnOffset;
					this.instance.AddComponent<EquipShortcutLinkerComponent>().equipment = equipment;
					equipment.ViewerPrefabInstance = this.instance;
				}
			}
		}
	}
}
