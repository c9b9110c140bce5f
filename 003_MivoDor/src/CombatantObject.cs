using UnityEngine;
using MivoDor.Behaviours;

namespace MivoDor
{
	/// <summary>
	/// The game object of a combatant: spawning, destroying, battle spot, move AI and components.
	/// </summary>
	public class CombatantObject
	{
		private Combatant owner;

		private GameObject gameObject;

		private CombatantComponent component;

		private MoveAIComponent moveAI;

		private Renderer renderer;

		private AudioSource audioSource;

		/// <summary>
		/// Creates the game object part of the combatant.
		/// </summary>
		/// <param name="owner">The combatant.</param>
		public CombatantObject(Combatant owner)
		{
			this.owner = owner;
		}

		/// <summary>
		/// The combatant's game object, <c>null</c> if not spawned.
		/// </summary>
		public GameObject GameObject
		{
			get { return this.gameObject; }
			set
			{
				if(this.gameObject != value)
				{
					this.gameObject = value;
					this.component = null;
					this.moveAI = null;
					this.renderer = null;
					this.audioSource = null;
					if(this.gameObject != null)
					{
						this.component = this.gameObject.GetComponent<CombatantComponent>();
						if(this.component == null)
						{
							this.component = this.gameObject.AddComponent<CombatantComponent>();
						}
						this.component.combatant = this.owner;
						this.moveAI = this.gameObject.GetComponentInChildren<MoveAIComponent>();
						if(this.moveAI == null)
						{
							this.moveAI = this.gameObject.AddComponent<MoveAIComponent>();
							this.moveAI.moveID = this.owner.Setting.moveAIID;
						}
						this.renderer = this.gameObject.GetComponentInChildren<Renderer>();
						this.audioSource = this.gameObject.GetComponentInChildren<AudioSource>();
					}
					this.owner.FireChanged();
				}
			}
		}

		/// <summary>
		/// The combatant component on the game object.
		/// </summary>
		public CombatantComponent Component
		{
			get { return this.component; }
		}

		/// <summary>
		/// The move AI on the game object, <c>null</c> if none.
		/// </summary>
		public MoveAIComponent MoveAI
		{
			get { return this.moveAI; }
		}

		/// <summary>
		/// The renderer of the game object, <c>null</c> if none.
		/// </summary>
		public Renderer Renderer
		{
			get { return this.renderer; }
			set { this.renderer = value; }
		}

		/// <summary>
		/// True if the game object's renderer is visible.
		/// </summary>
		public bool IsVisible
		{
			get { return this.renderer != null && this.renderer.isVisible; }
		}

		/// <summary>
		/// Gets the audio source of the game object, one is added if none exists.
		/// </summary>
		public AudioSource GetAudioSource()
		{
			if(this.audioSource == null && this.gameObject != null)
			{
				this.audioSource = this.gameObject.AddComponent<AudioSource>();
			}
			return this.audioSource;
		}

		/// <summary>
		/// The target cursor shown on the combatant, <c>null</c> if none.
		/// </summary>
		public GameObject Cursor
		{
			get;
			set;
		}

		/// <summary>
		/// Blocks the conditional prefabs, the default prefab is used.
		/// </summary>
		public bool BlockConditionalPrefabs
		{
			get;
			set;
		}

		/// <summary>
		/// The battle spot of the combatant in battles.
		/// </summary>
		public GameObject BattleSpot
		{
			get;
			set;
		}

		/// <summary>
		/// A battle spot setting used instead of the default battle spots.
		/// </summary>
		public GroupSpots CustomBattleSpot
		{
			get;
			set;
		}

		/// <summary>
		/// Moves the battle spot to a position (e.g. the combatant's grid cell).
		/// </summary>
		/// <param name="position">The position.</param>
		public void SetBattleSpotPosition(Vector3 position)
		{
			if(this.BattleSpot != null)
			{
				this.BattleSpot.transform.position = position;
			}
		}

		/// <summary>
		/// Spawns the combatant (through the access handler).
		/// </summary>
		/// <param name="position">The position.</param>
		/// <param name="setRotation">If set to <c>true</c> the Y rotation is set.</param>
		/// <param name="yRotation">The Y rotation.</param>
		/// <param name="setScale">If set to <c>true</c> the scale is set.</param>
		/// <param name="scale">The scale.</param>
		public void SpawnAccess(Vector3 position, bool setRotation, float yRotation, bool setScale, Vector3 scale)
		{
			this.Spawn(position, setRotation, yRotation, setScale, scale);
		}

		/// <summary>
		/// Spawns the combatant's prefab (an empty game object without prefab) at a position, or
		/// moves the spawned game object there.
		/// </summary>
		/// <param name="position">The position.</param>
		/// <param name="setRotation">If set to <c>true</c> the Y rotation is set.</param>
		/// <param name="yRotation">The Y rotation.</param>
		/// <param name="setScale">If set to <c>true</c> the scale is set.</param>
		/// <param name="scale">The scale.</param>
		public void Spawn(Vector3 position, bool setRotation, float yRotation, bool setScale, Vector3 scale)
		{
			bool spawned = this.gameObject == null;
			if(spawned)
			{
				int index = -1;
				GameObject prefab = this.owner.Setting.GetPrefab(this.owner, ref index);
				this.GameObject = prefab != null ?
					UnityWrapper.Instantiate(prefab) :
					new GameObject(this.owner.GetName());
			}
			this.gameObject.transform.position = position;
			if(setRotation)
			{
				this.gameObject.transform.rotation = Quaternion.Euler(0, yRotation, 0);
			}
			if(setScale)
			{
				this.gameObject.transform.localScale = scale;
			}
			this.owner.Status.Effects.MarkAutoEffectCheck();
			FactionEventSetting events = this.owner.Setting.eventSettings.SpawnEvents;
			if(spawned && events != null)
			{
				events.StartEvent(this.owner, null);
			}
		}

		/// <summary>
		/// Destroys the combatant's game object.
		/// </summary>
		public void Destroy()
		{
			if(this.gameObject != null)
			{
				GameObject tmp = this.gameObject;
				this.GameObject = null;
				UnityEngine.Object.Destroy(tmp);
			}
		}

		/// <summary>
		/// Gets the distance of the combatant's game object to another combatant's.
		/// </summary>
		/// <param name="combatant">The other combatant.</param>
		/// <param name="ignoreHeightDistance">If set to <c>true</c> the height difference is ignored.</param>
		/// <param name="ignoreCombatantRadius">Kept for the callers; combatants have no radius here.</param>
		/// <param name="horizontalPlane">The horizontal plane used when ignoring the height.</param>
		public float DistanceTo(Combatant combatant, bool ignoreHeightDistance, bool ignoreCombatantRadius,
			HorizontalPlaneType horizontalPlane)
		{
			if(this.gameObject == null || combatant == null || combatant.GameObject == null)
			{
				return Mathf.Infinity;
			}
			Vector3 a = this.gameObject.transform.position;
			Vector3 b = combatant.GameObject.transform.position;
			if(ignoreHeightDistance)
			{
				if(HorizontalPlaneType.XZ == horizontalPlane)
				{
					a.y = b.y;
				}
				else
				{
					a.z = b.z;
				}
			}
			return Vector3.Distance(a, b);
		}
	}
}
