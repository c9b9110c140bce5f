using System.Collections.Generic;

namespace MivoDor
{
	/// <summary>
	/// The abilities of a combatant: learned abilities, abilities of equipment and class, base and
	/// counter attacks, ability trees and use counts.
	/// </summary>
	public class CombatantAbilities : ISaveData
	{
		private Combatant owner;

		private Dictionary<int, AbilityShortcut> learned = new Dictionary<int, AbilityShortcut>();

		private List<AbilityShortcut> equipment = new List<AbilityShortcut>();

		private Dictionary<AbilityShortcut, EquipShortcut> equipmentSource = new Dictionary<AbilityShortcut, EquipShortcut>();

		private AbilityShortcut classAbility;

		private List<int> trees = new List<int>();

		private List<int> newTrees = new List<int>();

		private int lastAbilityID = -1;

		/// <summary>
		/// Creates the abilities of the combatant.
		/// </summary>
		/// <param name="owner">The combatant.</param>
		public CombatantAbilities(Combatant owner)
		{
			this.owner = owner;
		}

		/// <summary>
		/// Learns the abilities and trees of the combatant's and class' ability development up to
		/// the current levels.
		/// </summary>
		public void Init()
		{
			this.owner.Setting.abilityDevelopment.Init(this.owner, false);
			Class current = this.owner.Class.Current;
			if(current != null)
			{
				current.abilityDevelopment.Init(this.owner, false);
			}
			this.UpdateClassAbility();
		}

		/// <summary>
		/// The ID of the last ability the combatant used (-1 for none), for ability combos.
		/// </summary>
		public int LastAbilityID
		{
			get { return this.lastAbilityID; }
			set { this.lastAbilityID = value; }
		}

		#region Learn
		/// <summary>
		/// Learns an ability (or raises the level of a learned one).
		/// </summary>
		/// <param name="abilityID">The ability ID.</param>
		/// <param name="level">The ability level.</param>
		/// <param name="showNotification">If set to <c>true</c> the learn notification is shown.</param>
		/// <param name="showConsole">If set to <c>true</c> the learn console text is shown.</param>
		/// <returns><c>true</c> if the ability was learned or its level raised.</returns>
		public bool Learn(int abilityID, int level, bool showNotification, bool showConsole)
		{
			AbilityShortcut ability;
			if(this.learned.TryGetValue(abilityID, out ability))
			{
				if(ability.Level >= level)
				{
					return false;
				}
				ability.Level = level;
			}
			else
			{
				ability = new AbilityShortcut(abilityID, level, AbilityState.None);
				this.learned.Add(abilityID, ability);
				ability.RegisterStatusChanges(this.owner);
			}
			ability.UseAddEvent(this.owner);
			Ability setting = ORK.Abilities.Get(abilityID);
			if(showNotification)
			{
				(setting.ownNotifications ? setting.abilityLearned :
					ORK.InventorySettings.notifications.abilityLearned).Show(this.owner, ability);
			}
			if(showConsole && setting.ownConsoleLearning)
			{
				setting.consoleLearning.PrintLearnRange(this.owner, ability);
			}
			this.Changed();
			return true;
		}

		/// <summary>
		/// Forgets a learned ability.
		/// </summary>
		/// <param name="abilityID">The ability ID.</param>
		/// <param name="showNotification">If set to <c>true</c> the forget notification is shown.</param>
		/// <param name="showConsole">If set to <c>true</c> the forget console text is shown.</param>
		/// <returns><c>true</c> if the ability was forgotten.</returns>
		public bool Forget(int abilityID, bool showNotification, bool showConsole)
		{
			AbilityShortcut ability;
			if(this.learned.TryGetValue(abilityID, out ability))
			{
				this.learned.Remove(abilityID);
				ability.UnregisterStatusChanges(this.owner);
				ability.UseRemoveEvent(this.owner);
				Ability setting = ORK.Abilities.Get(abilityID);
				if(showNotification)
				{
					(setting.ownNotifications ? setting.abilityForgotten :
						ORK.InventorySettings.notifications.abilityForgotten).Show(this.owner, ability);
				}
				if(showConsole && setting.ownConsoleForgetting)
				{
					setting.consoleForgetting.PrintForgetRange(this.owner, ability);
				}
				this.Changed();
				return true;
			}
			return false;
		}

