using UnityEngine;
using System.Collections.Generic;

namespace MivoDor
{
	/// <summary>
	/// Handles all combatants.
	/// </summary>
	public class CombatantHandler
	{
		/// <summary>
		/// Changed Event handler.
		/// </summary>
		protected Notify changeHandler;
		/// <summary>
		/// Combatant Added Event handler.
		/// </summary>
		protected NotifyCombatant addedHandler;
		/// <summary>
		/// Combatant Removed Event handler.
		/// </summary>
		protected NotifyCombatant removedHandler;
		
		/// <summary>
		/// Combatants.
		/// </summary>
		protected GUIDCollection<Combatant> combatants = new GUIDCollection<Combatant>();
		/// <summary>
		/// Groups.
		/// </summary>
		protected GUIDCollection<Group> groups = new GUIDCollection<Group>();
		/// <summary>
		/// Groups to count.
		/// </summary>
		protected Dictionary<Group,int> groupCount = new Dictionary<Group,int>();
		
		/// <summary>
		/// Locked Combatants.
		/// </summary>
		protected List<Combatant> locked = new List<Combatant>();
		/// <summary>
		/// Combatants who are in battle.
		/// </summary>
		protected List<Combatant> inBattle = new List<Combatant>();
		
		/// <summary>
		/// Constructor.
		/// </summary>
		public CombatantHandler ()
		{
		}
		
		/// <summary>
		/// Notifys about changes.
		/// </summary>
		public virtual void FireChanged()
		{
			if(changeHandler != null)
				changeHandler();
		}
		
		/// <summary>
		/// Clears combatants.
		/// </summary>
		/// <param name="clearLocked">If set to <c>true</c> also clear locked.</param>
		public virtual void Clear(bool clearLocked)
		{
			// Everything is dropped first, then locked combatants are registered again so they
			// survive the clear with their group counts and battle state rebuilt.
			List<Combatant> combs = this.combatants.Values;
			for(int i = 0; i < combs.Count; i++)
			{
				if(combs[i] != null && (clearLocked || !this.locked.Contains(combs[i])))
					ORK.Game.Variables.Changed -= combs[i].VariablesHaveChanged;
			}
			this.combatants.Clear();
			this.inBattle.Clear();
			this.groups.Clear();
			this.groupCount.Clear();

			if(clearLocked)
			{
				this.locked.Clear();
			}
			else
			{
				//add locked
				for(int i = 0; i < this.locked.Count; i++)
				{
					// Locked combatants are re-added directly rather than through Add, so no
					// variable subscription is renewed and no real-time join happens here.
					this.combatants.Add(this.locked[i]);
					this.AddGroup(this.locked[i].Group);
					if(this.locked[i].Battle.InBattle)
						this.inBattle.Add(this.locked[i]);
					
					// Each re-added locked combatant raises Added, and one Changed follows at the
					// end.
					if(this.addedHandler != null)
						this.addedHandler(this.locked[i]);
				}
			}
			
			this.FireChanged();
		}
		
		/// <summary>
		/// Should be called by ORK, ticks all combatants.
		/// </summary>
		public virtual void Tick()
		{
			// Both delta times are read once so all combatants tick with the same values this
			// frame.
			float dt = ORK.Game.DeltaTime;
			float dbt = ORK.Game.DeltaBattleTime;
			List<Combatant> combs = this.combatants.Values;
			for(int i = 0; i < combs.Count; i++)
			{
				combs[i].Tick(dt, dbt);
			}
			// The player group ticks after all registered combatants.
			ORK.Game.ActiveGroup.Tick(dt, dbt);
		}
		
		/// <summary>
		/// Updates the animations of the renderers.
		/// </summary>
		public virtual void UpdateAnimations()
		{
			List<Combatant> combs = this.combatants.Values;
			for(int i = 0; i < combs.Count; i++)
			{
				combs[i].Animations.UpdateAnimations();
			}
		}
		
		#region GUID
		/// <summary>
		/// Creates a new GUID.
		/// </summary>
		/// <returns>The new GUID.</returns>
		public virtual string CreateGUID()
		{
			return this.combatants.CreateGUID();
		}
		
		/// <summary>
		/// Returns the combatant associated with the GUID.
		/// </summary>
		/// <returns>The combatant.</returns>
		/// <param name="guid">GUID of the combatant.</param>
		public virtual Combatant Get(string guid)
		{
			return this.combatants.Get(guid);
		}
		
		/// <summary>
		/// Returns the combatant associated with the ID.
		/// </summary>
		/// <returns>The combatant.</returns>
		/// <param name="id">The ID of the combatant.</param>
		public virtual Combatant Get(int id)
		{
			List<Combatant> combs = this.combatants.Values;
			for(int i = 0; i < combs.Count; i++)
			{
				// Linear search by ID; returns the first match or null when none.
				if(combs[i] != null && combs[i].ID == id)
					return combs[i];
			}
			return null;
		}
		
		/// <summary>
		/// Updates the GUID of combatant.
		/// </summary>
		/// <param name="combatant">The combatant.</param>
		/// <param name="oldGUID">The old GUID of the combatant.</param>
		public virtual void GUIDChanged(Combatant combatant, string oldGUID)
		{
			this.combatants.GUIDChanged(combatant, oldGUID);
		}
		
