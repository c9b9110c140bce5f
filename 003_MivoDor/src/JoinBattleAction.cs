using System.Collections.Generic;

namespace MivoDor
{
	/// <summary>
	/// Join battle action.
	/// </summary>
	public class JoinBattleAction : BaseAction
	{
		public JoinBattleAction(Combatant user)
		{
			this.user = user;
			// The user is the only target, because joining affects only the joining combatant.
			this.target = new List<Combatant>();
			this.target.Add(user);
			
			// Runs after user and target are set, since affiliation is derived from them.
			this.CheckActionAffiliation();
		}
		
		public override bool IsType(ActionType t)
		{
			return ActionType.Join == t;
		}
		
		/// <summary>
		/// Called when action is added.
		/// </summary>
		public override void ActionAdded()
		{
			if(ORK.ConsoleSettings.displayActions)
			{
				if(this.user.Setting.ownConsoleAddJoinBattle)
				{
					this.user.Setting.consoleAddJoinBattle.Print(this.user);
				}
				else
				{
					ORK.ConsoleSettings.actionAddJoinBattle.Print(this.user);
				}
			}
		}
		
		/// <summary>
		/// Executes the start setup.
		/// </summary>
		protected override void ActionStartSetup()
		{
			if(ORK.BattleTexts.showInfo)
			{
				// No extra text or target object is passed; the info shows only the user.
				ORK.BattleTexts.joinBattleInfo.Show(this.user, "", null);
			}
			
			if(ORK.ConsoleSettings.displayActions)
			{
				if(this.user.Setting.ownConsoleJoinBattle)
				{
					this.user.Setting.consoleJoinBattle.Print(this.user);
				}
				else
				{
					ORK.ConsoleSettings.actionJoinBattle.Print(this.user);
				}
			}
			
			// Fills this.events with the user's join animation, which is then played by the
			// action.
			this.user.GetBattleAnimation(BattleAnimationType.JoinBattle, ref this.events);
		}
		
		/// <summary>
		/// Calculate the specified ts and damageFactor.
		/// </summary>
		/// <param name="t">Target.</param>
		/// <param name="damageFactor">Damage factor.</param>
		/// <param name="animate">If set to <c>true</c> animate.</param>
		/// <param name="flyingTextTargetObject">Unity game object for ORKFlyingText.</param>
		/// <param name="notify">Notify.</param>
		public override void Calculate(List<Combatant> ts, float damageFactor, bool animate, UnityEngine.GameObject flyingTextTargetObject, ActionCalculationFinished notify)
		{
			// There is nothing to calculate, but the callback is still invoked with null so that
			// the caller's sequence can continue.
			if(notify != null)
			{
				notify(null);
			}
		}
		
		/// <summary>
		/// Executes the end setup.
		/// </summary>
		protected override void ActionEndSetup()
		{
		
		}
	}
}
