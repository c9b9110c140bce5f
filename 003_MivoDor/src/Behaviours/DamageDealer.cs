using System.Collections.Generic;
using UnityEngine;

namespace MivoDor.Behaviours
{
	/// <summary>
	/// Deals the damage of an action (ability or item of its combatant) to the combatants whose
	/// damage zones it hits while it's active, by trigger or collision.
	/// </summary>
	public class DamageDealer : MonoBehaviour
	{
		/// <summary>
		/// How damage zones are hit.
		/// </summary>
		public DamageDealerType type = DamageDealerType.Trigger;

		/// <summary>
		/// The collider grows over time.
		/// </summary>
		public bool changeCollider = false;

		/// <summary>
		/// The growth of the collider in world units per second.
		/// </summary>
		public float expand = 1;

		/// <summary>
		/// The damage dealer is always active (environmental damage with an ability).
		/// </summary>
		public bool alwaysOn = false;

		/// <summary>
		/// The ability used by an always active damage dealer.
		/// </summary>
		public int alwaysOnAbilityID = 0;

		/// <summary>
		/// The ability's use costs are consumed.
		/// </summary>
		public bool alwaysOnConsumeCosts = false;

		/// <summary>
		/// An own combatant is used as user of the always active damage dealer.
		/// </summary>
		public bool setCombatant = false;

		/// <summary>
		/// The faction of the own combatant.
		/// </summary>
		public int factionID = 0;

		/// <summary>
		/// The own combatant.
		/// </summary>
		public CombatantInit combatantSetting;

		/// <summary>
		/// The game object is destroyed after a time.
		/// </summary>
		public bool destroyAfterTime = false;

		/// <summary>
		/// The time in seconds until the game object is destroyed.
		/// </summary>
		public float destroyTime = 10;

		/// <summary>
		/// The game object is destroyed after dealing damage.
		/// </summary>
		public bool destroyOnDamage = false;

		/// <summary>
		/// The game object is destroyed when it collides with anything.
		/// </summary>
		public bool destroyOnCollision = false;

		/// <summary>
		/// Damage zones are also searched in the children of hit objects.
		/// </summary>
		public bool zoneFromChildren = false;

		/// <summary>
		/// Damage zones are also searched in the parents of hit objects.
		/// </summary>
		public bool zoneFromParent = false;

		/// <summary>
		/// Activated automatically by actions outside of battles.
		/// </summary>
		public bool autoField = true;

		/// <summary>
		/// Activated automatically by actions in turn based battles.
		/// </summary>
		public bool autoTurnBased = true;

		/// <summary>
		/// Activated automatically by actions in active time battles.
		/// </summary>
		public bool autoActiveTime = true;

		/// <summary>
		/// Activated automatically by actions in real time battles.
		/// </summary>
		public bool autoRealTime = true;

		/// <summary>
		/// Activated automatically by actions in phase battles.
		/// </summary>
		public bool autoPhase = true;

		/// <summary>
		/// Activated automatically by actions in grid battles.
		/// </summary>
		public Consider autoGridBattles = Consider.Ignore;

		/// <summary>
		/// Each combatant is only damaged once.
		/// </summary>
		public bool oneTimeDamage = true;

		/// <summary>
		/// Only one combatant is damaged.
		/// </summary>
		public bool oneTarget = false;

		/// <summary>
		/// The damaged combatants are forgotten after a time.
		/// </summary>
		public bool resetTargets = false;

		/// <summary>
		/// The time in seconds after which the damaged combatants are forgotten.
		/// </summary>
		public float targetResetTime = 1;

		/// <summary>
		/// The time in seconds between damage to combatants within the trigger.
		/// </summary>
		public float damageEvery = 0;

		/// <summary>
		/// Activated by the base attacks of its combatant.
		/// </summary>
		public bool baseAttack = true;

		/// <summary>
		/// Activated by the counter attack of its combatant.
		/// </summary>
		public bool counterAttack = true;

		/// <summary>
		/// Activated by these abilities.
		/// </summary>
		public int[] abilityID = new int[0];

		/// <summary>
		/// Activated by these items.
		/// </summary>
		public int[] itemID = new int[0];

		/// <summary>
		/// Activated by actions with these activation tags.
		/// </summary>
		public string[] activationTag = new string[0];


		// in-game
		private bool damageActive = false;

		private BaseAction action;

		private List<Combatant> damaged = new List<Combatant>();

		private Dictionary<Combatant, float> damageTime = new Dictionary<Combatant, float>();

		private float resetTimeout = 0;


		/// <summary>
		/// The damage dealer is active (deals damage).
		/// </summary>
		public bool DamageActive
		{
			get { return this.damageActive; }
		}

		/// <summary>
		/// The action whose damage is dealt (null if none).
		/// </summary>
		public BaseAction Action
		{
			get { return this.action; }
		}

		/// <summary>
		/// Checks if the damage dealer is activated automatically by the actions of a user: in the
		/// field, or in the running battle system (and grid battle setting).
		/// </summary>
		/// <returns><c>true</c> if activated automatically.</returns>
		/// <param name="user">The user of the action.</param>
		public bool AutoActivates(Combatant user)
		{
			if(!user.Battle.InBattle)
			{
				return this.autoField;
			}
			return ((ORK.Battle.IsTurnBased() && this.autoTurnBased) ||
				(ORK.Battle.IsActiveTime() && this.autoActiveTime) ||
				(ORK.Battle.IsRealTime() && this.autoRealTime) ||
				(ORK.Battle.IsPhase() && this.autoPhase)) &&
				(Consider.Ignore == this.autoGridBattles ||
				(Consider.Yes == this.autoGridBattles) == (ORK.Battle.Grid != null));
		}