		/// <summary>
		/// Creates a new GUID for groups.
		/// </summary>
		/// <returns>The new GUID for groups.</returns>
		public virtual string CreateGroupGUID()
		{
			return this.groups.CreateGUID();
		}
		
		/// <summary>
		/// Returns the group associated with the GUID.
		/// </summary>
		/// <returns>The group.</returns>
		/// <param name="guid">The GUID of the group.</param>
		public virtual Group GetGroup(string guid)
		{
			return this.groups.Get(guid);
		}
		
		/// <summary>
		/// Called if a GUID of a group has been assigned.
		/// </summary>
		/// <param name="group">The group.</param>
		/// <param name="oldGUID">The old GUID.</param>
		public virtual void GUIDChanged(Group group, string oldGUID)
		{
			this.groups.GUIDChanged(group, oldGUID);
		}
		#endregion

		#region Group
		/// <summary>
		/// Adds a group.
		/// </summary>
		/// <param name="group">The group.</param>
		public virtual void AddGroup(Group group)
		{
			// Groups are reference counted by member: the group stays registered while at least
			// one of its combatants is.
			this.groups.AddIfNotYetAdded(group);
			if(this.groupCount.ContainsKey(group))
			{
				this.groupCount[group]++;
			}
			else
			{
				this.groupCount.Add(group, 1);
			}
		}
		
		/// <summary>
		/// Removes a group.
		/// </summary>
		/// <param name="group">The group to remove.</param>
		public virtual void RemoveGroup(Group group)
		{
			// Removing a group that was never counted does nothing, so the count cannot drop below
			// zero.
			if(this.groupCount.ContainsKey(group))
			{
				this.groupCount[group]--;
				// The group leaves the collection only when its last counted member is gone.
				if(this.groupCount[group] == 0)
				{
					this.groupCount.Remove(group);
					this.groups.Remove(group);
				}
			}
		}
		#endregion
		
		#region Get Combatants
		/// <summary>
		/// Occurs when combatant list changed.
		/// </summary>
		public virtual event Notify Changed
		{
			add
			{
				this.changeHandler += value;
			}
			remove
			{
				this.changeHandler -= value;
			}
		}
		
		/// <summary>
		/// Occurs when a combatant added.
		/// </summary>
		public virtual event NotifyCombatant Added
		{
			add
			{
				this.addedHandler += value;
			}
			remove
			{
				this.addedHandler -= value;
			}
		}
		
		/// <summary>
		/// Occurs when a combatant removed.
		/// </summary>
		public virtual event NotifyCombatant Removed
		{
			add
			{
				this.removedHandler += value;
			}
			remove
			{
				this.removedHandler -= value;
			}
		}
		
		/// <summary>
		/// Adds a combatant.
		/// </summary>
		/// <param name="combatant">The combatant to add.</param>
		/// <param name="isJoiningBattle">Is the combatant joining a battle.</param>
		public virtual void Add(Combatant combatant, bool isJoiningBattle)
		{
			// Adding a combatant already registered does nothing, so no event fires twice and no
			// group is counted twice.
			if(!this.combatants.Contains(combatant))
			{
				this.combatants.Add(combatant);
				this.AddGroup(combatant.Group);
				if(combatant.Battle.InBattle)
					this.AddInBattle(combatant);
				// Every added combatant is subscribed to game variable changes; Remove
				// unsubscribes it again.
				ORK.Game.Variables.Changed += combatant.VariablesHaveChanged;
				// In a real-time battle area, the player group and real-time groups join the
				// battle as soon as they are added, unless already joining one.
				if(!isJoiningBattle && ORK.Battle.IsRealTimeArea() && (combatant.Group == ORK.Game.ActiveGroup || combatant.Group.BattleType == BattleSystemType.RealTime))
				{
					ORK.Battle.Join(combatant);
				}
				// Changed fires before Added, so Changed listeners already see the new combatant
				// in the list.
				this.FireChanged();
				if(this.addedHandler != null)
					this.addedHandler(combatant);
			}
		}

		/// <summary>
		/// Removes a combatant.
		/// </summary>
		/// <param name="combatant">The combatant to remove.</param>
		public virtual void Remove(Combatant combatant)
		{
			// Locked combatants cannot be removed; Unlock must come first.
			if(this.combatants.Contains(combatant) && !this.locked.Contains(combatant))
			{
				// Leaving the in-battle list first keeps battle queries from returning a combatant
				// that is no longer registered.
				this.RemoveInBattle(combatant);
				this.combatants.Remove(combatant);
				this.RemoveGroup(combatant.Group);
				ORK.Game.Variables.Changed -= combatant.VariablesHaveChanged;
				// Changed fires before Removed, as in Add.
				this.FireChanged();
				if(this.removedHandler != null)
					this.removedHandler(combatant);
			}
		}
		#endregion
		
		#region battle
		/// <summary>
		/// Adds a combatant who is in battle.
		/// </summary>
		/// <param name="combatant">The combatant.</param>
		public virtual void AddInBattle(Combatant combatant)
		{
			if(!this.inBattle.Contains(combatant))
				this.inBattle.Add(combatant);
		}
		/// <summary>
		/// Removes the combatant who is in battle.
		/// </summary>
		/// <param name="combatant">The combatant.</param>
		public virtual void RemoveInBattle(Combatant combatant)
		{
			if(this.inBattle.Contains(combatant))
				this.inBattle.Remove(combatant);
		}
		
