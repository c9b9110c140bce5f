using System;

using System.Collections.Generic;

using UnityEngine;

using MivoDor.Combatants;


namespace MivoDor
{
	/// <summary>
	/// A class for storing a shortcut index, that references a shortcut slot within a shortcut list.
	/// </summary>
	public class ShortcutSlot : BaseData
	{
		/// <summary>
		/// Group shortcut?
		/// - Use the group shortcuts of the combatant's group.
		/// - If disabled, the combatant's individual shortcuts will be used.
		/// </summary>
		[ORKEditorHelp("Group Shortcut", "Use the group shortcuts of the combatant's group.\nIf disabled, the combatant's individual shortcuts will be used.", "")]
		public bool isGroupShortcut = false;
		/// <summary>
		/// The index of the shortcut list.
		/// - 0 is the first list, 1 the second list, etc.
		/// - Set to -1 to use the currently active shortcut list.
		/// </summary>
		[ORKEditorHelp("Shortcut List Index", "The index of the shortcut list.\n0 is the first list, 1 the second list, etc.\nSet to -1 to use the currently active shortcut list.", "")]
		[ORKEditorLimit(-1, false)]
		public int listIndex = -1;
		/// <summary>
		/// The index of the shortcut slot.
		/// </summary>
		[ORKEditorHelp("Shortcut Slot Index", "The index of the shortcut slot.", "")]
		[ORKEditorLimit(0, false)]
		public int index = 0;
		
		
		/// <summary>
		/// Creates a new instance.
		/// </summary>
		public ShortcutSlot()
		{
		}
		
		
		#region Functions
		
		/// <summary>
		/// Sets the shortcut within the referenced shortcut slot.
		/// </summary>
		/// <param name="combatant"></param>
		/// <param name="shortcut"></param>
		public virtual void SetShortcut(Combatant combatant, IShortcut shortcut)
		{
			// Group slots store a GroupShortcutSlot wrapper that carries the setting combatant as
			// owner, while individual slots store the shortcut itself, so reads must unwrap group
			// entries.
			if (isGroupShortcut)
			{
				// A list index of -1 selects the currently active list; a null list means the
				// index is out of range and the call does nothing.
				var list = combatant.Group.Shortcuts.GetList(this.listIndex);
				if (null != list)
				{
					// Clearing a group slot writes null rather than wrapping a null shortcut, so
					// readers never see a wrapper without a shortcut.
					if (null == shortcut)
					{
						list[this.index] = null;
					}
					else
					{
						list[this.index] = new GroupShortcutSlot(combatant, shortcut);
					}
				}
			}
			else
			{
				var list = combatant.Shortcuts.GetList(this.listIndex);
				if (null != list)
				{
					list[this.index] = shortcut;
				}
			}
		}
		
		/// <summary>
		/// Gets the shortcut within the referenced shortcut slot.
		/// Additionally return the owner.
		/// Can return null.
		/// </summary>
		/// <param name="combatant"></param>
		/// <param name="owner"></param>
		public virtual IShortcut GetShortcut(Combatant combatant, out Combatant owner)
		{
			// The owner defaults to the asking combatant and only changes for a filled group slot,
			// whose owner is whoever placed the shortcut there.
			owner = combatant;
			if (isGroupShortcut)
			{
				var list = combatant.Group.Shortcuts.GetList(this.listIndex);
				// HasShortcut guards the unwrap; without it an empty group slot would dereference
				// a null wrapper.
				if (null != list && list.HasShortcut(this.index))
				{
					owner = list[this.index].Owner;
					return list[this.index].Shortcut;
				}
			}
			else
			{
				var list = combatant.Shortcuts.GetList(this.listIndex);
				if (null != list)
				{
					// An individual slot may hold null, which is passed straight back to the
					// caller.
					return list[this.index];
				}
			}
			return null;
		}
		