		private void Changed()
		{
			this.owner.Status.MarkResetStatus();
			this.owner.UI.MarkChangeShortcuts();
			this.owner.FireChanged();
		}
		#endregion

		#region Get
		/// <summary>
		/// True if the ability was learned at least at the level.
		/// </summary>
		/// <param name="abilityID">The ability ID.</param>
		/// <param name="level">The ability level.</param>
		public bool HasLearned(int abilityID, int level)
		{
			AbilityShortcut ability;
			return this.learned.TryGetValue(abilityID, out ability) && ability.Level >= level;
		}

		/// <summary>
		/// Gets a learned ability, <c>null</c> if not learned.
		/// </summary>
		/// <param name="abilityID">The ability ID.</param>
		public AbilityShortcut GetLearned(int abilityID)
		{
			AbilityShortcut ability;
			return this.learned.TryGetValue(abilityID, out ability) ? ability : null;
		}

		/// <summary>
		/// Gets an ability the combatant has (learned, from equipment or class), <c>null</c> if none.
		/// </summary>
		/// <param name="abilityID">The ability ID.</param>
		public AbilityShortcut Get(int abilityID)
		{
			AbilityShortcut ability = this.GetLearned(abilityID);
			if(ability == null)
			{
				for(int i = 0; i < this.equipment.Count; i++)
				{
					if(this.equipment[i].ID == abilityID &&
						(ability == null || this.equipment[i].Level > ability.Level))
					{
						ability = this.equipment[i];
					}
				}
			}
			if(ability == null && this.classAbility != null && this.classAbility.ID == abilityID)
			{
				ability = this.classAbility;
			}
			if(ability == null)
			{
				ability = this.owner.Group.Abilities.GetLearned(abilityID);
			}
			return ability;
		}

		/// <summary>
		/// Gets the ability with the GUID among the abilities the combatant has, <c>null</c> if none.
		/// </summary>
		/// <param name="guid">The GUID of the ability shortcut.</param>
		public AbilityShortcut Get(string guid)
		{
			List<AbilityShortcut> list = this.GetAll();
			for(int i = 0; i < list.Count; i++)
			{
				if(list[i].GUID == guid)
				{
					return list[i];
				}
			}
			return null;
		}

		/// <summary>
		/// Gets the combatant's own version of an ability (same ability ID), <c>null</c> if none.
		/// </summary>
		/// <param name="ability">The ability.</param>
		public AbilityShortcut Get(AbilityShortcut ability)
		{
			return ability != null ? this.Get(ability.ID) : null;
		}

		/// <summary>
		/// Gets an ability the combatant has at least at the level, <c>null</c> if none.
		/// </summary>
		/// <param name="abilityID">The ability ID.</param>
		/// <param name="level">The ability level.</param>
		public AbilityShortcut Get(int abilityID, int level)
		{
			AbilityShortcut ability = this.Get(abilityID);
			return ability != null && ability.Level >= level ? ability : null;
		}

		/// <summary>
		/// Gets an ability the combatant has and can use now, <c>null</c> if none.
		/// </summary>
		/// <param name="abilityID">The ability ID.</param>
		public AbilityShortcut GetUseable(int abilityID)
		{
			AbilityShortcut ability = this.Get(abilityID);
			return ability != null && ability.CanUse(this.owner, true, true) ? ability : null;
		}

		/// <summary>
		/// True if the combatant has the ability at least at the level.
		/// </summary>
		/// <param name="abilityID">The ability ID.</param>
		/// <param name="level">The ability level.</param>
		public bool Has(int abilityID, int level)
		{
			return this.Get(abilityID, level) != null;
		}

		/// <summary>
		/// True if the combatant has the ability at least at its level.
		/// </summary>
		/// <param name="ability">The ability.</param>
		public bool Has(AbilityShortcut ability)
		{
			return ability != null && this.Has(ability.ID, ability.Level);
		}

		/// <summary>
		/// Gets all abilities the combatant has (learned, equipment, class and group abilities).
		/// </summary>
		public List<AbilityShortcut> GetAll()
		{
			List<AbilityShortcut> list = new List<AbilityShortcut>(this.learned.Values);
			list.AddRange(this.equipment);
			if(this.classAbility != null)
			{
				list.Add(this.classAbility);
			}
			list.AddRange(this.owner.Group.Abilities.GetAll());
			return list;
		}

