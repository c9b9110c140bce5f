using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace MivoDor.Behaviours
{
	/// <summary>
	/// Spawns combatants (each entry a combatant or combatant group) at the spawner, or at random
	/// positions within its colliders, when the interaction starts. Spawned groups can respawn after
	/// they died, and can be remembered with the scene.
	/// </summary>
	public class CombatantSpawner : BaseInteraction
	{
		/// <summary>
		/// The ID the spawned combatants are remembered with.
		/// </summary>
		public string spawnerID = "";

		/// <summary>
		/// The spawned combatants are remembered (stored with the scene).
		/// </summary>
		public bool rememberCombatants = false;

		/// <summary>
		/// The battle system the spawned combatants fight in.
		/// </summary>
		public BattleSystemType battleType = BattleSystemType.TurnBased;

		/// <summary>
		/// The combatants and groups that are spawned.
		/// </summary>
		public BattleCombatant[] combatant = new BattleCombatant[] { new BattleCombatant() };

		/// <summary>
		/// The combatants are spawned at random positions within the spawner's colliders.
		/// </summary>
		public bool spawnInArea = false;

		/// <summary>
		/// Dead groups are spawned again.
		/// </summary>
		public bool respawn = false;

		/// <summary>
		/// The time in seconds before a dead group is spawned again.
		/// </summary>
		public float respawnTime = 10;

		/// <summary>
		/// The move AI of the spawned combatants is blocked.
		/// </summary>
		public bool blockMoveAI = false;

		/// <summary>
		/// The spawned combatants use an own move AI.
		/// </summary>
		public bool ownMoveAI = false;

		/// <summary>
		/// The own move AI.
		/// </summary>
		public int moveAIID = 0;


		// in-game
		private Group[] spawned = new Group[0];


		/// <summary>
		/// The type of the interaction.
		/// </summary>
		public override InteractionType Type
		{
			get { return InteractionType.Custom; }
		}

		/// <summary>
		/// Spawns the remembered combatants of the scene.
		/// </summary>
		protected override void Start()
		{
			DataObject data = this.rememberCombatants && this.spawnerID != "" ?
				ORK.Game.Scene.GetSpawnerData(SceneManager.GetActiveScene().name, this.spawnerID) : null;
			if(data != null)
			{
				this.spawned = new Group[this.combatant.Length];
				DataObject[] groups = data.GetFileArray("groups");
				for(int i = 0; groups != null && i < groups.Length && i < this.spawned.Length; i++)
				{
					DataObject[] members = groups[i].GetFileArray("combatants");
					if(members != null && members.Length > 0)
					{
						Group group = new Group(this.combatant[i].factionID);
						for(int j = 0; j < members.Length; j++)
						{
							Combatant combatant = new Combatant(members[j].GetFile("combatant"), false, group);
							group.Join(combatant, false, false);
							float[] position;
							members[j].Get("position", out position);
							combatant.Object.Spawn(position != null ? ArrayHelper.GetVector3(position) : this.transform.position,
								false, 0, false, Vector3.one);
						}
						this.SetUp(i, group);
					}
				}
			}
			base.Start();
		}

		/// <summary>
		/// Spawns the combatants that aren't spawned.
		/// </summary>
		/// <returns><c>true</c> if combatants were spawned.</returns>
		/// <param name="startingObject">The starting object (not used).</param>
		public override bool StartEvent(GameObject startingObject)
		{
			if(this.spawned.Length != this.combatant.Length)
			{
				System.Array.Resize(ref this.spawned, this.combatant.Length);
			}
			bool any = false;
			for(int i = 0; i < this.combatant.Length; i++)
			{
				if(this.spawned[i] == null)
				{
					any |= this.Spawn(i);
				}
			}
			if(any)
			{
				this.SetVariables();
			}
			return any;
		}

		private bool Spawn(int index)
		{
			List<Combatant> list = this.combatant[index].Create(this.GetSpawnPosition());
			if(list.Count > 0)
			{
				this.SetUp(index, list[0].Group);
				return true;
			}
			return false;
		}

		private void SetUp(int index, Group group)
		{
			this.spawned[index] = group;
			group.BattleType = this.battleType;
			group.SpawnOrigin = new SpawnOrigin(group, this, index, this.respawn, -1);
			List<Combatant> members = group.GetGroup();
			for(int i = 0; i < members.Count; i++)
			{
				MoveAIComponent moveAI = members[i].Object.MoveAI;
				if(moveAI != null)
				{
					if(group.SpawnOrigin.OwnMoveAI())
					{
						moveAI.ChangeMoveAI(group.SpawnOrigin.GetMoveAI());
					}
					moveAI.blocked = group.SpawnOrigin.IsBlockMoveAI();
				}
			}
		}

		private Vector3 GetSpawnPosition()
		{
			Collider collider = this.spawnInArea ? this.GetComponent<Collider>() : null;
			if(collider != null)
			{
				Bounds bounds = collider.bounds;
				for(int i = 0; i < 10; i++)
				{
					Vector3 position = new Vector3(
						Random.Range(bounds.min.x, bounds.max.x),
						this.transform.position.y,
						Random.Range(bounds.min.z, bounds.max.z));
					if(!ORK.Game.Scene.WithinNoSpawn(position))
					{
						return position;
					}
				}
			}
			return this.transform.position;
		}


		#region Spawn origin
		/// <summary>
		/// Spawns a dead group again after the respawn time.
		/// </summary>
		/// <param name="index">The index of the spawned group.</param>
		/// <param name="group">The dead group.</param>
		public void CheckRespawn(int index, Group group)
		{
			if(this.respawn && index >= 0 && index < this.spawned.Length && this.spawned[index] == group)
			{
				this.spawned[index] = null;
				if(this.isActiveAndEnabled)
				{
					this.StartCoroutine(this.Respawn(index, group));
				}
			}
		}

		private IEnumerator Respawn(int index, Group group)
		{
			yield return new WaitForSeconds(this.respawnTime);
			ORK.Access.Group.DestroyInstances(group, true);
			if(this.spawned[index] == null)
			{
				this.Spawn(index);
			}
		}

		/// <summary>
		/// Forgets a despawned group.
		/// </summary>
		/// <param name="index">The index of the spawned group.</param>
		/// <param name="group">The despawned group.</param>
		public void Despawn(int index, Group group)
		{
			if(index >= 0 && index < this.spawned.Length && this.spawned[index] == group)
			{
				this.spawned[index] = null;
			}
		}

		/// <summary>
		/// The spawned combatants use an own move AI.
		/// </summary>
		/// <param name="index">The index of the spawned group.</param>
		public bool OwnMoveAI(int index)
		{
			return this.ownMoveAI;
		}

		/// <summary>
		/// Gets the own move AI of the spawned combatants.
		/// </summary>
		/// <param name="index">The index of the spawned group.</param>
		public int GetMoveAI(int index)
		{
			return this.moveAIID;
		}

		/// <summary>
		/// The move AI of the spawned combatants is blocked.
		/// </summary>
		/// <param name="index">The index of the spawned group.</param>
		public bool IsBlockMoveAI(int index)
		{
			return this.blockMoveAI;
		}
		#endregion


		#region Remember
		/// <summary>
		/// Stores the living spawned combatants and their positions with the scene.
		/// </summary>
		public void StoreSpawned()
		{
			if(this.rememberCombatants && this.spawnerID != "")
			{
				DataObject[] groups = new DataObject[this.spawned.Length];
				for(int i = 0; i < groups.Length; i++)
				{
					groups[i] = new DataObject();
					List<DataObject> members = new List<DataObject>();
					if(this.spawned[i] != null)
					{
						List<Combatant> list = this.spawned[i].GetGroup();
						for(int j = 0; j < list.Count; j++)
						{
							if(!list[j].Status.IsDead)
							{
								DataObject member = new DataObject();
								member.Set("combatant", list[j].SaveGame());
								if(list[j].GameObject != null)
								{
									member.Set("position", ArrayHelper.ToArray(list[j].GameObject.transform.position));
								}
								members.Add(member);
							}
						}
					}
					groups[i].Set("combatants", members.ToArray());
				}
				DataObject data = new DataObject();
				data.Set("groups", groups);
				ORK.Game.Scene.SetSpawnerData(SceneManager.GetActiveScene().name, this.spawnerID, data);
			}
		}

		/// <summary>
		/// Stores the spawned combatants when the scene is left.
		/// </summary>
		protected virtual void OnDestroy()
		{
			this.StoreSpawned();
		}
		#endregion
	}
}
