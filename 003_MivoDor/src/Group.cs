using System.Collections.Generic;
using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// A group of combatants: its members, battle group and reserve, leader, faction, inventory,
	/// loot, group shortcuts and group abilities.
	/// </summary>
	public class Group : IGUID, ISaveData
	{
		private string guid = "";

		private int factionID = 0;

		private List<Combatant> member = new List<Combatant>();

		private List<Combatant> battle = new List<Combatant>();

		private List<Combatant> battleReserve = new List<Combatant>();

		private List<Combatant> hidden = new List<Combatant>();

		private Combatant leader;

		private Combatant battleLeader;

		private Inventory inventory;

		private List<IShortcut> loot = new List<IShortcut>();

		private GroupShortcuts shortcuts;

		private GroupAbilities abilities;

		private SelectedTargets selectedTargets;

		private GroupGridFormation gridFormation;

		private int formationID = -1;

		private NotifyGroup changedHandler;

		/// <summary>
		/// Occurs when the members of the group changed.
		/// </summary>
		public event NotifyGroup Changed
		{
			add { this.changedHandler += value; }
			remove { this.changedHandler -= value; }
		}

		/// <summary>
		/// Creates a group of the default player faction.
		/// </summary>
		public Group() : this(ORK.GameSettings.playerGroup.factionID)
		{
		}

		/// <summary>
		/// Creates a group of a faction.
		/// </summary>
		/// <param name="factionID">The faction ID.</param>
		public Group(int factionID)
		{
			this.factionID = factionID;
			this.inventory = new Inventory(this);
			this.shortcuts = new GroupShortcuts(this);
			this.abilities = new GroupAbilities(this);
			this.selectedTargets = new SelectedTargets();
			this.gridFormation = new GroupGridFormation(this);
		}

		/// <summary>
		/// The group's unique ID in the running game, created on first use.
		/// </summary>
		public string GUID
		{
			get
			{
				if(this.guid == "")
				{
					this.guid = ORK.Game.Combatants.CreateGroupGUID();
				}
				return this.guid;
			}
			set
			{
				if(this.guid != value)
				{
					string old = this.guid;
					this.guid = value;
					ORK.Game.Combatants.GUIDChanged(this, old);
				}
			}
		}

		/// <summary>
		/// The faction of the group.
		/// </summary>
		public int FactionID
		{
			get { return this.factionID; }
			set
			{
				this.factionID = value;
				this.FireChanged();
			}
		}

		/// <summary>
		/// The battle system type the group fights in (real time for groups in real time areas).
		/// </summary>
		public BattleSystemType BattleType
		{
			get;
			set;
		}

		/// <summary>
		/// Where the group was spawned from, <c>null</c> if not spawned.
		/// </summary>
		public SpawnOrigin SpawnOrigin
		{
			get;
			set;
		}

		/// <summary>
		/// The group's inventory.
		/// </summary>
		public Inventory Inventory
		{
			get { return this.inventory; }
		}

		/// <summary>
		/// The group's loot, added to the battle gains when the whole group is defeated.
		/// </summary>
		public List<IShortcut> Loot
		{
			get { return this.loot; }
		}

		/// <summary>
		/// The group's shortcut lists.
		/// </summary>
		public GroupShortcuts Shortcuts
		{
			get { return this.shortcuts; }
		}

		/// <summary>
		/// The group's abilities.
		/// </summary>
		public GroupAbilities Abilities
		{
			get { return this.abilities; }
		}

		/// <summary>
		/// The targets selected for the whole group.
		/// </summary>
		public SelectedTargets SelectedTargets
		{
			get { return this.selectedTargets; }
		}

		/// <summary>
		/// The group's grid formation.
		/// </summary>
		public GroupGridFormation GridFormation
		{
			get { return this.gridFormation; }
		}

		/// <summary>
		/// True if the group is in a grid formation.
		/// </summary>
		public bool InGridFormation
		{
			get { return this.gridFormation.InFormation; }
		}

		/// <summary>
		/// Sets the formation of the group.
		/// </summary>
		/// <param name="formationID">The formation ID.</param>
		public void SetFormation(int formationID)
		{
			this.formationID = formationID;
		}

		/// <summary>
		/// True if this is the player's active group.
		/// </summary>
		public bool IsPlayerControlled()
		{
			return this == ORK.Game.ActiveGroup;
		}

		/// <summary>
		/// Notifies listeners that the group changed.
		/// </summary>
		public void FireChanged()
		{
			if(this.changedHandler != null)
			{
				this.changedHandler(this);
			}
		}

		/// <summary>
		/// Updates the group's timed parts and the members that the combatant handler doesn't tick
		/// (e.g. the player group after a scene change).
		/// </summary>
		/// <param name="time">The game time since the last tick.</param>
		/// <param name="battleTime">The battle time since the last tick.</param>
		public void Tick(float time, float battleTime)
		{
			for(int i = 0; i < this.member.Count; i++)
			{
				if(ORK.Game.Combatants.Get(this.member[i].GUID) != this.member[i])
				{
					this.member[i].Tick(time, battleTime);
				}
			}
			if(this.SpawnOrigin != null)
			{
				this.SpawnOrigin.DespawnTick(time);
			}
		}

		#region Members
		/// <summary>
		/// Adds the combatant to the group. The first member becomes the leader; battle members are
		/// added up to the maximum battle group size, the rest goes to the reserve.
		/// </summary>
		/// <param name="combatant">The combatant.</param>
		/// <param name="showNotification">If set to <c>true</c> the join notification is shown.</param>
		/// <param name="showConsole">If set to <c>true</c> the join console text is shown.</param>
		public void Join(Combatant combatant, bool showNotification, bool showConsole)
		{
			if(combatant != null && !this.member.Contains(combatant))
			{
				if(combatant.Group != null && combatant.Group != this)
				{
					combatant.Group.Leave(combatant, false, false);
				}
				combatant.Group = this;
				this.member.Add(combatant);
				if(this.battle.Count < this.MaxBattleSize)
				{
					this.battle.Add(combatant);
				}
				else if(this.UseBattleReserve &&
					this.battleReserve.Count < ORK.Battle.PlayerMaxBattleReserveSize)
				{
					this.battleReserve.Add(combatant);
				}
				if(this.leader == null)
				{
					this.leader = combatant;
				}
				if(this.battleLeader == null && this.battle.Contains(combatant))
				{
					this.battleLeader = combatant;
				}
				ORK.Game.Combatants.Add(combatant, false);
				if(this.IsPlayerControlled())
				{
					ORK.Game.Combatants.Lock(combatant);
					// the player's inventory shows its notifications
					combatant.Inventory.showNotifications = true;
					if(showNotification)
					{
						ORK.GameSettings.playerGroup.notifications.joinGroup.Show(combatant);
					}
				}
				this.FireChanged();
			}
		}

		/// <summary>
		/// Removes the combatant from the group. A new leader is chosen if the leader leaves.
		/// </summary>
		/// <param name="combatant">The combatant.</param>
		/// <param name="showNotification">If set to <c>true</c> the leave notification is shown.</param>
		/// <param name="showConsole">If set to <c>true</c> the leave console text is shown.</param>
		public void Leave(Combatant combatant, bool showNotification, bool showConsole)
		{
			if(combatant != null && this.member.Remove(combatant))
			{
				this.battle.Remove(combatant);
				this.gridFormation.RemoveCombatant(combatant);
				this.battleReserve.Remove(combatant);
				this.hidden.Remove(combatant);
				ORK.Game.Combatants.Unlock(combatant);
				if(combatant.Inventory != this.inventory)
				{
					combatant.Inventory.showNotifications = false;
				}
				if(this.leader == combatant)
				{
					this.leader = this.battle.Count > 0 ? this.battle[0] :
						(this.member.Count > 0 ? this.member[0] : null);
				}
				if(this.battleLeader == combatant)
				{
					this.battleLeader = this.battle.Count > 0 ? this.battle[0] : null;
				}
				if(this.IsPlayerControlled())
				{
					if(showNotification)
					{
						ORK.GameSettings.playerGroup.notifications.leaveGroup.Show(combatant);
					}
				}
				this.FireChanged();
			}
		}

		/// <summary>
		/// The leader of the group.
		/// </summary>
		public Combatant Leader
		{
			get { return this.leader; }
			set
			{
				if(value != null && this.member.Contains(value) && this.leader != value)
				{
					this.leader = value;
					this.FireChanged();
				}
			}
		}

		/// <summary>
		/// The leader of the battle group.
		/// </summary>
		public Combatant BattleLeader
		{
			get
			{
				if(this.battleLeader == null || !this.battle.Contains(this.battleLeader))
				{
					this.battleLeader = this.battle.Count > 0 ? this.battle[0] : null;
				}
				return this.battleLeader;
			}
		}

		/// <summary>
		/// The leader in the field: the leader, or the first spawned member if the leader isn't
		/// spawned.
		/// </summary>
		public Combatant FieldLeader
		{
			get
			{
				if(this.leader != null && this.leader.GameObject == null)
				{
					for(int i = 0; i < this.member.Count; i++)
					{
						if(this.member[i].GameObject != null)
						{
							return this.member[i];
						}
					}
				}
				return this.leader;
			}
		}

		/// <summary>
		/// Number of (not hidden) members.
		/// </summary>
		public int Size
		{
			get { return this.member.Count - this.hidden.Count; }
		}

		/// <summary>
		/// Number of battle members.
		/// </summary>
		public int BattleSize
		{
			get { return this.battle.Count; }
		}

		/// <summary>
		/// Number of battle reserve members.
		/// </summary>
		public int BattleReserveSize
		{
			get { return this.GetBattleReserve().Count; }
		}

		/// <summary>
		/// The maximum battle group size (the player group's size for the player group).
		/// </summary>
		public int MaxBattleSize
		{
			get
			{
				return this.IsPlayerControlled() ?
					ORK.Battle.PlayerMaxBattleGroupSize :
					int.MaxValue;
			}
		}

		private bool UseBattleReserve
		{
			get
			{
				return this.IsPlayerControlled() && ORK.GameSettings.playerGroup.useBattleReserve;
			}
		}

		/// <summary>
		/// True if the member is hidden (not shown in menus and not counted).
		/// </summary>
		/// <param name="combatant">The combatant.</param>
		public bool IsHiddenMember(Combatant combatant)
		{
			return this.hidden.Contains(combatant);
		}

		/// <summary>
		/// Gets all (not hidden) members.
		/// </summary>
		public List<Combatant> GetGroup()
		{
			List<Combatant> list = new List<Combatant>();
			for(int i = 0; i < this.member.Count; i++)
			{
				if(!this.hidden.Contains(this.member[i]))
				{
					list.Add(this.member[i]);
				}
			}
			return list;
		}

		/// <summary>
		/// Gets the battle members.
		/// </summary>
		public List<Combatant> GetBattle()
		{
			return new List<Combatant>(this.battle);
		}

		/// <summary>
		/// Gets the members not in the battle group.
		/// </summary>
		public List<Combatant> GetNonBattle()
		{
			List<Combatant> list = this.GetGroup();
			for(int i = 0; i < this.battle.Count; i++)
			{
				list.Remove(this.battle[i]);
			}
			return list;
		}

		/// <summary>
		/// Gets the battle reserve: the reserve list for the player group using a battle reserve,
		/// otherwise all members not in the battle group.
		/// </summary>
		public List<Combatant> GetBattleReserve()
		{
			if(this.UseBattleReserve)
			{
				return new List<Combatant>(this.battleReserve);
			}
			return this.GetNonBattle();
		}

		/// <summary>
		/// True if the battle reserve has a member who isn't dead.
		/// </summary>
		public bool HasBattleReserve()
		{
			List<Combatant> list = this.GetBattleReserve();
			for(int i = 0; i < list.Count; i++)
			{
				if(!list[i].Status.IsDead)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// True if a battle member can be swapped with a reserve member.
		/// </summary>
		/// <param name="battleMember">The battle member.</param>
		/// <param name="reserveMember">The reserve member.</param>
		public bool CanChangeBattle(Combatant battleMember, Combatant reserveMember)
		{
			return this.battle.Contains(battleMember) &&
				this.GetBattleReserve().Contains(reserveMember);
		}

		/// <summary>
		/// Swaps a battle member with a reserve member.
		/// </summary>
		/// <param name="battleMember">The battle member.</param>
		/// <param name="reserveMember">The reserve member.</param>
		public bool ChangeBattle(Combatant battleMember, Combatant reserveMember)
		{
			if(this.CanChangeBattle(battleMember, reserveMember))
			{
				this.battle[this.battle.IndexOf(battleMember)] = reserveMember;
				int index = this.battleReserve.IndexOf(reserveMember);
				if(index >= 0)
				{
					this.battleReserve[index] = battleMember;
				}
				if(this.battleLeader == battleMember)
				{
					this.battleLeader = reserveMember;
				}
				this.FireChanged();
				return true;
			}
			return false;
		}

		/// <summary>
		/// Adds the members of the scope to the list.
		/// </summary>
		/// <param name="scope">The scope.</param>
		/// <param name="list">The list the members are added to.</param>
		public void GetMembers(MenuCombatantScope scope, ref List<Combatant> list)
		{
			List<Combatant> add = null;
			if(MenuCombatantScope.Battle == scope)
			{
				add = this.battle;
			}
			else if(MenuCombatantScope.NonBattle == scope)
			{
				add = this.GetNonBattle();
			}
			else if(MenuCombatantScope.BattleReserve == scope)
			{
				add = this.GetBattleReserve();
			}
			else if(MenuCombatantScope.GroupBattleSorted == scope)
			{
				add = new List<Combatant>(this.battle);
				add.AddRange(this.GetNonBattle());
			}
			else
			{
				add = this.GetGroup();
			}
			for(int i = 0; i < add.Count; i++)
			{
				if(!list.Contains(add[i]))
				{
					list.Add(add[i]);
				}
			}
		}

		/// <summary>
		/// Gets the first member of the combatant setting.
		/// </summary>
		/// <param name="combatantID">The combatant setting ID.</param>
		public Combatant GetMember(int combatantID)
		{
			for(int i = 0; i < this.member.Count; i++)
			{
				if(this.member[i].ID == combatantID)
				{
					return this.member[i];
				}
			}
			return null;
		}

		/// <summary>
		/// Gets the first battle member of the combatant setting.
		/// </summary>
		/// <param name="combatantID">The combatant setting ID.</param>
		public Combatant GetBattle(int combatantID)
		{
			for(int i = 0; i < this.battle.Count; i++)
			{
				if(this.battle[i].ID == combatantID)
				{
					return this.battle[i];
				}
			}
			return null;
		}

		/// <summary>
		/// Number of members of the combatant setting.
		/// </summary>
		/// <param name="combatantID">The combatant setting ID.</param>
		public int MemberCount(int combatantID)
		{
			int count = 0;
			for(int i = 0; i < this.member.Count; i++)
			{
				if(this.member[i].ID == combatantID)
				{
					count++;
				}
			}
			return count;
		}

		/// <summary>
		/// Gets the member at the index (of the not hidden members), <c>null</c> if out of range.
		/// </summary>
		/// <param name="index">The index.</param>
		public Combatant MemberAt(int index)
		{
			List<Combatant> list = this.GetGroup();
			return index >= 0 && index < list.Count ? list[index] : null;
		}

		/// <summary>
		/// Gets the battle member at the index, <c>null</c> if out of range.
		/// </summary>
		/// <param name="index">The index.</param>
		public Combatant BattleMemberAt(int index)
		{
			return index >= 0 && index < this.battle.Count ? this.battle[index] : null;
		}

		/// <summary>
		/// Swaps the positions of two members in the member list (the sorting shown in menus).
		/// </summary>
		/// <param name="combatant">The first combatant.</param>
		/// <param name="other">The second combatant.</param>
		public void ChangeVisualSorting(Combatant combatant, Combatant other)
		{
			int index = this.member.IndexOf(combatant);
			int index2 = this.member.IndexOf(other);
			if(index >= 0 && index2 >= 0)
			{
				this.member[index] = other;
				this.member[index2] = combatant;
				this.FireChanged();
			}
		}

		/// <summary>
		/// Gets the member at an offset to the current one in the scope, looping around.
		/// </summary>
		/// <param name="current">The current combatant.</param>
		/// <param name="offset">The offset.</param>
		/// <param name="scope">The scope.</param>
		public Combatant GetOffset(Combatant current, int offset, MenuCombatantScope scope)
		{
			List<Combatant> list = new List<Combatant>();
			this.GetMembers(scope, ref list);
			if(list.Count == 0)
			{
				return current;
			}
			int index = list.IndexOf(current);
			index = ((index + offset) % list.Count + list.Count) % list.Count;
			return list[index];
		}

		/// <summary>
		/// Gets the member (or battle member) at an offset to the current one, looping around.
		/// </summary>
		/// <param name="current">The current combatant.</param>
		/// <param name="offset">The offset.</param>
		/// <param name="onlyBattle">If set to <c>true</c> only battle members are used.</param>
		public Combatant GetOffset(Combatant current, int offset, bool onlyBattle)
		{
			return this.GetOffset(current, offset, onlyBattle ? MenuCombatantScope.Battle : MenuCombatantScope.Group);
		}

		/// <summary>
		/// Gets the member at an offset to the current one that can be controlled (spawned, and
		/// optionally in battle and not dead), looping around.
		/// </summary>
		/// <param name="current">The current combatant.</param>
		/// <param name="offset">The offset.</param>
		/// <param name="onlyBattle">If set to <c>true</c> only battle members are used.</param>
		/// <param name="notDead">If set to <c>true</c> dead members are skipped.</param>
		public Combatant GetOffsetControllable(Combatant current, int offset, bool onlyBattle, bool notDead)
		{
			List<Combatant> list = onlyBattle ? this.GetBattle() : this.GetGroup();
			int index = list.IndexOf(current);
			for(int i = 1; i <= list.Count; i++)
			{
				int next = ((index + offset * i) % list.Count + list.Count) % list.Count;
				Combatant c = list[next];
				if(c.GameObject != null && (!notDead || !c.Status.IsDead))
				{
					return c;
				}
			}
			return null;
		}

		/// <summary>
		/// Gets the members who have learned the ability.
		/// </summary>
		/// <param name="ability">The ability.</param>
		public List<Combatant> GetAbilityOwners(AbilityShortcut ability)
		{
			List<Combatant> list = new List<Combatant>();
			for(int i = 0; i < this.member.Count; i++)
			{
				if(this.member[i].Abilities.Has(ability.ID, ability.Level))
				{
					list.Add(this.member[i]);
				}
			}
			return list;
		}

		/// <summary>
		/// True if all battle members are dead.
		/// </summary>
		public bool AllDeadBattle()
		{
			for(int i = 0; i < this.battle.Count; i++)
			{
				if(!this.battle[i].Status.IsDead)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Clears the selected targets of the group and its members.
		/// </summary>
		public void ClearTargets()
		{
			this.selectedTargets.Clear();
			for(int i = 0; i < this.member.Count; i++)
			{
				this.member[i].SelectedTargets.Clear();
			}
		}

		/// <summary>
		/// Called when a combatant changed the aggression of the group's faction: the members'
		/// move AI hunt the combatant if it is an enemy.
		/// </summary>
		/// <param name="combatant">The combatant.</param>
		public void AggressionChangeFaction(Combatant combatant)
		{
			for(int i = 0; i < this.member.Count; i++)
			{
				if(this.member[i].Object.MoveAI != null && this.member[i].IsEnemy(combatant))
				{
					this.member[i].Object.MoveAI.SetTarget(combatant, MoveAIMode.Hunt);
				}
			}
		}
		#endregion

		#region Field
		/// <summary>
		/// Regenerates the members (consumable status values to their maximum).
		/// </summary>
		/// <param name="onlyBattle">If set to <c>true</c> only battle members are regenerated.</param>
		/// <param name="reviveDead">If set to <c>true</c> dead members are revived.</param>
		public void Regenerate(bool onlyBattle, bool reviveDead)
		{
			List<Combatant> list = onlyBattle ? this.GetBattle() : this.GetGroup();
			for(int i = 0; i < list.Count; i++)
			{
				list[i].Status.Regenerate(reviveDead);
			}
		}

		/// <summary>
		/// Spawns the members that aren't spawned around the spawned leader.
		/// </summary>
		/// <param name="onlyBattle">If set to <c>true</c> only battle members are spawned.</param>
		/// <param name="checkLevelZone">If set to <c>true</c> level zones are checked.</param>
		public void SpawnGroup(bool onlyBattle, bool checkLevelZone)
		{
			Combatant spawnedLeader = this.FieldLeader;
			if(spawnedLeader != null && spawnedLeader.GameObject != null)
			{
				Vector3 position = spawnedLeader.GameObject.transform.position;
				List<Combatant> list = onlyBattle ? this.GetBattle() : this.GetGroup();
				for(int i = 0; i < list.Count; i++)
				{
					if(list[i].GameObject == null && !list[i].Status.IsDead)
					{
						Vector3 offset = Quaternion.Euler(0, 360.0f * i / list.Count, 0) *
							(Vector3.forward * ORK.GameSettings.playerGroup.spawnDistance);
						list[i].Object.Spawn(position + offset, false, 0, false, Vector3.one);
					}
				}
			}
		}

		/// <summary>
		/// Destroys the game objects of the members (all, or all but the field leader).
		/// </summary>
		/// <param name="all">If set to <c>true</c> the field leader's game object is destroyed, too.</param>
		public void DestroyInstances(bool all)
		{
			Combatant keep = all ? null : this.FieldLeader;
			for(int i = 0; i < this.member.Count; i++)
			{
				if(this.member[i] != keep)
				{
					this.member[i].Object.Destroy();
				}
			}
		}
		#endregion

		#region Levels
		private float Average(List<Combatant> list, int type)
		{
			if(list.Count == 0)
			{
				return 0;
			}
			float sum = 0;
			for(int i = 0; i < list.Count; i++)
			{
				if(type == 0)
				{
					sum += list[i].Status.Level;
				}
				else if(type == 1)
				{
					sum += list[i].Class.Level;
				}
				else if(type == 2)
				{
					sum += list[i].Status.MaxLevel;
				}
				else if(type == 3)
				{
					sum += list[i].Class.MaxLevel;
				}
				else if(type == 4)
				{
					sum += list[i].Battle.GridMoveRange;
				}
				else
				{
					sum += list[i].Battle.GridMoveRangeMax;
				}
			}
			return sum / list.Count;
		}

		/// <summary>
		/// The average level of the members.
		/// </summary>
		public int AverageLevel
		{
			get { return Mathf.RoundToInt(this.Average(this.GetGroup(), 0)); }
		}

		/// <summary>
		/// The average class level of the members.
		/// </summary>
		public int AverageClassLevel
		{
			get { return Mathf.RoundToInt(this.Average(this.GetGroup(), 1)); }
		}

		/// <summary>
		/// The average maximum level of the members.
		/// </summary>
		public int AverageMaxLevel
		{
			get { return Mathf.RoundToInt(this.Average(this.GetGroup(), 2)); }
		}

		/// <summary>
		/// The average maximum class level of the members.
		/// </summary>
		public int AverageMaxClassLevel
		{
			get { return Mathf.RoundToInt(this.Average(this.GetGroup(), 3)); }
		}

		/// <summary>
		/// The average grid move range of the members.
		/// </summary>
		public float AverageGridMoveRange
		{
			get { return this.Average(this.GetGroup(), 4); }
		}

		/// <summary>
		/// The average maximum grid move range of the members.
		/// </summary>
		public float AverageGridMoveRangeMax
		{
			get { return this.Average(this.GetGroup(), 5); }
		}

		/// <summary>
		/// The average level of the battle members.
		/// </summary>
		public int AverageBattleLevel
		{
			get { return Mathf.RoundToInt(this.Average(this.battle, 0)); }
		}

		/// <summary>
		/// The average class level of the battle members.
		/// </summary>
		public int AverageBattleClassLevel
		{
			get { return Mathf.RoundToInt(this.Average(this.battle, 1)); }
		}

		/// <summary>
		/// The average maximum level of the battle members.
		/// </summary>
		public int AverageBattleMaxLevel
		{
			get { return Mathf.RoundToInt(this.Average(this.battle, 2)); }
		}

		/// <summary>
		/// The average maximum class level of the battle members.
		/// </summary>
		public int AverageBattleMaxClassLevel
		{
			get { return Mathf.RoundToInt(this.Average(this.battle, 3)); }
		}

		/// <summary>
		/// The average grid move range of the battle members.
		/// </summary>
		public float AverageBattleGridMoveRange
		{
			get { return this.Average(this.battle, 4); }
		}

		/// <summary>
		/// The average maximum grid move range of the battle members.
		/// </summary>
		public float AverageBattleGridMoveRangeMax
		{
			get { return this.Average(this.battle, 5); }
		}
		#endregion

		#region Save game
		/// <summary>
		/// Saves the group with its members.
		/// </summary>
		public DataObject SaveGame()
		{
			DataObject data = new DataObject();
			data.Set("guid", this.GUID);
			data.Set("factionID", this.factionID);
			data.Set("formationID", this.formationID);
			DataObject[] members = new DataObject[this.member.Count];
			for(int i = 0; i < this.member.Count; i++)
			{
				members[i] = this.member[i].SaveGame();
				members[i].Set("battle", this.battle.IndexOf(this.member[i]));
				members[i].Set("reserve", this.battleReserve.Contains(this.member[i]));
				members[i].Set("hidden", this.hidden.Contains(this.member[i]));
			}
			data.Set("members", members);
			data.Set("leader", this.member.IndexOf(this.leader));
			data.Set("inventory", this.inventory.SaveGame());
			data.Set("shortcuts", this.shortcuts.SaveGame());
			data.Set("abilities", this.abilities.SaveGame());
			return data;
		}

		/// <summary>
		/// Loads the group, creating its members.
		/// </summary>
		/// <param name="data">The save data.</param>
		public void LoadGame(DataObject data)
		{
			if(data != null)
			{
				string tmpGUID = "";
				data.Get("guid", ref tmpGUID);
				if(tmpGUID != "")
				{
					this.GUID = tmpGUID;
				}
				data.Get("factionID", ref this.factionID);
				data.Get("formationID", ref this.formationID);
				this.member.Clear();
				this.battle.Clear();
				this.battleReserve.Clear();
				this.hidden.Clear();
				this.leader = null;
				this.battleLeader = null;
				this.inventory.LoadGame(data.GetFile("inventory"));

				DataObject[] members = data.GetFileArray("members");
				if(members != null)
				{
					Combatant[] battleOrder = new Combatant[members.Length];
					for(int i = 0; i < members.Length; i++)
					{
						Combatant combatant = new Combatant(members[i], false, this);
						int battleIndex = -1;
						bool reserve = false;
						bool hide = false;
						members[i].Get("battle", ref battleIndex);
						members[i].Get("reserve", ref reserve);
						members[i].Get("hidden", ref hide);
						this.battle.Remove(combatant);
						this.battleReserve.Remove(combatant);
						if(battleIndex >= 0 && battleIndex < battleOrder.Length)
						{
							battleOrder[battleIndex] = combatant;
						}
						else if(reserve)
						{
							this.battleReserve.Add(combatant);
						}
						if(hide)
						{
							this.hidden.Add(combatant);
						}
					}
					for(int i = 0; i < battleOrder.Length; i++)
					{
						if(battleOrder[i] != null)
						{
							this.battle.Add(battleOrder[i]);
						}
					}
				}
				int leaderIndex = 0;
				data.Get("leader", ref leaderIndex);
				this.leader = leaderIndex >= 0 && leaderIndex < this.member.Count ?
					this.member[leaderIndex] : (this.member.Count > 0 ? this.member[0] : null);
				this.shortcuts.LoadGame(data.GetFile("shortcuts"));
				this.abilities.LoadGame(data.GetFile("abilities"));
				this.FireChanged();
			}
		}
		#endregion
	}
}
