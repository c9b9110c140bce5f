/*
 * Records where a spawned group came from and decides from that when the group respawns or
 * despawns. A group comes either from an item or skill with an optional despawn timer, or from a
 * spawner slot identified by index. DespawnTick runs the timer. Unless forced, CheckRespawn waits
 * until all battle members are dead, and CheckDespawn waits until none is in battle. The move AI
 * queries are passed on to the spawner slot.
 */
using UnityEngine;
using MivoDor.Behaviours;

namespace MivoDor
{
	public class SpawnOrigin
	{
		protected Group group;
		protected CombatantSpawner spawner;
		protected int spawnerIndex = -1;
		protected bool spawnerRespawn = false;
		/// <summary>
		/// A value of 0 or less means no timer; -1 is the default.
		/// </summary>
		protected float despawnTime = -1;
		/// <summary>
		/// Stays true once the timer runs out, so a later CheckDespawn can still despawn the group
		/// after an earlier attempt was blocked.
		/// </summary>
		private bool despawnTimeReached = false;

		// group spawned via item/skill
		public SpawnOrigin (Group group, float despawnTime)
		{
			this.group = group;
			this.despawnTime = despawnTime;
		}

		// group spawned via spawner
		public SpawnOrigin (Group group, CombatantSpawner spawner, int spawnerIndex, bool respawn, float despawnTime)
		{
			this.group = group;
			this.spawner = spawner;
			this.spawnerIndex = spawnerIndex;
			this.spawnerRespawn = respawn;
			this.despawnTime = despawnTime;
		}

		// group's spawner
		public virtual CombatantSpawner Spawner
		{
			get
			{
				return this.spawner;
			}
		}

		public virtual bool Respawn
		{
			get
			{
				return this.spawnerRespawn;
			}
		}

		// check for respawn
		public virtual void CheckRespawn (bool force)
		{
			if (this.spawner != null && spawnerRespawn)
			{
				// Without force, a single battle member that is not dead is enough to skip the
				// respawn.
				if (!force)
				{
					var l = this.group.GetBattle ();
					for (int i = 0; i < l.Count; i++)
					{
						if (l [i].Status.DeathState != CombatantDeathState.Dead)
						{
							return;
						}
					}
				}
				this.spawner.CheckRespawn (this.spawnerIndex, this.group);
			}
		}
		public virtual void DespawnTick (float delta)
		{
			// manual despawn time
			if (this.despawnTime > 0)
			{
				// For example, 5 seconds at 2 per tick goes 3, 1, -1, so the flag is set on the
				// third tick. After that the value is no longer positive and the countdown stops.
				// If members were still in battle, only a later CheckDespawn call removes the
				// group.
				this.despawnTime -= delta;
				if (this.despawnTime <= 0)
				{
					this.despawnTimeReached = true;
					this.CheckDespawn (false);
				}
			}
		}
		public virtual void CheckDespawn (bool force)
		{
			// spawner or timed despawn
			if (this.spawner != null || this.despawnTimeReached)
			{
				// Without force, any member still in battle keeps the group from despawning.
				if (!force)
				{
					var l = this.group.GetBattle ();
					for (int i = 0; i < l.Count; i++)
					{
						if (l [i].Battle.InBattle)
						{
							return;
						}
					}
				}
				this.Despawn ();
			}
		}
		public virtual void Despawn ()
		{
			// destroy
			ORK.Access.Group.DestroyInstances (this.group, true);
			// Instances are destroyed first, then the spawner slot is told; groups without a
			// spawner skip this second step.
			if (this.spawner != null)
			{
				this.spawner.Despawn (this.spawnerIndex, this.group);
			}
		}

		// spawning behaviour
		public virtual bool OwnMoveAI ()
		{
			// Groups without a spawner fall back to false here, to -1 in GetMoveAI and to false in
			// IsBlockMoveAI.
			if (this.spawner != null)
			{
				return this.spawner.OwnMoveAI (this.spawnerIndex);
			}
			return false;
		}
		// get ai ruleset
		public virtual int GetMoveAI ()
		{
			if (this.spawner != null)
			{
				return this.spawner.GetMoveAI (this.spawnerIndex);
			}
			return -1;
		}
		// is blocking ai ruleset?
		public virtual bool IsBlockMoveAI ()
		{
			if (this.spawner != null)
			{
				return this.spawner.IsBlockMoveAI (this.spawnerIndex);
			}
			return false;
		}
	}
}
