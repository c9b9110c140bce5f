using System.Collections.Generic;

namespace MivoDor
{
	/// <summary>
	/// The shortcut lists of a group (the player group's number of lists).
	/// </summary>
	public class GroupShortcuts : ISaveData
	{
		private Group owner;

		private List<GroupShortcutList> lists = new List<GroupShortcutList>();

		private int currentList = 0;

		/// <summary>
		/// Creates the shortcut lists of the group.
		/// </summary>
		/// <param name="owner">The group.</param>
		public GroupShortcuts(Group owner)
		{
			this.owner = owner;
			for(int i = 0; i < ORK.GameSettings.playerGroup.shortcutListCount; i++)
			{
				this.lists.Add(new GroupShortcutList());
			}
		}

		/// <summary>
		/// Gets a shortcut list (-1 for the current list), <c>null</c> if it doesn't exist.
		/// </summary>
		/// <param name="index">The list index.</param>
		public GroupShortcutList GetList(int index)
		{
			if(index < 0)
			{
				index = this.currentList;
			}
			return index >= 0 && index < this.lists.Count ? this.lists[index] : null;
		}

		/// <summary>
		/// Changes the current list by an offset.
		/// </summary>
		/// <param name="change">The offset.</param>
		/// <param name="loop">If set to <c>true</c> the lists loop around.</param>
		public void ChangeList(int change, bool loop)
		{
			int index = this.currentList + change;
			if(loop && this.lists.Count > 0)
			{
				index = ((index % this.lists.Count) + this.lists.Count) % this.lists.Count;
			}
			this.SetList(index);
		}

		/// <summary>
		/// Sets the current list.
		/// </summary>
		/// <param name="index">The list index.</param>
		public void SetList(int index)
		{
			if(index >= 0 && index < this.lists.Count && this.currentList != index)
			{
				this.currentList = index;
				this.owner.FireChanged();
			}
		}

		/// <summary>
		/// Places a new shortcut of a member in the lists by the member's auto slot settings.
		/// </summary>
		/// <param name="combatant">The member.</param>
		/// <param name="shortcut">The new shortcut.</param>
		public void AutoAdd(Combatant combatant, IShortcut shortcut)
		{
			List<AutoShortcutSlots> auto = new List<AutoShortcutSlots>(combatant.Setting.autoShortcutSlots);
			if(combatant.Class.Current != null)
			{
				auto.AddRange(combatant.Class.Current.autoShortcutSlots);
			}
			GroupShortcutSlot slot = new GroupShortcutSlot(combatant, shortcut);
			for(int i = 0; i < auto.Count; i++)
			{
				if(auto[i].AutoAddGroup(slot))
				{
					return;
				}
			}
		}

		/// <summary>
		/// Compacts the lists by the members' auto slot settings.
		/// </summary>
		public void AutoArrange()
		{
			List<Combatant> members = this.owner.GetGroup();
			for(int m = 0; m < members.Count; m++)
			{
				for(int i = 0; i < members[m].Setting.autoShortcutSlots.Length; i++)
				{
					members[m].Setting.autoShortcutSlots[i].AutoArrangeGroup(members[m]);
				}
			}
		}

		/// <summary>
		/// Saves the current list.
		/// </summary>
		public DataObject SaveGame()
		{
			DataObject data = new DataObject();
			data.Set("currentList", this.currentList);
			return data;
		}

		/// <summary>
		/// Loads the current list.
		/// </summary>
		/// <param name="data">The save data.</param>
		public void LoadGame(DataObject data)
		{
			if(data != null)
			{
				data.Get("currentList", ref this.currentList);
			}
		}
	}
}
