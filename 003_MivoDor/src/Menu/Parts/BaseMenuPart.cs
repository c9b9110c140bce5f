using UnityEngine;

namespace MivoDor.Menu.Parts
{
	/// <summary>
	/// A part of a menu screen, e.g. a button list, an inventory or the status of a combatant.
	/// The screen shows, refreshes and closes its parts.
	/// </summary>
	public abstract class BaseMenuPart : BaseData
	{
		/// <summary>
		/// The type IDs set by a manager part, <c>null</c> if the part's own types are used.
		/// </summary>
		protected int[] overrideTypeID = null;

		/// <summary>
		/// The default action set by a manager part, <c>null</c> if the part's own action is used.
		/// </summary>
		protected MenuActionSetting overrideDefaultAction = null;

		/// <summary>
		/// Returns to the manager part after using the overridden default action.
		/// </summary>
		protected bool overrideBackAfterUse = false;

		/// <summary>
		/// The manager part that set the overrides.
		/// </summary>
		protected BaseMenuPart overrideOrigin = null;

		/// <summary>
		/// The menu screen showing the part.
		/// </summary>
		protected MenuScreen screen;

		/// <summary>
		/// The part is refreshed in the next tick of its screen.
		/// </summary>
		protected bool markRefresh = false;

		/// <summary>
		/// Gets the menu screen showing the part.
		/// </summary>
		public MenuScreen Screen
		{
			get
			{
				return this.screen;
			}
		}

		/// <summary>
		/// Gets whether the part is marked for a refresh.
		/// </summary>
		public bool RefreshMarked
		{
			get
			{
				return this.markRefresh;
			}
		}

		/// <summary>
		/// Marks the part for a refresh in the next tick of its screen.
		/// </summary>
		public void MarkRefresh()
		{
			this.markRefresh = true;
		}

		/// <summary>
		/// Gets the data type of the types the part lists, e.g. item types.
		/// </summary>
		public virtual ORKDataType TypeDataType
		{
			get
			{
				return ORKDataType.None;
			}
		}

		/// <summary>
		/// Gets whether the part takes input, e.g. is a list of choices.
		/// </summary>
		public virtual bool Controlable
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Gets whether the part is opened.
		/// </summary>
		public abstract bool IsOpened
		{
			get;
		}

		/// <summary>
		/// Gets whether the part is closed.
		/// </summary>
		public abstract bool IsClosed
		{
			get;
		}

		/// <summary>
		/// Whether a box of the part has the focus.
		/// </summary>
		/// <returns><c>true</c> if focused.</returns>
		public abstract bool IsFocused();

		/// <summary>
		/// Shows the part in a menu screen.
		/// </summary>
		/// <param name="screen">The menu screen.</param>
		public abstract void Show(MenuScreen screen);

		/// <summary>
		/// Shows the part again, e.g. after the data it displays changed.
		/// </summary>
		public abstract void Refresh();

		/// <summary>
		/// Called when the user of the screen changed.
		/// </summary>
		/// <param name="old">The previous user.</param>
		public abstract void ChangeCombatant(Combatant old);

		/// <summary>
		/// Closes the part.
		/// </summary>
		/// <param name="closeImmediately">Close the boxes without their closing animation.</param>
		public abstract void Close(bool closeImmediately);

		/// <summary>
		/// Focuses the part when the screen opens.
		/// </summary>
		/// <returns><c>true</c> if the part took the focus.</returns>
		public virtual bool FocusFirst()
		{
			return false;
		}

		/// <summary>
		/// Shows the description of the selected choice when the screen opens.
		/// </summary>
		/// <returns><c>true</c> if a description was shown.</returns>
		public virtual bool ShowFirstDescription()
		{
			return false;
		}

		/// <summary>
		/// Resets the selection of the part to the first choice.
		/// </summary>
		public virtual void ResetSelection()
		{
		}

		/// <summary>
		/// Called when a combatant selection started by the part closed.
		/// </summary>
		/// <param name="canceled">The selection was canceled.</param>
		public virtual void CombatantChoiceClosed(bool canceled)
		{
			this.Refresh();
		}

		/// <summary>
		/// Called when a sub menu opened by the part closed.
		/// </summary>
		/// <param name="canceled">The sub menu was canceled.</param>
		public virtual void SubMenuClosed(bool canceled)
		{
			this.Refresh();
		}

		/// <summary>
		/// Removes the overrides set by a manager part.
		/// </summary>
		/// <param name="refresh">The part is refreshed if overrides were removed.</param>
		public virtual void ClearOverrides(bool refresh)
		{
			bool changed = this.overrideTypeID != null || this.overrideDefaultAction != null;
			this.overrideTypeID = null;
			this.overrideDefaultAction = null;
			this.overrideBackAfterUse = false;
			this.overrideOrigin = null;
			if(refresh && changed)
			{
				this.MarkRefresh();
			}
		}

		/// <summary>
		/// Sets the types (e.g. item types) the part displays, called by a manager part.
		/// </summary>
		/// <param name="origin">The manager part.</param>
		/// <param name="typeID">The type IDs.</param>
		/// <param name="isAccepted">The manager's button was accepted (not only selected).</param>
		public virtual void SetOverrideType(BaseMenuPart origin, int[] typeID, bool isAccepted)
		{
			this.overrideOrigin = origin;
			this.overrideTypeID = typeID;
			this.MarkRefresh();
		}

		/// <summary>
		/// Sets the default action used by the part, called by a manager part.
		/// </summary>
		/// <param name="origin">The manager part.</param>
		/// <param name="backAfterUse">Return to the manager part after using the action.</param>
		/// <param name="defaultAction">The default action.</param>
		/// <param name="isAccepted">The manager's button was accepted (not only selected).</param>
		public virtual void SetOverrideDefaultAction(BaseMenuPart origin, bool backAfterUse,
			MenuActionSetting defaultAction, bool isAccepted)
		{
			this.overrideOrigin = origin;
			this.overrideBackAfterUse = backAfterUse;
			this.overrideDefaultAction = defaultAction;
			this.MarkRefresh();
		}
	}
}