		/// <summary>
		/// Gets the combatants who are in battle.
		/// </summary>
		/// <returns>The combatants who are in battle.</returns>
		public List<Combatant> GetInBattle()
		{
			// Returns the live list, not a copy; changes by callers affect the handler.
			return this.inBattle;
		}
		#endregion
		
		#region Locked
		/// <summary>
		/// Locks a combatant.
		/// </summary>
		/// <param name="combatant">Combatant to lock.</param>
		public virtual void Lock(Combatant combatant)
		{
			// Locking does not register the combatant; it only protects an already added one from
			// Remove and Clear.
			if(!this.locked.Contains(combatant))
				this.locked.Add(combatant);
		}

		/// <summary>
		/// Determines whether a combatant is locked.
		/// </summary>
		/// <returns><c>true</c>, if combatant is locked, <c>false</c> otherwise.</returns>
		/// <param name="combatant">Combatant.</param>
		public virtual bool IsLocked(Combatant combatant)
		{
			return this.locked.Contains(combatant);
		}
		
		/// <summary>
		/// Unlocks a combatant.
		/// </summary>
		/// <returns>A value indicating whether the unlocking was successfull.</returns>
		/// <param name="combatant">Combatant.</param>
		public virtual bool Unlock(Combatant combatant)
		{
			if(this.locked.Contains(combatant))
			{
				this.locked.Remove(combatant);
				return true;
			}
			return false;
		}
		#endregion
		
		#region Battle
		/// <summary>
		/// Spawns combatants in battle.
		/// </summary>
		public virtual void SpawnBattle()
		{
			List<Combatant> combs = this.combatants.Values;
			for(int i = 0; i < combs.Count; i++)
			{
				// Only in-battle combatants without a spawned object and with a battle spot are
				// spawned; dead ones only when in the player group.
				if(combs[i].Battle.InBattle && combs[i].GameObject == null
				   && combs[i].Object.BattleSpot != null && (!combs[i].Status.IsDead || combs[i].Group == ORK.Game.ActiveGroup))
				{
					combs[i].Object.SpawnAccess(combs[i].Object.BattleSpot.transform.position, ORK.BattleSpots.useYRotation,
					                    combs[i].Object.BattleSpot.transform.eulerAngles.y, ORK.BattleSpots.useScale, combs[i].Object.BattleSpot.transform.localScale);
				}
			}
		}

		/// <summary>
		/// Starts a Real-Time area battle.
		/// </summary>
		public virtual void StartRealTimeAreaBattle()
		{
			List<Combatant> combs = this.combatants.Values;
			for(int i = 0; i < combs.Count; i++)
			{
				// The player group and groups using the real-time battle system join; others stay
				// out.
				if(combs[i].Group == ORK.Game.ActiveGroup || combs[i].Group.BattleType == BattleSystemType.RealTime)
				{
					ORK.Battle.Join(combs[i]);
				}
			}
		}

		/// <summary>
		/// Ends the battle.
		/// </summary>
		public virtual void EndBattle()
		{
			for(int i = 0; i < this.inBattle.Count; i++)
			{
				// Only members still in battle are ended, getting revive and end bonuses, before
				// the list is cleared.
				if(this.inBattle[i].Battle.InBattle)
				{
					// A grid formation is ended before the battle itself for each group.
					if(this.inBattle[i].Group.InGridFormation)
						this.inBattle[i].Group.GridFormation.EndFormation(-1);
					this.inBattle[i].Battle.EndBattle();
					ORK.Battle.ReviveBonus(this.inBattle[i]);
					ORK.Battle.EndBonus(this.inBattle[i]);
				}
			}
			this.inBattle.Clear();

			// The player group is handled separately because its battle members may not all be in
			// the in-battle list; those ended above are skipped by the InBattle test.
			if(ORK.Game.ActiveGroup.InGridFormation)
				ORK.Game.ActiveGroup.GridFormation.EndFormation(-1);
			List<Combatant> pgb = ORK.Game.ActiveGroup.GetBattle();
			for(int i = 0; i < pgb.Count; i++)
			{
				if(pgb[i].Battle.InBattle)
				{
					pgb[i].Battle.EndBattle();
					ORK.Battle.ReviveBonus(pgb[i]);
					ORK.Battle.EndBonus(pgb[i]);
				}
			}
		}
		#endregion
		
		#region Status
		/// <summary>
		/// Determines death of all combatants.
		/// </summary>
		public virtual void CheckDeath()
		{
			List<Combatant> combs = this.combatants.Values;
			for(int i = 0; i < combs.Count; i++)
			{
				// Dead combatants are skipped, so death is only checked for the living.
				if(!combs[i].Status.IsDead)
				{
					combs[i].Status.CheckDeath();
				}
			}
		}
		#endregion
		
		#region Getter
		/// <summary>
		/// Gets a List of all combatants.
		/// </summary>
		/// <returns>List of all combatants.</returns>
		public virtual List<Combatant> GetAll()
		{
			// A copy is returned so callers can change it without touching the registry.
			return new List<Combatant>(this.combatants.Values);
		}

