using System.Collections.Generic;

namespace MivoDor.UI
{
	/// <summary>
	/// A battle menu entry that only knows its type (defend, escape, end turn, grid commands).
	/// </summary>
	public class BaseBMItem : BMItem
	{
		/// <summary>
		/// The type of the entry.
		/// </summary>
		public BMItemType type;

		/// <summary>
		/// Creates an entry of a type.
		/// </summary>
		/// <param name="content">The button content.</param>
		/// <param name="type">The type.</param>
		public BaseBMItem(ChoiceContent content, BMItemType type)
		{
			this.content = content;
			this.type = type;
		}

		/// <summary>
		/// Sets the entry active when the command of its type can be used.
		/// </summary>
		/// <returns><c>true</c> if the active state changed.</returns>
		/// <param name="owner">The combatant using the battle menu.</param>
		public override bool ActiveCheck(Combatant owner)
		{
			bool active = this.content.Active;
			IShortcut shortcut = this.GetShortcut();
			if(shortcut != null)
			{
				this.content.Active = shortcut.CanUse(owner, true, true);
			}
			return active != this.content.Active;
		}

		/// <summary>
		/// Uses the command of the entry's type for the owner.
		/// </summary>
		/// <returns><c>true</c> if the command was used.</returns>
		/// <param name="owner">The combatant using the battle menu.</param>
		public override bool Accepted(Combatant owner)
		{
			IShortcut shortcut = this.GetShortcut();
			if(shortcut != null)
			{
				List<Combatant> targets = new List<Combatant>();
				targets.Add(owner);
				if(BMItemType.Defend == this.type || BMItemType.Escape == this.type)
				{
					if(shortcut.CanUse(owner, true, true))
					{
						owner.Battle.BattleMenu.AddAction(BMItemType.Defend == this.type ?
							(BaseAction)new DefendAction(owner) : new EscapeAction(owner));
						return true;
					}
					return false;
				}
				return shortcut.Use(owner, targets, true);
			}
			return false;
		}

		/// <summary>
		/// Gets the command shortcut of the entry's type.
		/// </summary>
		/// <returns>The shortcut, or <c>null</c>.</returns>
		public IShortcut GetShortcut()
		{
			if(BMItemType.Defend == this.type)
			{
				return new DefendShortcut();
			}
			else if(BMItemType.Escape == this.type)
			{
				return new EscapeShortcut();
			}
			else if(BMItemType.End == this.type)
			{
				return new NoneShortcut();
			}
			else if(BMItemType.GridMove == this.type)
			{
				return new GridMoveShortcut(ORK.BattleSystem.gridSettings.moveCommand);
			}
			else if(BMItemType.GridExamine == this.type)
			{
				return new GridExamineShortcut();
			}
			else if(BMItemType.GridOrientation == this.type)
			{
				return new GridOrientationShortcut(false);
			}
			return null;
		}
	}
}
