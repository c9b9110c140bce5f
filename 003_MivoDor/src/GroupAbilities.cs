using System.Collections.Generic;

namespace MivoDor
{
	/// <summary>
	/// The abilities learned by a group, available to all its members.
	/// </summary>
	public class GroupAbilities : ISaveData
	{
		private Group owner;

		private Dictionary<int, AbilityShortcut> learned = new Dictionary<int, AbilityShortcut>();

		/// <summary>
		/// Creates the abilities of the group.
		/// </summary>
		/// <param name="owner">The group.</param>
		public GroupAbilities(Group owner)
		{
			this.owner = owner;
		}

		/// <summary>
		/// Learns an ability for the group (or raises the level of a learned one).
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
			}
			if(this.owner.Leader != null)
			{
				ability.UseAddEvent(this.owner.Leader);
			}
			Ability setting = ORK.Abilities.Get(abilityID);
			if(showNotification && this.owner.Leader != null)
			{
				(setting.ownNotifications ? setting.groupAbilityLearned :
					ORK.InventorySettings.notifications.groupAbilityLearned).Show(this.owner.Leader, ability);
			}
			if(showConsole && setting.ownConsoleGroupLearning)
			{
				setting.consoleGroupLearning.PrintLearnRange(this.owner.GetGroup(), ability);
			}
			this.Changed();
			return true;
		}

		/// <summary>
		/// Forgets an ability of the group.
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
				if(this.owner.Leader != null)
				{
					ability.UseRemoveEvent(this.owner.Leader);
				}
				Ability setting = ORK.Abilities.Get(abilityID);
				if(showNotification && this.owner.Leader != null)
				{
					(setting.ownNotifications ? setting.groupAbilityForgotten :
						ORK.InventorySettings.notifications.groupAbilityForgotten).Show(this.owner.Leader, ability);
				}
				if(showConsole && setting.ownConsoleGroupForgetting)
				{
					setting.consoleGroupForgetting.PrintForgetRange(this.owner.GetGroup(), ability);
				}
				this.Changed();
				return true;
			}
			return false;
		}

		private void Changed()
		{
			List<Combatant> members = this.owner.GetGroup();
			for(int i = 0; i < members.Count; i++)
			{
				members[i].Status.MarkResetStatus();
				members[i].FireChanged();
			}
		}

		/// <summary>
		/// True if the group learned the ability at least at the level.
		/// </summary>
		/// <param name="abilityID">The ability ID.</param>
		/// <param name="level">The ability level.</param>
		public bool HasLearned(int abilityID, int level)
		{
			AbilityShortcut ability;
			return this.learned.TryGetValue(abilityID, out ability) && ability.Level >= level;
		}

		/// <summary>
		/// Gets a learned group ability, <c>null</c> if not learned.
		/// </summary>
		/// <param name="abilityID">The ability ID.</param>
		public AbilityShortcut GetLearned(int abilityID)
		{
			AbilityShortcut ability;
			return this.learned.TryGetValue(abilityID, out ability) ? ability : null;
		}

		/// <summary>
		/// Gets all learned group abilities.
		/// </summary>
		public List<AbilityShortcut> GetAll()
		{
			return new List<AbilityShortcut>(this.learned.Values);
		}

		/// <summary>
		/// Saves the learned group abilities.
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
			return data;
		}

		/// <summary>
		/// Loads the learned group abilities.
		/// </summary>
		/// <param name="data">The save data.</param>
		public void LoadGame(DataObject data)
		{
			this.learned.Clear();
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
					}
				}
			}
		}
	}
}
