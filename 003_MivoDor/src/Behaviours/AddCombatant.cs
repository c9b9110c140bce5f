using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace MivoDor.Behaviours
{
	/// <summary>
	/// Adds a combatant to the game object it's attached to: the game object becomes the combatant's
	/// game object. A remembered combatant is stored with the scene when the scene is left or saved.
	/// </summary>
	public class AddCombatant : BaseConditionComponent
	{
		/// <summary>
		/// The combatant is remembered (stored with the scene by its spawner ID).
		/// </summary>
		public bool rememberCombatant = false;

		/// <summary>
		/// The ID the combatant is remembered with.
		/// </summary>
		public string spawnerID = "";

		/// <summary>
		/// The faction of the combatant's group.
		/// </summary>
		public int factionID = 0;

		/// <summary>
		/// The combatant that is added.
		/// </summary>
		public CombatantInit combatantSetting = new CombatantInit();

		/// <summary>
		/// The battle system the combatant fights in.
		/// </summary>
		public BattleSystemType battleType = BattleSystemType.TurnBased;

		/// <summary>
		/// The battle component whose battle is used.
		/// </summary>
		public GameObject battleComponentObject;

		/// <summary>
		/// The battle object is placed at the combatant's position.
		/// </summary>
		public bool setBCPos = false;

		/// <summary>
		/// The battle object gets the combatant's rotation.
		/// </summary>
		public bool setBCRot = false;

		/// <summary>
		/// The nearest battle component within a range is used.
		/// </summary>
		public bool useNearestArena = false;

		/// <summary>
		/// The range in which the nearest battle component is searched.
		/// </summary>
		public float arenaRange = 20;

		/// <summary>
		/// The move AI of the combatant is blocked.
		/// </summary>
		public bool blockMoveAI = false;

		/// <summary>
		/// The combatant uses an own move AI.
		/// </summary>
		public bool ownMoveAI = false;

		/// <summary>
		/// The own move AI.
		/// </summary>
		public int moveAIID = 0;

		/// <summary>
		/// The waypoints of the combatant's move AI.
		/// </summary>
		public GameObject[] waypoints = new GameObject[0];

		/// <summary>
		/// The waypoints are used in random order.
		/// </summary>
		public bool randomWaypointOrder = false;


		// in-game
		private Combatant combatant;


		/// <summary>
		/// Adds the combatant (the remembered combatant if stored) when the conditions are valid.
		/// </summary>
		protected override void Start()
		{
			base.Start();
			if(this.combatant == null && this.CheckConditions())
			{
				Group group = new Group(this.factionID);
				DataObject data = this.rememberCombatant && this.spawnerID != "" ?
					ORK.Game.Scene.GetSpawnerData(SceneManager.GetActiveScene().name, this.spawnerID) : null;
				if(data != null)
				{
					DataObject combatantData = data.GetFile("combatant");
					if(combatantData == null)
					{
						return;
					}
					this.combatant = new Combatant(combatantData, false, group);
					group.Join(this.combatant, false, false);
				}
				else
				{
					this.combatant = this.combatantSetting.Create(group, true, this.transform.position);
				}
				group.BattleType = this.battleType;
				this.combatant.Object.GameObject = this.gameObject;

				MoveAIComponent moveAI = this.combatant.Object.MoveAI;
				if(moveAI != null)
				{
					if(this.ownMoveAI)
					{
						moveAI.moveID = this.moveAIID;
						moveAI.ChangeMoveAI(this.moveAIID);
					}
					moveAI.blocked = this.blockMoveAI;
					if(this.waypoints.Length > 0)
					{
						moveAI.SetWaypoints(new List<GameObject>(this.waypoints), this.randomWaypointOrder);
					}
				}
			}
		}

		/// <summary>
		/// Stores the combatant with the scene (dead combatants are stored as removed).
		/// </summary>
		public void StoreSpawned()
		{
			if(this.rememberCombatant && this.spawnerID != "")
			{
				DataObject data = new DataObject();
				if(this.combatant != null && !this.combatant.Status.IsDead)
				{
					data.Set("combatant", this.combatant.SaveGame());
				}
				ORK.Game.Scene.SetSpawnerData(SceneManager.GetActiveScene().name, this.spawnerID, data);
			}
		}

		/// <summary>
		/// Stores the combatant when the scene is left.
		/// </summary>
		protected virtual void OnDestroy()
		{
			if(this.combatant != null)
			{
				this.StoreSpawned();
			}
		}
	}
}