		/// <summary>
		/// Sets up an always active damage dealer and the destroy time.
		/// </summary>
		protected virtual void Start()
		{
			if(this.alwaysOn)
			{
				Combatant user = null;
				if(this.setCombatant && this.combatantSetting != null)
				{
					user = this.combatantSetting.Create(new Group(this.factionID), false, this.transform.position);
				}
				else
				{
					CombatantComponent component = this.GetComponentInParent<CombatantComponent>();
					user = component != null ? component.combatant : null;
				}
				AbilityShortcut ability = user != null ? user.Abilities.Get(this.alwaysOnAbilityID) : null;
				if(ability != null)
				{
					AbilityAction abilityAction = new AbilityAction(user, ability);
					if(this.alwaysOnConsumeCosts)
					{
						abilityAction.ConsumeCosts();
					}
					this.SetAction(abilityAction);
					this.damageActive = true;
				}
			}
			if(this.destroyAfterTime)
			{
				GameObject.Destroy(this.gameObject, this.destroyTime);
			}
		}

		/// <summary>
		/// Sets the action whose damage is dealt (null to remove it).
		/// </summary>
		/// <param name="action">The action.</param>
		public void SetAction(BaseAction action)
		{
			this.action = action;
			this.damaged.Clear();
			this.damageTime.Clear();
		}

		/// <summary>
		/// Activates or deactivates the damage, if the damage dealer is set up for the set action
		/// (its base attack, counter attack, abilities or items) or has one of the activation tags.
		/// </summary>
		/// <param name="active">Activate the damage.</param>
		/// <param name="tags">The activation tags of the action.</param>
		public void SetDamageActive(bool active, string[] tags)
		{
			if(!active || (this.action != null && this.action.CheckDamageDealer(this)) || this.CheckTags(tags))
			{
				this.damageActive = active;
				this.damaged.Clear();
				this.damageTime.Clear();
			}
		}

		private bool CheckTags(string[] tags)
		{
			for(int i = 0; tags != null && i < tags.Length; i++)
			{
				if(System.Array.IndexOf(this.activationTag, tags[i]) >= 0)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Grows the collider and forgets damaged combatants after the reset time.
		/// </summary>
		protected virtual void Update()
		{
			if(this.damageActive && this.changeCollider)
			{
				SphereCollider sphere = this.GetComponent<SphereCollider>();
				if(sphere != null)
				{
					sphere.radius += this.expand * Time.deltaTime;
				}
				BoxCollider box = this.GetComponent<BoxCollider>();
				if(box != null)
				{
					box.size += Vector3.one * this.expand * Time.deltaTime;
				}
			}
			if(this.resetTargets && this.damaged.Count > 0)
			{
				this.resetTimeout -= Time.deltaTime;
				if(this.resetTimeout <= 0)
				{
					this.damaged.Clear();
				}
			}
		}

		/// <summary>
		/// Damages the combatant of a hit damage zone.
		/// </summary>
		/// <param name="other">The hit game object.</param>
		/// <param name="repeat">The object stays in the trigger (damage every).</param>
		protected virtual void Hit(GameObject other, bool repeat)
		{
			if(!this.damageActive || this.action == null || this.action.User == null)
			{
				return;
			}
			DamageZone zone = other.GetComponent<DamageZone>();
			if(zone == null && this.zoneFromChildren)
			{
				zone = other.GetComponentInChildren<DamageZone>();
			}
			if(zone == null && this.zoneFromParent)
			{
				zone = other.GetComponentInParent<DamageZone>();
			}
			Combatant combatant = zone != null ? zone.Combatant : null;
			if(combatant == null || combatant == this.action.User ||
				(this.oneTimeDamage && this.damaged.Contains(combatant)) ||
				(this.oneTarget && this.damaged.Count > 0 && !this.damaged.Contains(combatant)))
			{
				return;
			}
			float last;
			if(repeat && (this.damageEvery <= 0 ||
				(this.damageTime.TryGetValue(combatant, out last) && Time.time < last + this.damageEvery)))
			{
				return;
			}
			if(zone.Damage(this.action))
			{
				this.damageTime[combatant] = Time.time;
				if(!this.damaged.Contains(combatant))
				{
					this.damaged.Add(combatant);
				}
				this.resetTimeout = this.targetResetTime;
				if(this.destroyOnDamage)
				{
					GameObject.Destroy(this.gameObject);
				}
			}
		}

		void OnTriggerEnter(Collider other)
		{
			if(DamageDealerType.Trigger == this.type || DamageDealerType.VariousTrigger == this.type)
			{
				this.Hit(other.gameObject, false);
			}
			if(this.destroyOnCollision && other.GetComponent<DamageZone>() == null)
			{
				GameObject.Destroy(this.gameObject);
			}
		}

		void OnTriggerStay(Collider other)
		{
			if(DamageDealerType.Trigger == this.type || DamageDealerType.VariousTrigger == this.type)
			{
				this.Hit(other.gameObject, true);
			}
		}

		void OnTriggerEnter2D(Collider2D other)
		{
			if(DamageDealerType.Trigger == this.type || DamageDealerType.VariousTrigger == this.type)
			{
				this.Hit(other.gameObject, false);
			}
		}

		void OnTriggerStay2D(Collider2D other)
		{
			if(DamageDealerType.Trigger == this.type || DamageDealerType.VariousTrigger == this.type)
			{
				this.Hit(other.gameObject, true);
			}
		}
	}
}
