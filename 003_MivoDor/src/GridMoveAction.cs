using System.Collections.Generic;
using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// The action of moving along a path on the battle grid.
	/// </summary>
	public class GridMoveAction : BaseAction
	{
		private GridMoveShortcut shortcut;

		/// <summary>
		/// Creates the grid move of a combatant.
		/// </summary>
		/// <param name="user">The combatant.</param>
		/// <param name="path">The path.</param>
		/// <param name="shortcut">The grid move shortcut, or <c>null</c>.</param>
		public GridMoveAction(Combatant user, GridPath path, GridMoveShortcut shortcut)
		{
			this.user = user;
			this.GridPath = path;
			this.shortcut = shortcut;
			this.target = new List<Combatant>();
			this.target.Add(user);
			this.CheckActionAffiliation();
		}

		/// <summary>
		/// Checks if the action is of a type.
		/// </summary>
		/// <returns><c>true</c> for <c>GridMove</c>.</returns>
		/// <param name="t">The type.</param>
		public override bool IsType(ActionType t)
		{
			return ActionType.GridMove == t;
		}

		/// <summary>
		/// Gets the grid move shortcut.
		/// </summary>
		public override IShortcut Shortcut
		{
			get { return this.shortcut; }
		}

		/// <summary>
		/// Gets the action cost of a grid move.
		/// </summary>
		public override float ActionCost
		{
			get { return ORK.Battle.GetGridMoveActionCost(this.user); }
		}

		/// <summary>
		/// Checks if the combatant can move along the path.
		/// </summary>
		/// <returns><c>true</c> if it can move.</returns>
		public override bool CanUse()
		{
			return this.ignoreCanUse ||
				(this.user != null && !this.user.Status.IsDead && this.GridPath != null &&
				this.GridPath.CheckValidStart() && this.user.Grid.CanMove);
		}

		/// <summary>
		/// Gets the grid move animation.
		/// </summary>
		protected override void ActionStartSetup()
		{
			this.user.GetBattleAnimation(BattleAnimationType.GridMove, ref this.events);
		}

		/// <summary>
		/// Moves the combatant to the end of the path and uses up its move range.
		/// </summary>
		public override void Calculate(List<Combatant> ts, float damageFactor, bool animate,
			GameObject flyingTextTargetObject, ActionCalculationFinished notify)
		{
			if(this.GridPath != null)
			{
				this.GridPath.ConsumeMoveCost();
				MoveAlongPath();
			}
			if(notify != null)
			{
				notify(null);
			}
		}

		private void MoveAlongPath()
		{
			MivoDor.Behaviours.BattleGridCellComponent last = this.GridPath.GetLastPathCell(false);
			this.GridPath.End();
			if(last != null && this.user.GameObject != null && this.user.Grid.Cell == last)
			{
				this.user.GameObject.transform.position = last.transform.position;
			}
		}

		/// <summary>
		/// The path ends when the action ends.
		/// </summary>
		protected override void ActionEndSetup()
		{
			if(this.GridPath != null)
			{
				this.GridPath.End();
			}
		}
	}
}