		/// <summary>
		/// Gets a List of combatants.
		/// </summary>
		/// <returns>List of combatants.</returns>
		/// <param name="addPlayerGroup">If set to <c>true</c> add player group.</param>
		/// <param name="isDead">Consider state IsDead.</param>
		/// <param name="inBattle">Consider state InBattle.</param>
		public virtual List<Combatant> Get(bool addPlayerGroup, Consider isDead, Consider inBattle)
		{
			List<Combatant> list = new List<Combatant>();
			this.Get(ref list, addPlayerGroup, isDead, inBattle);
			return list;
		}
		/// <summary>
		/// Gets a List of combatants.
		/// </summary>
		/// <returns>List of combatants.</returns>
		/// <param name="list">List to add combatants.</param>
		/// <param name="addPlayerGroup">If set to <c>true</c> add player group.</param>
		/// <param name="isDead">Consider state IsDead.</param>
		/// <param name="inBattle">Consider state InBattle.</param>
		public virtual void Get(ref List<Combatant> list, bool addPlayerGroup, Consider isDead, Consider inBattle)
		{
			List<Combatant> combs = this.combatants.Values;
			for(int i = 0; i < combs.Count; i++)
			{
				// Without addPlayerGroup the player group is left out of the result.
				if(combs[i] != null && (addPlayerGroup || ORK.Game.ActiveGroup != combs[i].Group)
				   && TargetHelper.CheckDeath(combs[i], isDead)
				   && TargetHelper.CheckInBattle(combs[i], inBattle))
				{
					list.Add(combs[i]);
				}
			}
		}

		/// <summary>
		/// Gets a List of combatants.
		/// </summary>
		/// <returns>List of combatants.</returns>
		/// <param name="user">User.</param>
		/// <param name="addPlayerGroup">If set to <c>true</c> add player group.</param>
		/// <param name="range">Range.</param>
		/// <param name="isEnemy">Enemy consideration.</param>
		/// <param name="isDead">Consider state IsDead.</param>
		/// <param name="inBattle">Consider state InBattle.</param>
		/// <param name="check">Check delegate.</param>
		public virtual List<Combatant> Get(Combatant user, bool addPlayerGroup, IRange range, Consider isEnemy, Consider isDead, Consider inBattle, CheckCombatant2 check)
		{
			List<Combatant> list = new List<Combatant>();
			this.Get(ref list, user, addPlayerGroup, range, isEnemy, isDead, inBattle, check);
			return list;
		}
		/// <summary>
		/// Gets a List of combatants.
		/// </summary>
		/// <returns>List of combatants.</returns>
		/// <param name="list">List to add combatants.</param>
		/// <param name="user">User.</param>
		/// <param name="addPlayerGroup">If set to <c>true</c> add player group.</param>
		/// <param name="range">Range.</param>
		/// <param name="isEnemy">Enemy consideration.</param>
		/// <param name="isDead">Consider state IsDead.</param>
		/// <param name="inBattle">Consider state InBattle.</param>
		/// <param name="check">Check delegate.</param>
		public virtual void Get(ref List<Combatant> list, Combatant user, bool addPlayerGroup, IRange range, Consider isEnemy, Consider isDead, Consider inBattle, CheckCombatant2 check)
		{
			// The enemy test calls user.IsEnemy, so a null user is only accepted when enemy status
			// is ignored; otherwise the list is left unchanged.
			if(user != null || isEnemy == Consider.Ignore)
			{
				// A null or infinite range skips the per-target range test entirely; the two loops
				// differ only in that test.
				if(range == null || range.IsInfinity)
				{
					// With inBattle set to Yes only the in-battle list is scanned; every other
					// setting scans all registered combatants and leaves the state test to
					// TargetHelper.
					List<Combatant> combs = (inBattle == Consider.Yes) ? this.inBattle : this.combatants.Values;
					for(int i = 0; i < combs.Count; i++)
					{
						if(combs[i] != null
						   && (isEnemy == Consider.Ignore || (isEnemy == Consider.Yes) == user.IsEnemy(combs[i]))
						   && (addPlayerGroup || ORK.Game.ActiveGroup != combs[i].Group)
						   && TargetHelper.CheckDeath(combs[i], isDead)
						   && TargetHelper.CheckInBattle(combs[i], inBattle)
						   && (check == null || check(user, combs[i])))
						{
							list.Add(combs[i]);
						}
					}
				}
				else
				{
					List<Combatant> combs = (inBattle == Consider.Yes) ? this.inBattle : this.combatants.Values;
					for(int i = 0; i < combs.Count; i++)
					{
						if(combs[i] != null
						   && (isEnemy == Consider.Ignore || (isEnemy == Consider.Yes) == user.IsEnemy(combs[i]))
						   && (addPlayerGroup || ORK.Game.ActiveGroup != combs[i].Group)
						   && TargetHelper.CheckDeath(combs[i], isDead)
						   && TargetHelper.CheckInBattle(combs[i], inBattle)
						   && range.InRange(user, combs[i])
						   && (check == null || check(user, combs[i])))
						{
							list.Add(combs[i]);
						}
					}
				}
			}
		}

