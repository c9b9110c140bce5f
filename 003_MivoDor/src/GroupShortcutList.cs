using System.Collections.Generic;

namespace MivoDor
{
	/// <summary>
	/// A shortcut list of a group: shortcuts with the combatant using them, by slot index.
	/// </summary>
	public class GroupShortcutList
	{
		private Dictionary<int, GroupShortcutSlot> slot = new Dictionary<int, GroupShortcutSlot>();

		/// <summary>
		/// Creates an empty group shortcut list.
		/// </summary>
		public GroupShortcutList()
		{
		}

		/// <summary>
		/// Gets or sets the slot (<c>null</c> for an empty slot).
		/// </summary>
		/// <param name="index">The slot index.</param>
		public GroupShortcutSlot this[int index]
		{
			get
			{
				GroupShortcutSlot value;
				return this.slot.TryGetValue(index, out value) ? value : null;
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
		/// True if the slot holds a shortcut of a member of the group.
		/// </summary>
		/// <param name="index">The slot index.</param>
		public bool HasShortcut(int index)
		{
			GroupShortcutSlot value = this[index];
			return value != null && value.Shortcut != null && value.Owner != null &&
				value.Owner.Group.GetGroup().Contains(value.Owner);
		}

		/// <summary>
		/// True if a slot holds the shortcut (or an equal one) of the combatant.
		/// </summary>
		/// <param name="owner">The combatant.</param>
		/// <param name="shortcut">The shortcut.</param>
		public bool Contains(Combatant owner, IShortcut shortcut)
		{
			foreach(GroupShortcutSlot value in this.slot.Values)
			{
				if(value.Owner == owner &&
					(value.Shortcut == shortcut || value.Shortcut.IsEqual(shortcut)))
				{
					return true;
				}
			}
			return false;
		}
	}
}