		/// <summary>
		/// Gets the shortcut within the referenced shortcut slot for displaying in the HUD.
		/// Additionally return the owner.
		/// Can return null.
		/// </summary>
		/// <param name="combatant"></param>
		/// <param name="owner"></param>
		public virtual IShortcut GetShortcutForVisual(Combatant combatant, out Combatant owner)
		{
			owner = combatant;
			if (isGroupShortcut)
			{
				var list = combatant.Group.Shortcuts.GetList(this.listIndex);
				// A group entry can exist while HasShortcut is false; it is shown anyway only when
				// unavailable shortcuts are both kept and shown.
				if (null != list && (list[this.index] != null && (list.HasShortcut(this.index) || (ORK.ShortcutSettings.keepUnavailableShortcuts && ORK.ShortcutSettings.showUnavailableShortcuts))))
				{
					owner = list[this.index].Owner;
					return list[this.index].Shortcut;
				}
			}
			else
			{
				var list = combatant.Shortcuts.GetList(this.listIndex);
				if (null != list)
				{
					var shortcut = list[this.index];
					// An empty individual slot falls back to the shortcut the list still remembers
					// for that index, so unavailable entries stay visible in the HUD.
					if (null == shortcut && (ORK.ShortcutSettings.keepUnavailableShortcuts && ORK.ShortcutSettings.showUnavailableShortcuts))
					{
						shortcut = list.GetCurrentShortcut(this.index);
					}
					return shortcut;
				}
			}
			return null;
		}
		
		/// <summary>
		/// Checks whether the referenced shortcut slot has the given shortcut.
		/// </summary>
		public virtual bool IsShortcut(Combatant combatant, IShortcut shortcut)
		{
			if (isGroupShortcut)
			{
				var list = combatant.Group.Shortcuts.GetList(this.listIndex);
				// Compares by reference, so a copy of the same shortcut does not count as a match.
				return (null != list && list.HasShortcut(this.index) && list[this.index].Shortcut == shortcut);
			}
			else
			{
				var list = combatant.Shortcuts.GetList(this.listIndex);
				return (null != list && list.HasShortcut(this.index) && list[this.index] == shortcut);
			}
		}
		
		/// <summary>
		/// Calls the AutoArrange function in the referenced shortcut list.
		/// </summary>
		/// <param name="combatant"></param>
		public virtual void AutoArrange(Combatant combatant)
		{
			if (isGroupShortcut)
			{
				// Arranges the whole group or individual shortcut collection, not just the list
				// this slot points at.
				combatant.Group.Shortcuts.AutoArrange();
			}
			else
			{
				combatant.Shortcuts.AutoArrange();
			}
		}
		
		/// <summary>
		/// Gets a short text containing type and index information.
		/// </summary>
		public virtual string GetInfoText()
		{
			// For example a group slot in list -1 at index 3 reads "Group Shortcut(-1) 3".
			return (this.isGroupShortcut ? "Group " : "")+"Shortcut("+this.listIndex+") "+this.index;
		}
		
		#endregion
	}

	/// <summary>
	/// A class for referencing a shortcut slot.
	/// </summary>
	public class ShortcutSlotOrigin
	{
		/// <summary>
		/// The combatant's shortcut list, null if the shortcut is from a group.
		/// </summary>
		private CombatantShortcutList combatantList;
		/// <summary>
		/// The group's shortcut list, null if the shortcut is from a combatant.
		/// </summary>
		private GroupShortcutList groupList;
		/// <summary>
		/// The slot index.
		/// </summary>
		private int index = -1;
		/// <summary>
		/// true if the shortcut is available.
		/// </summary>
		private bool isAvailable = true;
		

		/// <summary>
		/// Starts with index -1 and no list, which SetHighlighted treats as nothing to highlight.
		/// </summary>
		public ShortcutSlotOrigin()
		{

		}
		
		#region Functions

		/// <summary>
		/// Clears the references.
		/// </summary>
		public void Clear()
		{
			// The availability flag is left as it is; only the next Set overwrites it.
			this.index = -1;
			this.combatantList = null;
			this.groupList = null;
		}

		#endregion

		#region Getter & Setter
		
		/// <summary>
		/// Gets the slot index.
		/// </summary>
		public int Index
		{
			get
			{
				return this.index;
			}
		}

		/// <summary>
		/// Gets a value indicating whether the shortcut is available.
		/// </summary>
		public bool IsAvailable
		{
			get
			{
				return this.isAvailable;
			}
		}

		/// <summary>
		/// Gets a combatant's shortcut list, null if the shortcut is from a group.
		/// </summary>
		public CombatantShortcutList CombatantShortcutList
		{
			get
			{
				return this.combatantList;
			}
		}

