using System.Collections.Generic;
using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// The action of changing a battle group member with a member of the battle reserve.
	/// </summary>
	public class ChangeMemberAction : BaseAction
	{
		private Combatant newMember;

		/// <summary>
		/// Creates the action of a combatant being replaced by a reserve member.
		/// </summary>
		/// <param name="user">The combatant leaving the battle.</param>
		/// <param name="newMember">The reserve member joining the battle.</param>
		public ChangeMemberAction(Combatant user, Combatant newMember)
		{
			this.user = user;
			this.newMember = newMember;
			this.target = new List<Combatant>();
			this.target.Add(newMember);
			this.CheckActionAffiliation();
		}

		/// <summary>
		/// Checks if the action is of a type.
		/// </summary>
		/// <returns><c>true</c> for <c>ChangeMember</c>.</returns>
		/// <param name="t">The type.</param>
		public override bool IsType(ActionType t)
		{
			return ActionType.ChangeMember == t;
		}

		/// <summary>
		/// Gets the action cost of changing members.
		/// </summary>
		public override float ActionCost
		{
			get { return ORK.Battle.GetChangeMemberActionCost(this.user); }
		}

		/// <summary>
		/// Checks if the members can change.
		/// </summary>
		/// <returns><c>true</c> if the members can change.</returns>
		public override bool CanUse()
		{
			return this.ignoreCanUse ||
				(this.user != null && this.newMember != null && !this.newMember.Status.IsDead &&
				this.user.Group.CanChangeBattle(this.user, this.newMember));
		}

		/// <summary>
		/// Gets the change member animation.
		/// </summary>
		protected override void ActionStartSetup()
		{
			this.user.GetBattleAnimation(BattleAnimationType.ChangeMember, ref this.events);
		}

		/// <summary>
		/// The reserve member takes the user's place in the battle.
		/// </summary>
		public override void Calculate(List<Combatant> ts, float damageFactor, bool animate,
			GameObject flyingTextTargetObject, ActionCalculationFinished notify)
		{
			if(this.user.Group.ChangeBattle(this.user, this.newMember))
			{
				ORK.Battle.Join(this.newMember);
				ORK.Battle.RemoveCombatant(this.user);
			}
			if(notify != null)
			{
				notify(null);
			}
		}

		/// <summary>
		/// Nothing to do after changing.
		/// </summary>
		protected override void ActionEndSetup()
		{
		}
	}
}
