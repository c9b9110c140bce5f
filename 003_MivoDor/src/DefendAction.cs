using System.Collections.Generic;
using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// The action of defending: the user defends until its next turn.
	/// </summary>
	public class DefendAction : BaseAction
	{
		/// <summary>
		/// Creates the defend action of a combatant.
		/// </summary>
		/// <param name="user">The user.</param>
		public DefendAction(Combatant user)
		{
			this.user = user;
			this.target = new List<Combatant>();
			this.target.Add(user);
			this.CheckActionAffiliation();
		}

		/// <summary>
		/// Checks if the action is of a type.
		/// </summary>
		/// <returns><c>true</c> for <c>Defend</c>.</returns>
		/// <param name="t">The type.</param>
		public override bool IsType(ActionType t)
		{
			return ActionType.Defend == t;
		}

		/// <summary>
		/// Gets the action cost of defending in the running battle system.
		/// </summary>
		public override float ActionCost
		{
			get { return ORK.Battle.GetDefendActionCost(this.user); }
		}

		/// <summary>
		/// Checks if the user can defend.
		/// </summary>
		/// <returns><c>true</c> if the user can defend.</returns>
		public override bool CanUse()
		{
			return this.ignoreCanUse ||
				(this.user != null && !this.user.Status.IsDead && !this.user.Status.Effects.BlockDefend);
		}

		/// <summary>
		/// Shows the info text and gets the defend animation.
		/// </summary>
		protected override void ActionStartSetup()
		{
			if(ORK.BattleTexts.showInfo)
			{
				ORK.BattleTexts.defendInfo.Show(this.user, "", null);
			}
			this.user.GetBattleAnimation(BattleAnimationType.Defend, ref this.events);
		}

		/// <summary>
		/// The user defends.
		/// </summary>
		public override void Calculate(List<Combatant> ts, float damageFactor, bool animate,
			GameObject flyingTextTargetObject, ActionCalculationFinished notify)
		{
			this.user.Battle.Defending = true;
			if(notify != null)
			{
				notify(null);
			}
		}

		/// <summary>
		/// The user defends (also when its battle events didn't calculate the action).
		/// </summary>
		protected override void ActionEndSetup()
		{
			this.user.Battle.Defending = true;
		}
	}
}