		/// <summary>
		/// Gets a List of combatants in range.
		/// </summary>
		/// <param name="allies">List to add allies.</param>
		/// <param name="enemies">List to add enemies.</param>
		/// <param name="user">User.</param>
		/// <param name="addPlayerGroup">If set to <c>true</c> add player group.</param>
		/// <param name="range">Range.</param>
		/// <param name="isDead">Consider state IsDead.</param>
		/// <param name="inBattle">Consider state InBattle.</param>
		/// <param name="check">Check delegate.</param>
		public virtual void Get(ref List<Combatant> allies, ref List<Combatant> enemies, Combatant user,
		                        bool addPlayerGroup, IRange range, Consider isDead, Consider inBattle, CheckCombatant2 check)
		{
			if(user != null)
			{
				if(range == null || range.IsInfinity)
				{
					List<Combatant> combs = (inBattle == Consider.Yes) ? this.inBattle : this.combatants.Values;
					for(int i = 0; i < combs.Count; i++)
					{
						if(combs[i] != null
						   && (addPlayerGroup || ORK.Game.ActiveGroup != combs[i].Group)
						   && TargetHelper.CheckDeath(combs[i], isDead)
						   && TargetHelper.CheckInBattle(combs[i], inBattle)
						   && (check == null || check(user, combs[i])))
						{
							// Every accepted combatant lands in exactly one of the two lists,
							// decided by whether the user treats it as an enemy.
							if(user.IsEnemy(combs[i]))
								enemies.Add(combs[i]);
							else
								allies.Add(combs[i]);
						}
					}
				}
				else
				{
					List<Combatant> combs = (inBattle == Consider.Yes) ? this.inBattle : this.combatants.Values;
					for(int i = 0; i < combs.Count; i++)
					{
						if(combs[i] != null
						   && (addPlayerGroup || ORK.Game.ActiveGroup != combs[i].Group)
						   && TargetHelper.CheckDeath(combs[i], isDead)
						   && TargetHelper.CheckInBattle(combs[i], inBattle)
						   && range.InRange(user, combs[i])
						   && (check == null || check(user, combs[i])))
						{
							if(user.IsEnemy(combs[i]))
								enemies.Add(combs[i]);
							else
								allies.Add(combs[i]);
						}
					}
				}
			}
		}

		/// <summary>
		/// Gets a List of combatants.
		/// </summary>
		/// <returns>List of combatants.</returns>
		/// <param name="position">Position.</param>
		/// <param name="user">User.</param>
		/// <param name="addPlayerGroup">If set to <c>true</c> add player group.</param>
		/// <param name="range">Range.</param>
		/// <param name="isEnemy">Enemy consideration.</param>
		/// <param name="isDead">Consider state IsDead.</param>
		/// <param name="inBattle">Consider state InBattle.</param>
		/// <param name="check">Check delegate.</param>
		public virtual List<Combatant> Get(Vector3 position, Combatant user,
		                                   bool addPlayerGroup, IRange range, Consider isEnemy, Consider isDead, Consider inBattle, CheckCombatant2 check)
		{
			List<Combatant> list = new List<Combatant>();
			this.Get(ref list, position, user, addPlayerGroup, range, isEnemy, isDead, inBattle, check);
			return list;
		}
		/// <summary>
		/// Gets a List of combatants.
		/// </summary>
		/// <returns>List of combatants.</returns>
		/// <param name="list">List to add combatants.</param>
		/// <param name="position">Position.</param>
		/// <param name="user">User.</param>
		/// <param name="addPlayerGroup">If set to <c>true</c> add player group.</param>
		/// <param name="range">Range.</param>
		/// <param name="isEnemy">Enemy consideration.</param>
		/// <param name="isDead">Consider state IsDead.</param>
		/// <param name="inBattle">Consider state InBattle.</param>
		/// <param name="check">Check delegate.</param>
		public virtual void Get(ref List<Combatant> list, Vector3 position, Combatant user,
		                        bool addPlayerGroup, IRange range, Consider isEnemy, Consider isDead, Consider inBattle, CheckCombatant2 check)
		{
			if(user != null || isEnemy == Consider.Ignore)
			{
				if(range == null || range.IsInfinity)
				{
					List<Combatant> combs = (inBattle == Consider.Yes) ? this.inBattle : this.combatants.Values;
					for(int i = 0; i < combs.Count; i++)
					{
						if(combs[i] != null
						   && (isEnemy == Consider.Ignore || (isEnemy == Consider.Yes) == user.IsEnemy(combs[i]))
						   && (addPlayerGroup || ORK.Game.ActiveGroup != combs[i].Group)
						   && TargetHelper.CheckDeath(combs[i], isDead)
						   && TargetHelper.CheckInBattle(combs[i], inBattle)
						   && (check == null || check(user, combs[i])))
						{
							list.Add(combs[i]);
						}
					}
				}
				else
				{
					List<Combatant> combs = (inBattle == Consider.Yes) ? this.inBattle : this.combatants.Values;
					for(int i = 0; i < combs.Count; i++)
					{
						// Unlike the user-based query, the range here is measured from the given
						// position, while the enemy test and check delegate still use the user.
						if(combs[i] != null
						   && (isEnemy == Consider.Ignore || (isEnemy == Consider.Yes) == user.IsEnemy(combs[i]))
						   && (addPlayerGroup || ORK.Game.ActiveGroup != combs[i].Group)
						   && TargetHelper.CheckDeath(combs[i], isDead)
						   && TargetHelper.CheckInBattle(combs[i], inBattle)
						   && range.InRange(position, combs[i])
						   && (check == null || check(user, combs[i])))
						{
							list.Add(combs[i]);
						}
					}
				}
			}
		}
		#endregion
		