		/// <summary>
		/// Adds the bonuses of the passive abilities to the status preview information.
		/// </summary>
		/// <param name="info">The status preview information.</param>
		public void GetBonus(ref StatusPreviewInformation info)
		{
			List<AbilityShortcut> list = this.GetAll();
			for(int i = 0; i < list.Count; i++)
			{
				PassiveAbility passive = list[i].GetPassiveLevel();
				if(passive != null)
				{
					passive.GetBonus(ref info);
				}
			}
		}
		#endregion

		#region Base and counter attack
		/// <summary>
		/// Gets the base attack at the index: of the equipped weapons, or of the combatant.
		/// </summary>
		/// <param name="index">The base attack index.</param>
		public AbilityShortcut GetBaseAttack(int index)
		{
			EquipPartSlot[] parts = this.owner.Equipment.Parts;
			for(int i = 0; i < parts.Length; i++)
			{
				if(parts[i] != null && parts[i].Equipped)
				{
					AbilityShortcut attack = parts[i].Equipment.GetCurrentBaseAttack(index);
					if(attack != null)
					{
						return attack;
					}
				}
			}
			if(index >= 0 && index < this.owner.Setting.baseAttack.Length)
			{
				return this.owner.Setting.baseAttack[index].CreateShortcut(AbilityState.BaseAttack);
			}
			return null;
		}

		/// <summary>
		/// Gets the first base attack.
		/// </summary>
		public AbilityShortcut GetCurrentBaseAttack()
		{
			return this.GetBaseAttack(0);
		}

		/// <summary>
		/// Adds all base attacks (of the weapons, or of the combatant) to the list.
		/// </summary>
		/// <param name="list">The list.</param>
		public void GetBaseAttacks(ref List<AbilityShortcut> list)
		{
			EquipPartSlot[] parts = this.owner.Equipment.Parts;
			for(int i = 0; i < parts.Length; i++)
			{
				if(parts[i] != null && parts[i].Equipped && parts[i].Equipment.GetBaseAttacks(ref list))
				{
					return;
				}
			}
			for(int i = 0; i < this.owner.Setting.baseAttack.Length; i++)
			{
				list.Add(this.owner.Setting.baseAttack[i].CreateShortcut(AbilityState.BaseAttack));
			}
		}

		/// <summary>
		/// Gets the counter attack: of the equipped weapons, or of the combatant.
		/// </summary>
		public AbilityShortcut GetCounterAttack()
		{
			EquipPartSlot[] parts = this.owner.Equipment.Parts;
			for(int i = 0; i < parts.Length; i++)
			{
				if(parts[i] != null && parts[i].Equipped)
				{
					AbilityShortcut attack = parts[i].Equipment.GetCounterAttack();
					if(attack != null)
					{
						return attack;
					}
				}
			}
			return this.owner.Setting.useCounterAttack ?
				this.owner.Setting.counterAttack.CreateShortcut(AbilityState.CounterAttack) : null;
		}

		/// <summary>
		/// Counters an attack of the user with the counter chance.
		/// </summary>
		/// <param name="user">The attacking combatant.</param>
		/// <returns><c>true</c> if the counter attack was used.</returns>
		public bool UseCounter(Combatant user)
		{
			if(!this.owner.Status.IsDead && ORK.GameSettings.CheckRandom(this.owner.Status.GetCounterBonus()))
			{
				AbilityShortcut counter = this.GetCounterAttack();
				if(counter != null)
				{
					return counter.Use(this.owner, new List<Combatant>() { user }, false);
				}
			}
			return false;
		}
		#endregion

		#region Equipment and class abilities
		/// <summary>
		/// Adds the ability of an equipment.
		/// </summary>
		/// <param name="equip">The equipment.</param>
		/// <param name="equipmentAbility">The equipment ability.</param>
		/// <param name="index">The index of the equipment ability.</param>
		public void AddEquipmentAbility(EquipShortcut equip, EquipmentAbility equipmentAbility, int index)
		{
			for(int i = 0; i < this.equipment.Count; i++)
			{
				if(this.equipmentSource[this.equipment[i]] == equip && this.equipment[i].ID == equipmentAbility.ability.abilityID)
				{
					return;
				}
			}
			AbilityShortcut ability = new EquipAbilityShortcut(equip, equipmentAbility, index);
			this.equipment.Add(ability);
			this.equipmentSource.Add(ability, equip);
			ability.RegisterStatusChanges(this.owner);
			ability.UseAddEvent(this.owner);
			this.Changed();
		}