		/// <summary>
		/// Gets a group's shortcut list, null if the shortcut is from a combatant.
		/// </summary>
		public GroupShortcutList GroupShortcutList
		{
			get
			{
				return this.groupList;
			}
		}

		#endregion

		#region Shortcut Tooltip


		/// <summary>
		/// Sets the highlighted slot.
		/// </summary>
		public void SetHighlighted()
		{
			// At most one list is set at a time, since each Set clears the other, so the combatant
			// list is simply checked first.
			if (null != this.combatantList)
			{
				ORK.GUI.Tooltip.HighlightedSlot.Set(this.index, this.combatantList, this.isAvailable);
			}
			else if (null != this.groupList)
			{
				ORK.GUI.Tooltip.HighlightedSlot.Set(this.index, this.groupList, this.isAvailable);
			}
		}

		/// <summary>
		/// Sets the given values.
		/// </summary>
		public void Set(int index, CombatantShortcutList list, bool isAvailable)
		{
			this.index = index;
			this.combatantList = list;
			this.isAvailable = isAvailable;
			// Clearing the group list keeps the origin tied to a single list kind.
			this.groupList = null;
		}
		
		/// <summary>
		/// Checks whether this origin equals to the given values.
		/// </summary>
		public bool Is(int index, CombatantShortcutList list)
		{
			// Compares the list by reference, so only the very same list instance matches.
			return this.index == index && this.combatantList == list;
		}


		/// <summary>
		/// Sets the given values.
		/// </summary>
		public void Set(int index, GroupShortcutList list, bool isAvailable)
		{
			this.index = index;
			this.groupList = list;
			this.isAvailable = isAvailable;
			this.combatantList = null;
		}
		
		/// <summary>
		/// Checks whether this origin equals to the given values.
		/// </summary>
		public bool Is(int index, GroupShortcutList list)
		{
			return this.index == index && this.groupList == list;
		}

		
		#region Object, Equals
		
		/// <summary>
		/// Serves as a hash function for a particular type. 
		/// </summary>
		public override int GetHashCode()
		{
			// Availability is left out of the hash, matching Equals, which ignores it too.
			int hashCode = 17;
			hashCode = hashCode * 23 + index.GetHashCode();
			if (null != this.combatantList)
			{
				hashCode = hashCode * 23 + this.combatantList.GetHashCode();
			}
			else if (null != this.groupList)
			{
				hashCode = hashCode * 23 + this.groupList.GetHashCode();
			}
			return hashCode;
		}
		
		/// <summary>
		/// Determines whether the specified object is equal to this instance.
		/// </summary>
		/// <param name="obj">The object to compare with this instance.</param>
		public override bool Equals(object obj)
		{
			if(obj is ShortcutSlotOrigin)
			{
				ShortcutSlotOrigin origin = (ShortcutSlotOrigin) obj;
				// Two origins with the same index and lists but different availability count as
				// equal.
				return origin.index == index && origin.combatantList == combatantList && origin.groupList == groupList;
			}
			return false;
		}
		
		/// <summary>
		/// Equality operator implementation.
		/// </summary>
		public static bool operator==(ShortcutSlotOrigin p1, ShortcutSlotOrigin p2)
		{
			// Two null references are equal; a null and a non-null one are not.
			if(ReferenceEquals(null, p1))
				return ReferenceEquals(null, p2);
			if(ReferenceEquals(null, p2))
				return ReferenceEquals(null, p1);
			return (p1.index == p2.index && p1.combatantList == p2.combatantList && p1.groupList == p2.groupList);
		}
		
		/// <summary>
		/// <para>Inequality operator implementation.</para>
		/// </summary>
		public static bool operator!=(ShortcutSlotOrigin p1, ShortcutSlotOrigin p2)
		{
			if(ReferenceEquals(null, p1))
			{
				return !ReferenceEquals(null, p2);
			}
			if(ReferenceEquals(null, p2))
			{
				return !ReferenceEquals(null, p1);
			}
			// Gives the same result as the negated equality check on index and both lists.
			return (!(p1.index == p2.index && p1.combatantList == p2.combatantList) || !(p1.groupList == p2.groupList));
		}
		
		#endregion

		#endregion
	}
}