		#region Grid
		/// <summary>
		/// Gets a List of combatants.
		/// </summary>
		/// <param name="list">List to add combatants.</param>
		/// <param name="user">User.</param>
		/// <param name="addPlayerGroup">If set to <c>true</c> add player group.</param>
		/// <param name="ignoreCellSize">If set to <c>true</c> ignore cell size.</param>
		/// <param name="blockDiagonalDistance1">If set to <c>true</c> block diagonal distance = 1.</param>
		/// <param name="minDistance">Minimum distance.</param>
		/// <param name="maxDistance">Maximum distance.</param>
		/// <param name="isEnemy">Enemy consideration.</param>
		/// <param name="isDead">Consider state IsDead.</param>
		/// <param name="inBattle">Consider state InBattle.</param>
		/// <param name="check">Check delegate.</param>
		public virtual void GetInGridRange(ref List<Combatant> list, Combatant user, bool addPlayerGroup, bool ignoreCellSize,
		                                   bool blockDiagonalDistance1, int minDistance, int maxDistance, Consider isEnemy, Consider isDead, Consider inBattle,
		                                   GridCellOriginCheck check)
		{
			// Grid queries need the user on a cell; targets without a cell are skipped as well.
			if(user != null && user.Grid.Cell != null)
			{
				// The two branches differ only in whether the distance is checked with or without
				// the cell size of the combatants.
				if(ignoreCellSize)
				{
					List<Combatant> combs = (inBattle == Consider.Yes) ? this.inBattle : this.combatants.Values;
					for(int i = 0; i < combs.Count; i++)
					{
						if(combs[i] != null && combs[i].Grid.Cell != null
						   && (isEnemy == Consider.Ignore || (isEnemy == Consider.Yes) == user.IsEnemy(combs[i]))
						   && (addPlayerGroup || ORK.Game.ActiveGroup != combs[i].Group)
						   && TargetHelper.CheckDeath(combs[i], isDead)
						   && TargetHelper.CheckInBattle(combs[i], inBattle)
						   && user.Grid.InRangeNoCellSize(combs[i], blockDiagonalDistance1, minDistance, maxDistance, check))
						{
							list.Add(combs[i]);
						}
					}
				}
				else
				{
					List<Combatant> combs = (inBattle == Consider.Yes) ? this.inBattle : this.combatants.Values;
					for(int i = 0; i < combs.Count; i++)
					{
						if(combs[i] != null && combs[i].Grid.Cell != null
						   && (isEnemy == Consider.Ignore || (isEnemy == Consider.Yes) == user.IsEnemy(combs[i]))
						   && (addPlayerGroup || ORK.Game.ActiveGroup != combs[i].Group)
						   && TargetHelper.CheckDeath(combs[i], isDead)
						   && TargetHelper.CheckInBattle(combs[i], inBattle)
						   && user.Grid.InRange(combs[i], blockDiagonalDistance1, minDistance, maxDistance, check))
						{
							list.Add(combs[i]);
						}
					}
				}
			}
		}
		#endregion
		
		#region Factions
		/// <summary>
		/// Gets a list of factions IDs.
		/// </summary>
		/// <returns>The list of factions IDs.</returns>
		/// <param name="user">User.</param>
		/// <param name="addPlayerGroup">If set to <c>true</c> add player group.</param>
		/// <param name="range">Range.</param>
		/// <param name="isDead">Consider state isDead.</param>
		/// <param name="inBattle">Consider state inBattle.</param>
		/// <param name="check">Check delegate.</param>
		public virtual List<int> GetFactions(Combatant user, bool addPlayerGroup, IRange range,
		                                     Consider isDead, Consider inBattle, CheckCombatant2 check)
		{
			List<int> list = new List<int>();
			if(range == null || range.IsInfinity)
			{
				List<Combatant> combs = (inBattle == Consider.Yes) ? this.inBattle : this.combatants.Values;
				for(int i = 0; i < combs.Count; i++)
				{
					// Checking the list first keeps each faction ID once, in order of first
					// occurrence.
					if(combs[i] != null && !list.Contains(combs[i].Group.FactionID)
					   && (addPlayerGroup || ORK.Game.ActiveGroup != combs[i].Group)
					   && TargetHelper.CheckDeath(combs[i], isDead)
					   && TargetHelper.CheckInBattle(combs[i], inBattle)
					   && (check == null || check(user, combs[i])))
					{
						list.Add(combs[i].Group.FactionID);
					}
				}
			}
			else
			{
				List<Combatant> combs = (inBattle == Consider.Yes) ? this.inBattle : this.combatants.Values;
				for(int i = 0; i < combs.Count; i++)
				{
					if(combs[i] != null && !list.Contains(combs[i].Group.FactionID)
					   && (addPlayerGroup || ORK.Game.ActiveGroup != combs[i].Group)
					   && TargetHelper.CheckDeath(combs[i], isDead)
					   && TargetHelper.CheckInBattle(combs[i], inBattle)
					   && range.InRange(user, combs[i])
					   && (check == null || check(user, combs[i])))
					{
						list.Add(combs[i].Group.FactionID);
					}
				}
			}
			return list;
		}
		
