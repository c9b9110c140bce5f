using System.Collections.Generic;

namespace MivoDor.Combatants
{
	/// <summary>
	/// A shortcut list of a combatant: shortcuts by slot index. A slot remembers its shortcut
	/// while it's unavailable (e.g. an unequipped weapon's ability) if unavailable shortcuts are kept.
	/// </summary>
	public class CombatantShortcutList : ISaveData
	{
		private Combatant owner;

		private Dictionary<int, IShortcut> slot = new Dictionary<int, IShortcut>();

		/// <summary>
		/// Creates an empty shortcut list.
		/// </summary>
		/// <param name="owner">The combatant owning the list.</param>
		public CombatantShortcutList(Combatant owner)
		{
			this.owner = owner;
		}

		/// <summary>
		/// Gets or sets the shortcut of a slot (<c>null</c> for an empty slot or a shortcut the
		/// owner no longer has).
		/// </summary>
		/// <param name="index">The slot index.</param>
		public IShortcut this[int index]
		{
			get
			{
				IShortcut shortcut = this.GetCurrentShortcut(index);
				if(shortcut != null && ShortcutHelper.GetRenewedShortcut(this.owner, shortcut) == null)
				{
					if(!ORK.ShortcutSettings.keepUnavailableShortcuts)
					{
						this.slot.Remove(index);
					}
					return null;
				}
				return shortcut;
			}
			set
			{
				if(value != null)
				{
					this.slot[index] = value;
				}
				else
				{
					this.slot.Remove(index);
				}
			}
		}

		/// <summary>
		/// True if the slot holds a shortcut.
		/// </summary>
		/// <param name="index">The slot index.</param>
		public bool HasShortcut(int index)
		{
			return this[index] != null;
		}

		/// <summary>
		/// Gets the shortcut the slot holds, also if it's unavailable.
		/// </summary>
		/// <param name="index">The slot index.</param>
		public IShortcut GetCurrentShortcut(int index)
		{
			IShortcut shortcut;
			return this.slot.TryGetValue(index, out shortcut) ? shortcut : null;
		}

		/// <summary>
		/// True if a slot holds the shortcut (or an equal one).
		/// </summary>
		/// <param name="shortcut">The shortcut.</param>
		public bool Contains(IShortcut shortcut)
		{
			foreach(IShortcut value in this.slot.Values)
			{
				if(value == shortcut || value.IsEqual(shortcut))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Saves the slots.
		/// </summary>
		public DataObject SaveGame()
		{
			DataObject data = new DataObject();
			foreach(KeyValuePair<int, IShortcut> pair in this.slot)
			{
				DataObject shortcut = pair.Value.SaveGame();
				if(shortcut != null)
				{
					data.Set(pair.Key.ToString(), shortcut);
				}
			}
			return data;
		}

		/// <summary>
		/// Loads the slots.
		/// </summary>
		/// <param name="data">The save data.</param>
		public void LoadGame(DataObject data)
		{
			this.slot.Clear();
			if(data != null)
			{
				foreach(KeyValuePair<string, DataObject> pair in data.GetData<DataObject>(typeof(DataObject)))
				{
					IShortcut shortcut = ShortcutHelper.Load(pair.Value);
					if(shortcut != null)
					{
						this.slot[int.Parse(pair.Key)] = shortcut;
					}
				}
			}
		}
	}
}