		/// <summary>
		/// Removes the ability of an equipment.
		/// </summary>
		/// <param name="equip">The equipment.</param>
		/// <param name="equipmentAbility">The equipment ability.</param>
		public void RemoveEquipmentAbility(EquipShortcut equip, EquipmentAbility equipmentAbility)
		{
			for(int i = this.equipment.Count - 1; i >= 0; i--)
			{
				if(this.equipmentSource[this.equipment[i]] == equip && this.equipment[i].ID == equipmentAbility.ability.abilityID)
				{
					this.equipmentSource.Remove(this.equipment[i]);
					this.equipment[i].UnregisterStatusChanges(this.owner);
					this.equipment[i].UseRemoveEvent(this.owner);
					this.equipment.RemoveAt(i);
					this.Changed();
				}
			}
		}

		/// <summary>
		/// Removes all equipment abilities.
		/// </summary>
		public void ResetEquipmentAbilities()
		{
			for(int i = 0; i < this.equipment.Count; i++)
			{
				this.equipment[i].UnregisterStatusChanges(this.owner);
			}
			this.equipment.Clear();
			this.equipmentSource.Clear();
			this.Changed();
		}

		/// <summary>
		/// Sets the class ability of the current class.
		/// </summary>
		public void UpdateClassAbility()
		{
			Class current = this.owner.Class.Current;
			this.classAbility = current != null && current.useClassAbility ?
				current.classAbility.CreateShortcut(AbilityState.None) : null;
			this.Changed();
		}
		#endregion

		#region Use counts
		/// <summary>
		/// Resets the use counts of the abilities.
		/// </summary>
		/// <param name="resetType">When the reset happens.</param>
		public void ResetUseCounts(UseCountResetType resetType)
		{
			List<AbilityShortcut> list = this.GetAll();
			for(int i = 0; i < list.Count; i++)
			{
				list[i].ResetUseCount(this.owner, resetType);
			}
		}

		/// <summary>
		/// Changes the use counts of the abilities.
		/// </summary>
		/// <param name="change">The change.</param>
		/// <param name="floatOperator">How the change is used.</param>
		public void ChangeUseCounts(int change, FormulaOperator floatOperator)
		{
			List<AbilityShortcut> list = this.GetAll();
			for(int i = 0; i < list.Count; i++)
			{
				list[i].ChangeUseCount(change, floatOperator);
			}
		}
		#endregion

		#region Trees
		/// <summary>
		/// True if the learned ability trees changed (reset by the menus showing them).
		/// </summary>
		public bool TreeDataChanged
		{
			get;
			set;
		}

		/// <summary>
		/// True if the combatant has any ability tree.
		/// </summary>
		public bool HasTrees
		{
			get { return this.trees.Count > 0; }
		}

		/// <summary>
		/// Learns an ability tree.
		/// </summary>
		/// <param name="treeID">The ability tree ID.</param>
		/// <param name="showConsole">If set to <c>true</c> the learn console text is shown.</param>
		/// <returns><c>true</c> if the tree was learned.</returns>
		public bool LearnTreeAccess(int treeID, bool showConsole)
		{
			if(!this.trees.Contains(treeID))
			{
				this.trees.Add(treeID);
				this.newTrees.Add(treeID);
				AbilityTree tree = ORK.AbilityTrees.Get(treeID);
				if(showConsole && tree.ownConsoleLearning)
				{
					tree.consoleLearning.PrintLearnRange(this.owner, tree);
				}
				this.TreeDataChanged = true;
				this.owner.FireChanged();
				return true;
			}
			return false;
		}