		/// <summary>
		/// Gets a list of faction members.
		/// </summary>
		/// <returns>The list with combatants.</returns>
		/// <param name="user">User.</param>
		/// <param name="factionID">Faction ID.</param>
		/// <param name="addPlayerGroup">If set to <c>true</c> add player group.</param>
		/// <param name="range">Range.</param>
		/// <param name="isDead">Consider state isDead.</param>
		/// <param name="inBattle">Consider state inBattle.</param>
		/// <param name="check">Check delegate.</param>
		public virtual List<Combatant> GetFactionMembers(Combatant user, int factionID, bool addPlayerGroup, IRange range,
		                                               Consider isDead, Consider inBattle, CheckCombatant2 check)
		{
			List<Combatant> list = new List<Combatant>();
			if(range == null || range.IsInfinity)
			{
				List<Combatant> combs = (inBattle == Consider.Yes) ? this.inBattle : this.combatants.Values;
				for(int i = 0; i < combs.Count; i++)
				{
					if(combs[i] != null && combs[i].Group.FactionID == factionID
					   && (addPlayerGroup || ORK.Game.ActiveGroup != combs[i].Group)
					   && TargetHelper.CheckDeath(combs[i], isDead)
					   && TargetHelper.CheckInBattle(combs[i], inBattle)
					   && (check == null || check(user, combs[i])))
					{
						list.Add(combs[i]);
					}
				}
			}
			else
			{
				List<Combatant> combs = (inBattle == Consider.Yes) ? this.inBattle : this.combatants.Values;
				for(int i = 0; i < combs.Count; i++)
				{
					if(combs[i] != null && combs[i].Group.FactionID == factionID
					   && (addPlayerGroup || ORK.Game.ActiveGroup != combs[i].Group)
					   && TargetHelper.CheckDeath(combs[i], isDead)
					   && TargetHelper.CheckInBattle(combs[i], inBattle)
					   && range.InRange(user, combs[i])
					   && (check == null || check(user, combs[i])))
					{
						list.Add(combs[i]);
					}
				}
			}
			return list;
		}
		
		/// <summary>
		/// Gets the groups with faction.
		/// </summary>
		/// <returns>The faction groups.</returns>
		/// <param name="factionID">Faction ID.</param>
		public virtual List<Group> GetFactionGroups(int factionID)
		{
			List<Group> list = new List<Group>();
			List<Group> gs = this.groups.Values;
			for(int i = 0; i < gs.Count; i++)
			{
				// The groups collection is expected to hold each group once; the contains check
				// still guards against duplicates in the result.
				if(gs[i] != null && gs[i].FactionID == factionID && !list.Contains(gs[i]))
				{
					list.Add(gs[i]);
				}
			}
			return list;
		}
		
		/// <summary>
		/// Notifies faction change.
		/// </summary>
		/// <param name="combatant">Combatant.</param>
		public virtual void NotifyFactionAggressionStateChange(Combatant combatant)
		{
			// All groups of the combatant's faction, including its own, are told about its
			// aggression change.
			int factionID = combatant.Group.FactionID;
			List<Group> gs = this.groups.Values;
			for(int i = 0; i < gs.Count; i++)
			{
				if(gs[i] != null && gs[i].FactionID == factionID)
				{
					gs[i].AggressionChangeFaction(combatant);
				}
			}
		}
		
		/// <summary>
		/// Gets a dictionary sorted by faction ID.
		/// </summary>
		/// <returns>The dictionary of combatants sorted by faction.</returns>
		/// <param name="user">User.</param>
		/// <param name="addPlayerGroup">If set to <c>true</c> add player group.</param>
		/// <param name="range">Range.</param>
		/// <param name="isDead">Consider state isDead.</param>
		/// <param name="inBattle">Consider state inBattle.</param>
		/// <param name="check">Check delegate.</param>
		public virtual Dictionary<int, List<Combatant>> GetByFaction(Combatant user, bool addPlayerGroup, IRange range,
		                                                     Consider isDead, Consider inBattle, CheckCombatant2 check)
		{
			Dictionary<int, List<Combatant>> dict = new Dictionary<int, List<Combatant>>();
			if(range == null || range.IsInfinity)
			{
				List<Combatant> combs = (inBattle == Consider.Yes) ? this.inBattle : this.combatants.Values;
				for(int i = 0; i < combs.Count; i++)
				{
					if(combs[i] != null
					   && (addPlayerGroup || ORK.Game.ActiveGroup != combs[i].Group)
					   && TargetHelper.CheckDeath(combs[i], isDead)
					   && TargetHelper.CheckInBattle(combs[i], inBattle)
					   && (check == null || check(user, combs[i])))
					{
						// Combatants are grouped by their group's faction ID; factions with no
						// matching combatant have no entry.
						if(dict.ContainsKey(combs[i].Group.FactionID))
						{
							dict[combs[i].Group.FactionID].Add(combs[i]);
						}
						else
						{
							List<Combatant> l = new List<Combatant>();
							l.Add(combs[i]);
							dict.Add(combs[i].Group.FactionID, l);
						}
					}
				}
			}
			else
			{
				List<Combatant> combs = (inBattle == Consider.Yes) ? this.inBattle : this.combatants.Values;
				for(int i = 0; i < combs.Count; i++)
				{
					if(combs[i] != null
					   && (addPlayerGroup || ORK.Game.ActiveGroup != combs[i].Group)
					   && TargetHelper.CheckDeath(combs[i], isDead)
					   && TargetHelper.CheckInBattle(combs[i], inBattle)
					   && range.InRange(user, combs[i])
					   && (check == null || check(user, combs[i])))
					{
						if(dict.ContainsKey(combs[i].Group.FactionID))
						{
							dict[combs[i].Group.FactionID].Add(combs[i]);
						}
						else
						{
							List<Combatant> l = new List<Combatant>();
							l.Add(combs[i]);
							dict.Add(combs[i].Group.FactionID, l);
						}
					}
				}
			}
			return dict;
		}
		#endregion
		
