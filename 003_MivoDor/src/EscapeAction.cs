using System.Collections.Generic;
using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// The action of escaping from battle, succeeding by the user's escape chance.
	/// </summary>
	public class EscapeAction : BaseAction
	{
		/// <summary>
		/// Creates the escape action of a combatant.
		/// </summary>
		/// <param name="user">The user.</param>
		public EscapeAction(Combatant user)
		{
			this.user = user;
			this.target = new List<Combatant>();
			this.target.Add(user);
			this.CheckActionAffiliation();
		}

		/// <summary>
		/// Checks if the action is of a type.
		/// </summary>
		/// <returns><c>true</c> for <c>Escape</c>.</returns>
		/// <param name="t">The type.</param>
		public override bool IsType(ActionType t)
		{
			return ActionType.Escape == t;
		}

		/// <summary>
		/// Gets the action cost of escaping in the running battle system.
		/// </summary>
		public override float ActionCost
		{
			get { return ORK.Battle.GetEscapeActionCost(this.user); }
		}

		/// <summary>
		/// Checks if the user can escape.
		/// </summary>
		/// <returns><c>true</c> if the user can escape.</returns>
		public override bool CanUse()
		{
			return this.ignoreCanUse ||
				(this.user != null && !this.user.Status.IsDead &&
				!this.user.Status.Effects.BlockEscape && ORK.Battle.CanEscape);
		}

		/// <summary>
		/// Shows the info text and gets the escape animation.
		/// </summary>
		protected override void ActionStartSetup()
		{
			if(ORK.BattleTexts.showInfo)
			{
				ORK.BattleTexts.escapeInfo.Show(this.user, "", null);
			}
			this.user.GetBattleAnimation(BattleAnimationType.Escape, ref this.events);
		}

		/// <summary>
		/// Rolls the escape chance; on success the user escapes.
		/// </summary>
		public override void Calculate(List<Combatant> ts, float damageFactor, bool animate,
			GameObject flyingTextTargetObject, ActionCalculationFinished notify)
		{
			ActionResults results = new ActionResults();
			if(ORK.Battle.CanEscape && ORK.GameSettings.CheckRandom(this.user.Status.GetEscapeChance()))
			{
				this.user.Battle.Escape();
			}
			else
			{
				results.miss++;
			}
			if(notify != null)
			{
				notify(results);
			}
		}

		/// <summary>
		/// Clears the user's last used ability.
		/// </summary>
		protected override void ActionEndSetup()
		{
			this.user.Abilities.LastAbilityID = -1;
		}
	}
}