		/// <summary>
		/// Forgets an ability tree.
		/// </summary>
		/// <param name="treeID">The ability tree ID.</param>
		/// <param name="showConsole">If set to <c>true</c> the forget console text is shown.</param>
		/// <returns><c>true</c> if the tree was forgotten.</returns>
		public bool ForgetTreeAccess(int treeID, bool showConsole)
		{
			if(this.trees.Remove(treeID))
			{
				this.newTrees.Remove(treeID);
				AbilityTree tree = ORK.AbilityTrees.Get(treeID);
				if(showConsole && tree.ownConsoleForgetting)
				{
					tree.consoleForgetting.PrintForgetRange(this.owner, tree);
				}
				this.TreeDataChanged = true;
				this.owner.FireChanged();
				return true;
			}
			return false;
		}

		/// <summary>
		/// True if the combatant has the ability tree (or, checking parents, a sub tree of it).
		/// </summary>
		/// <param name="checkParent">If set to <c>true</c> sub trees of the tree count.</param>
		/// <param name="treeID">The ability tree ID.</param>
		public bool HasTree(bool checkParent, int treeID)
		{
			return this.HasTree(checkParent, treeID, false);
		}

		/// <summary>
		/// True if the combatant has the ability tree (or, checking parents, a sub tree of it),
		/// optionally only trees that are new (not yet viewed).
		/// </summary>
		/// <param name="checkParent">If set to <c>true</c> sub trees of the tree count.</param>
		/// <param name="treeID">The ability tree ID.</param>
		/// <param name="onlyNew">If set to <c>true</c> only new trees count.</param>
		public bool HasTree(bool checkParent, int treeID, bool onlyNew)
		{
			List<int> list = onlyNew ? this.newTrees : this.trees;
			for(int i = 0; i < list.Count; i++)
			{
				if(list[i] == treeID || (checkParent && ORK.AbilityTrees.Get(list[i]).IsSubTreeOf(treeID)))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Gets the learned ability trees below a parent tree (-2 for all, -1 for the root trees).
		/// </summary>
		/// <param name="parentTreeID">The parent tree ID.</param>
		public List<int> GetTrees(int parentTreeID)
		{
			List<int> list = new List<int>();
			for(int i = 0; i < this.trees.Count; i++)
			{
				if(parentTreeID == -2)
				{
					if(!list.Contains(this.trees[i]))
					{
						list.Add(this.trees[i]);
					}
				}
				else
				{
					ORK.AbilityTrees.Get(this.trees[i]).AddTreeToList(parentTreeID, ref list);
				}
			}
			return list;
		}

		/// <summary>
		/// Marks a tree as viewed (no longer new).
		/// </summary>
		/// <param name="treeID">The ability tree ID.</param>
		/// <returns><c>true</c> if the tree was marked as new.</returns>
		public bool UnmarkNewTree(int treeID)
		{
			if(this.newTrees.Remove(treeID))
			{
				this.TreeDataChanged = true;
				return true;
			}
			return false;
		}
		#endregion

		#region Save game
		/// <summary>
		/// Saves the learned abilities and trees.
		/// </summary>
		public DataObject SaveGame()
		{
			DataObject data = new DataObject();
			List<DataObject> list = new List<DataObject>();
			foreach(AbilityShortcut ability in this.learned.Values)
			{
				list.Add(ability.SaveGame());
			}
			data.Set("learned", list.ToArray());
			data.Set("trees", this.trees.ToArray());
			data.Set("newTrees", this.newTrees.ToArray());
			return data;
		}

		/// <summary>
		/// Loads the learned abilities and trees.
		/// </summary>
		/// <param name="data">The save data.</param>
		public void LoadGame(DataObject data)
		{
			foreach(AbilityShortcut ability in this.learned.Values)
			{
				ability.UnregisterStatusChanges(this.owner);
			}
			this.learned.Clear();
			this.trees.Clear();
			this.newTrees.Clear();
			if(data != null)
			{
				DataObject[] list = data.GetFileArray("learned");
				if(list != null)
				{
					for(int i = 0; i < list.Length; i++)
					{
						AbilityShortcut ability = new AbilityShortcut();
						ability.LoadGame(list[i]);
						this.learned[ability.ID] = ability;
						ability.RegisterStatusChanges(this.owner);
					}
				}
				int[] tmp = null;
				data.Get("trees", out tmp);
				if(tmp != null)
				{
					this.trees.AddRange(tmp);
				}
				tmp = null;
				data.Get("newTrees", out tmp);
				if(tmp != null)
				{
					this.newTrees.AddRange(tmp);
				}
			}
			this.UpdateClassAbility();
		}
		#endregion
	}
}
