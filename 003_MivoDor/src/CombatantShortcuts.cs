using System.Collections.Generic;
using MivoDor.Combatants;

namespace MivoDor
{
	/// <summary>
	/// The shortcut lists of a combatant, the active shortcut and the combatant's battle command
	/// shortcuts (defend, escape, none, grid move, orientation and examine).
	/// </summary>
	public class CombatantShortcuts : ISaveData
	{
		private Combatant owner;

		private List<CombatantShortcutList> lists = new List<CombatantShortcutList>();

		private int currentList = 0;

		private DefendShortcut defendShortcut;

		private EscapeShortcut escapeShortcut;

		private NoneShortcut noneShortcut;

		private GridExamineShortcut gridExamineShortcut;

		/// <summary>
		/// Creates the shortcuts of the combatant.
		/// </summary>
		/// <param name="owner">The combatant.</param>
		public CombatantShortcuts(Combatant owner)
		{
			this.owner = owner;
		}

		/// <summary>
		/// Creates the shortcut lists of the combatant.
		/// </summary>
		public void Init()
		{
			this.lists.Clear();
			for(int i = 0; i < this.owner.Setting.shortcutListCount; i++)
			{
				this.lists.Add(new CombatantShortcutList(this.owner));
			}
			this.currentList = 0;
		}

		#region Lists
		/// <summary>
		/// Gets a shortcut list (-1 for the current list), <c>null</c> if it doesn't exist.
		/// </summary>
		/// <param name="index">The list index.</param>
		public CombatantShortcutList GetList(int index)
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
				this.owner.UI.MarkChangeShortcuts();
				this.owner.FireChanged();
			}
		}

		private List<AutoShortcutSlots> GetAutoSlots()
		{
			List<AutoShortcutSlots> list = new List<AutoShortcutSlots>(this.owner.Setting.autoShortcutSlots);
			Class current = this.owner.Class.Current;
			if(current != null)
			{
				list.AddRange(current.autoShortcutSlots);
			}
			return list;
		}

		/// <summary>
		/// Places a new shortcut in the lists by the combatant's and class' auto slot settings.
		/// </summary>
		/// <param name="combatant">The combatant.</param>
		/// <param name="shortcut">The new shortcut.</param>
		public void AutoAdd(Combatant combatant, IShortcut shortcut)
		{
			List<AutoShortcutSlots> auto = this.GetAutoSlots();
			for(int i = 0; i < auto.Count; i++)
			{
				if(auto[i].AutoAdd(combatant, shortcut))
				{
					this.owner.UI.MarkChangeShortcuts();
					return;
				}
			}
		}

		/// <summary>
		/// Compacts the lists by the combatant's and class' auto slot settings.
		/// </summary>
		public void AutoArrange()
		{
			List<AutoShortcutSlots> auto = this.GetAutoSlots();
			for(int i = 0; i < auto.Count; i++)
			{
				auto[i].AutoArrange(this.owner);
			}
			this.owner.UI.MarkChangeShortcuts();
		}

		/// <summary>
		/// Called when the class changed: the lists are arranged by the new class' auto slots.
		/// </summary>
		/// <param name="oldClassID">The ID of the previous class.</param>
		/// <param name="newClass">The new class.</param>
		public void ChangeClass(int oldClassID, Class newClass)
		{
			if(oldClassID != newClass.ID)
			{
				this.AutoArrange();
			}
		}
		#endregion

		#region Active
		/// <summary>
		/// The shortcut that is active (selected for use), <c>null</c> if none.
		/// </summary>
		public IShortcut Active
		{
			get;
			set;
		}

		/// <summary>
		/// Ends the active shortcut.
		/// </summary>
		public void DisableActive()
		{
			if(this.Active != null)
			{
				this.Active = null;
				this.owner.UI.MarkChangeShortcuts();
			}
		}
		#endregion

		#region Battle commands
		/// <summary>
		/// The combatant's defend command.
		/// </summary>
		public DefendShortcut DefendShortcut
		{
			get
			{
				if(this.defendShortcut == null)
				{
					this.defendShortcut = new DefendShortcut();
				}
				return this.defendShortcut;
			}
		}

		/// <summary>
		/// The combatant's escape command.
		/// </summary>
		public EscapeShortcut EscapeShortcut
		{
			get
			{
				if(this.escapeShortcut == null)
				{
					this.escapeShortcut = new EscapeShortcut();
				}
				return this.escapeShortcut;
			}
		}

		/// <summary>
		/// The combatant's none (skip turn) command.
		/// </summary>
		public NoneShortcut NoneShortcut
		{
			get
			{
				if(this.noneShortcut == null)
				{
					this.noneShortcut = new NoneShortcut();
				}
				return this.noneShortcut;
			}
		}

		/// <summary>
		/// The combatant's grid examine command.
		/// </summary>
		public GridExamineShortcut GridExamineShortcut
		{
			get
			{
				if(this.gridExamineShortcut == null)
				{
					this.gridExamineShortcut = new GridExamineShortcut();
				}
				return this.gridExamineShortcut;
			}
		}

		/// <summary>
		/// The combatant's grid move command, created by the first shortcut slot using it.
		/// </summary>
		public GridMoveShortcut GridMoveShortcut
		{
			get;
			set;
		}

		/// <summary>
		/// The combatant's grid orientation command, created by the first shortcut slot using it.
		/// </summary>
		public GridOrientationShortcut GridOrientationShortcut
		{
			get;
			set;
		}
		#endregion

		#region Save game
		/// <summary>
		/// Saves the shortcut lists.
		/// </summary>
		public DataObject SaveGame()
		{
			DataObject data = new DataObject();
			data.Set("currentList", this.currentList);
			DataObject[] list = new DataObject[this.lists.Count];
			for(int i = 0; i < list.Length; i++)
			{
				list[i] = this.lists[i].SaveGame();
			}
			data.Set("lists", list);
			return data;
		}

		/// <summary>
		/// Loads the shortcut lists.
		/// </summary>
		/// <param name="data">The save data.</param>
		public void LoadGame(DataObject data)
		{
			this.Init();
			if(data != null)
			{
				data.Get("currentList", ref this.currentList);
				DataObject[] list = data.GetFileArray("lists");
				if(list != null)
				{
					for(int i = 0; i < list.Length && i < this.lists.Count; i++)
					{
						this.lists[i].LoadGame(list[i]);
					}
				}
			}
		}
		#endregion
	}
}
