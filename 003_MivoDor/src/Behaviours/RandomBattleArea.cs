using System.Collections.Generic;
using UnityEngine;

namespace MivoDor.Behaviours
{
	/// <summary>
	/// Starts random battles while the player moves within the area (the object's trigger): in each
	/// check interval, after the player moved a minimum distance, a battle starts by chance against
	/// one of the combatants, spawned around the player.
	/// </summary>
	public class RandomBattleArea : BaseConditionComponent
	{
		/// <summary>
		/// The battle system used for the battles.
		/// </summary>
		public BattleSystemType battleType = BattleSystemType.TurnBased;

		/// <summary>
		/// The chance of a battle in each check.
		/// </summary>
		public float battleChance = 10;

		/// <summary>
		/// The time in seconds between the checks.
		/// </summary>
		public float checkInterval = 1;

		/// <summary>
		/// The distance the player must have moved since the last check.
		/// </summary>
		public float minMoveCheckDistance = 1;

		/// <summary>
		/// The minimum distance of the spawned combatants to the player.
		/// </summary>
		public float minBattleDistance = 3;

		/// <summary>
		/// The maximum distance of the spawned combatants to the player.
		/// </summary>
		public float maxBattleDistance = 5;

		/// <summary>
		/// The height difference is ignored when checking the moved distance.
		/// </summary>
		public bool ignoreHeightDistance = true;

		/// <summary>
		/// The battle component whose battle spots are used.
		/// </summary>
		public GameObject battleComponentObject;

		/// <summary>
		/// The battle object is placed at the player's position.
		/// </summary>
		public bool setBCPos = false;

		/// <summary>
		/// The battle object gets the player's rotation.
		/// </summary>
		public bool setBCRot = false;

		/// <summary>
		/// The nearest battle component within a range is used as battle object.
		/// </summary>
		public bool useNearestArena = false;

		/// <summary>
		/// The range in which the nearest battle component is searched.
		/// </summary>
		public float arenaRange = 20;

		/// <summary>
		/// The combatants and groups that can be fought.
		/// </summary>
		public BattleCombatant[] combatant = new BattleCombatant[] { new BattleCombatant() };

		/// <summary>
		/// The chances of the combatants and groups.
		/// </summary>
		public float[] chance = new float[] { 100 };


		// in-game
		private GameObject player;

		private Vector3 lastPosition;

		private float timeout = 0;

		private BattleComponent defaultBattle;


		/// <summary>
		/// Checks for a random battle while the player is within the area.
		/// </summary>
		protected virtual void Update()
		{
			if(this.player != null && !ORK.Battle.IsBattleRunning() && !ORK.Control.Blocked &&
				!ORK.Control.InEvent)
			{
				this.timeout -= Time.deltaTime;
				if(this.timeout <= 0)
				{
					this.timeout = this.checkInterval;
					Vector3 position = this.player.transform.position;
					Vector3 last = this.lastPosition;
					if(this.ignoreHeightDistance)
					{
						last.y = position.y;
					}
					if(Vector3.Distance(position, last) >= this.minMoveCheckDistance)
					{
						this.lastPosition = position;
						if(this.CheckConditions() && ORK.GameSettings.CheckRandom(this.battleChance))
						{
							this.StartBattle();
						}
					}
				}
			}
		}

		/// <summary>
		/// Starts a battle against a combatant or group selected by chance.
		/// </summary>
		/// <returns><c>true</c> if the battle started.</returns>
		private bool StartBattle()
		{
			GameObject player = ORK.Game.GetPlayer();
			if(player == null || ORK.Battle.IsBattleRunning())
			{
				return false;
			}
			BattleCombatant selected = null;
			float random = Random.Range(ORK.GameSettings.minRandomRange, ORK.GameSettings.maxRandomRange);
			float sum = 0;
			for(int i = 0; i < this.combatant.Length; i++)
			{
				sum += i < this.chance.Length ? this.chance[i] : 0;
				if(random <= sum)
				{
					selected = this.combatant[i];
					break;
				}
			}
			if(selected == null)
			{
				return false;
			}

			GameObject arena = this.GetBattleObject(player);
			if(arena == null)
			{
				if(this.defaultBattle == null)
				{
					this.defaultBattle = new GameObject("Battle").AddComponent<BattleComponent>();
				}
				this.defaultBattle.transform.position = player.transform.position;
				this.defaultBattle.transform.rotation = player.transform.rotation;
				arena = this.defaultBattle.gameObject;
			}
			else
			{
				if(this.setBCPos)
				{
					arena.transform.position = player.transform.position;
				}
				if(this.setBCRot)
				{
					arena.transform.rotation = player.transform.rotation;
				}
			}

			float angle = Random.Range(0.0f, 360.0f) * Mathf.Deg2Rad;
			Vector2 direction = new Vector2(Mathf.Cos(angle), Mathf.Sin(angle));
			float distance = Random.Range(this.minBattleDistance, this.maxBattleDistance);
			Vector3 position = player.transform.position + (HorizontalPlaneType.XY == ORK.GameSettings.horizontalPlane ?
				new Vector3(direction.x, direction.y, 0) : new Vector3(direction.x, 0, direction.y)) * distance;
			List<Combatant> enemies = selected.Create(position);
			if(enemies.Count > 0)
			{
				ORK.Battle.StartBattle(this.battleType, enemies);
				BattleComponent battle = arena.GetComponent<BattleComponent>();
				if(battle != null)
				{
					battle.PlaceCombatants(enemies);
				}
				return true;
			}
			return false;
		}

		private GameObject GetBattleObject(GameObject player)
		{
			if(this.useNearestArena)
			{
				BattleComponent[] list = GameObject.FindObjectsOfType<BattleComponent>();
				GameObject nearest = null;
				float nearestDistance = this.arenaRange;
				for(int i = 0; i < list.Length; i++)
				{
					float distance = Vector3.Distance(player.transform.position, list[i].transform.position);
					if(distance <= nearestDistance)
					{
						nearest = list[i].gameObject;
						nearestDistance = distance;
					}
				}
				if(nearest != null)
				{
					return nearest;
				}
			}
			return this.battleComponentObject;
		}


		#region Triggers
		private void Enter(GameObject other)
		{
			GameObject player = ORK.Game.GetPlayer();
			if(player != null && other.transform.root == player.transform.root)
			{
				this.player = player;
				this.lastPosition = player.transform.position;
				this.timeout = this.checkInterval;
			}
		}

		private void Exit(GameObject other)
		{
			if(this.player != null && other.transform.root == this.player.transform.root)
			{
				this.player = null;
			}
		}

		void OnTriggerEnter(Collider other)
		{
			this.Enter(other.gameObject);
		}

		void OnTriggerExit(Collider other)
		{
			this.Exit(other.gameObject);
		}

		void OnTriggerEnter2D(Collider2D other)
		{
			this.Enter(other.gameObject);
		}

		void OnTriggerExit2D(Collider2D other)
		{
			this.Exit(other.gameObject);
		}
		#endregion
	}
}