		#region SingleCombatant
		/// <summary>
		/// Gets a random combatant.
		/// </summary>
		/// <returns>Random combatant.</returns>
		/// <param name="user">User.</param>
		/// <param name="addPlayerGroup">If set to <c>true</c> add player group.</param>
		/// <param name="range">Range.</param>
		/// <param name="isEnemy">Enemy consideration.</param>
		/// <param name="isDead">Consider state isDead.</param>
		/// <param name="inBattle">Consider state InBattle.</param>
		/// <param name="check">Check delegate.</param>
		public virtual Combatant GetRandom(Combatant user, bool addPlayerGroup, IRange range,
		                           Consider isEnemy, Consider isDead, Consider inBattle, CheckCombatant2 check)
		{
			List<Combatant> list = this.Get(user, addPlayerGroup, range, isEnemy, isDead, inBattle, check);
			if(list.Count > 0)
			{
				// The upper bound is exclusive here, giving an index from 0 to Count - 1.
				return list[UnityWrapper.Range(0, list.Count)];
			}
			
			return null;
		}

		/// <summary>
		/// Gets the offset combatant.
		/// </summary>
		/// <returns>Next combatant.</returns>
		/// <param name="current">Current.</param>
		/// <param name="add">Add.</param>
		/// <param name="sortType">Sort type.</param>
		/// <param name="user">User.</param>
		/// <param name="addPlayerGroup">If set to <c>true</c> add player group.</param>
		/// <param name="range">Range.</param>
		/// <param name="isEnemy">Enemy consideration.</param>
		/// <param name="isDead">Consider state isDead.</param>
		/// <param name="inBattle">Consider state InBattle.</param>
		/// <param name="check">Check delegate.</param>
		public virtual Combatant GetOffset(Combatant current, int add, TargetSelectionSortType sortType, Combatant user, bool addPlayerGroup, IRange range,
		                           Consider isEnemy, Consider isDead, Consider inBattle, CheckCombatant2 check)
		{
			// The list is rebuilt and re-sorted on every call, so the order can shift between
			// calls as combatants move, die or leave range.
			List<Combatant> list = this.Get(user, addPlayerGroup, range, isEnemy, isDead, inBattle, check);
			if(TargetSelectionSortType.Distance == sortType)
			{
				list.Sort(new CombatantDistanceSorter(user, false, true, false));
			}
			else if(TargetSelectionSortType.ScreenPosition == sortType)
			{
				// Without a current target on screen, the sort reference is the horizontal centre
				// of the default screen size, so the first step picks relative to the middle of
				// the view.
				list.Sort(new CombatantScreenSorter((current == null || current.GameObject == null) ? ORK.Core.DefaultScreenSize.x/2 :
				          VectorHelper.WorldToScreenPosition(current.GameObject.transform.position, true).x, false));
			}
			if(list.Count > 0)
			{
				if(current != null)
				{
					for(int i = 0; i < list.Count; i++)
					{
						if(list[i] == current)
						{
							// Wraps around at the ends: with 5 targets, current at index 4 and add
							// 1 returns index 0; current at 0 and add -1 returns index 4. Only a
							// single step is wrapped, so an add of 2 or more past the end still
							// jumps to the first or last entry rather than wrapping by the
							// remainder.
							if(i + add < 0)
								return list[list.Count-1];
							else if(i + add >= list.Count)
								return list[0];
							return list[i+add];
						}
					}
				}
				// Reached when current is null or no longer in the filtered list; a positive add
				// starts at the first entry, zero or a negative add at the last.
				return list[add>0 ? 0 : list.Count-1];
			}
			return null;
		}

		/// <summary>
		/// Gets the nearest combatant.
		/// </summary>
		/// <returns>Nearest combatant.</returns>
		/// <param name="user">User.</param>
		/// <param name="addPlayerGroup">If set to <c>true</c> add player group.</param>
		/// <param name="range">Range.</param>
		/// <param name="isEnemy">Enemy consideration.</param>
		/// <param name="isDead">Consider state isDead.</param>
		/// <param name="inBattle">Consider state InBattle.</param>
		/// <param name="check">Check delegate.</param>
		public virtual Combatant GetNearest(Combatant user, bool addPlayerGroup, IRange range,
		                            Consider isEnemy, Consider isDead, Consider inBattle, CheckCombatant2 check)
		{
			List<Combatant> list = this.Get(user, addPlayerGroup, range, isEnemy, isDead, inBattle, check);
			Combatant target = null;
			float distance = float.PositiveInfinity;
			// Needs a spawned user; the user itself and targets without a game object are skipped,
			// so null is returned if nothing qualifies.
			if(user != null && user.GameObject != null && list.Count > 0)
			{
				for(int i = 0; i < list.Count; i++)
				{
					if(list[i] != user && list[i].GameObject != null)
					{
						float currentDistance = Vector3.Distance(user.GameObject.transform.position, list[i].GameObject.transform.position);
						// Strictly less keeps the earliest of equally near targets.
						if(currentDistance < distance)
						{
							target = list[i];
							distance = currentDistance;
						}
					}
				}
			}
			return target;
		}
		#endregion
	}
}
