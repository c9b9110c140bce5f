using System.Collections.Generic;

namespace MivoDor
{
	/// <summary>
	/// Active time battles: each combatant's timebar fills over time; at the menu border it
	/// chooses an action, at the action border the action is used.
	/// </summary>
	public class ActiveTimeBattle : BaseBattleSystem
	{
		/// <summary>
		/// The maximum timebar value.
		/// </summary>
		[ORKEditorHelp("Max Timebar", "The maximum value of the timebar.", "")]
		public float maxTimebar = 1000;

		/// <summary>
		/// The timebar value at which an action is used.
		/// </summary>
		[ORKEditorHelp("Action Border", "The timebar value at which a combatant uses its action.", "")]
		public float actionBorder = 1000;

		/// <summary>
		/// The timebar value at which a combatant chooses its action.
		/// </summary>
		[ORKEditorHelp("Menu Border", "The timebar value at which a combatant chooses its action.", "")]
		public float menuBorder = 1000;

		/// <summary>
		/// The timebar filled per second.
		/// </summary>
		[ORKEditorHelp("Timebar Speed", "The timebar value filled per second.", "")]
		public float timebarSpeed = 250;

		/// <summary>
		/// Items use up the whole timebar.
		/// </summary>
		[ORKEditorHelp("Item End Turn", "Using an item uses up the whole timebar.", "")]
		public bool itemEndTurn = true;

		/// <summary>
		/// The timebar an item uses.
		/// </summary>
		[ORKEditorLayout("itemEndTurn", false, endCheckGroup = true)]
		public float itemTimebarUse = 1000;

		/// <summary>
		/// Called when timebars change (HUDs).
		/// </summary>
		public event Notify UpdateHUD;

		private List<Combatant> choosing = new List<Combatant>();

		/// <summary>
		/// Creates the settings.
		/// </summary>
		public ActiveTimeBattle()
		{
		}

		/// <summary>
		/// Gets the action cost of defending: the whole timebar.
		/// </summary>
		/// <returns>The cost.</returns>
		/// <param name="user">The combatant.</param>
		public override float GetDefendActionCost(Combatant user)
		{
			return this.actionBorder;
		}

		/// <summary>
		/// Gets the action cost of escaping: the whole timebar.
		/// </summary>
		/// <returns>The cost.</returns>
		/// <param name="user">The combatant.</param>
		public override float GetEscapeActionCost(Combatant user)
		{
			return this.actionBorder;
		}

		/// <summary>
		/// Gets the action cost of doing nothing: the whole timebar.
		/// </summary>
		/// <returns>The cost.</returns>
		/// <param name="user">The combatant.</param>
		public override float GetNoneActionCost(Combatant user)
		{
			return this.actionBorder;
		}

		/// <summary>
		/// Starts the battle with empty timebars.
		/// </summary>
		/// <param name="combatants">The combatants.</param>
		public override void StartBattle(List<Combatant> combatants)
		{
			base.StartBattle(combatants);
			this.choosing.Clear();
			for(int i = 0; i < this.order.Count; i++)
			{
				this.order[i].Battle.ActionBar = 0;
				this.order[i].Battle.UsedActionBar = 0;
			}
		}

		/// <summary>
		/// A new combatant starts with an empty timebar.
		/// </summary>
		/// <param name="combatant">The combatant.</param>
		public override void CombatantJoined(Combatant combatant)
		{
			base.CombatantJoined(combatant);
			combatant.Battle.ActionBar = 0;
			combatant.Battle.UsedActionBar = 0;
		}

		/// <summary>
		/// The chosen action waits for the action border.
		/// </summary>
		/// <param name="action">The action.</param>
		public override void ActionAdded(BaseAction action)
		{
			this.choosing.Remove(action.User);
		}

		/// <summary>
		/// A combatant didn't choose: its timebar is used up.
		/// </summary>
		/// <param name="combatant">The combatant.</param>
		public override void ActionSkipped(Combatant combatant)
		{
			this.choosing.Remove(combatant);
			combatant.Battle.ActionBar = 0;
			combatant.Battle.UsedActionBar = 0;
			combatant.Battle.TurnEnd();
		}

		/// <summary>
		/// The action uses timebar.
		/// </summary>
		/// <param name="action">The action.</param>
		public override void ActionFinished(BaseAction action)
		{
			Combatant user = action.User;
			if(user != null)
			{
				user.Battle.ActionBar -= action.ActionCost > 0 ? action.ActionCost : this.actionBorder;
				if(user.Battle.ActionBar < 0)
				{
					user.Battle.ActionBar = 0;
				}
				user.Battle.UsedActionBar = 0;
				user.Battle.TurnEnd();
			}
		}

		/// <summary>
		/// Fills the timebars, lets combatants choose and performs actions.
		/// </summary>
		/// <param name="t">The passed time.</param>
		public override void Tick(float t)
		{
			if(ORK.Battle.PerformingAction == null && ORK.Battle.HasActions())
			{
				ORK.Battle.PerformNextAction();
				return;
			}
			if(ORK.Battle.PerformingAction != null || ORK.Battle.MenuActive)
			{
				return;
			}
			for(int i = 0; i < this.order.Count; i++)
			{
				Combatant c = this.order[i];
				if(this.CanAct(c) && !this.choosing.Contains(c) &&
					CombatantActions.ActionStateType.None == c.Actions.ActionState)
				{
					c.Battle.ActionBar += this.timebarSpeed * t;
					if(c.Battle.ActionBar > this.maxTimebar)
					{
						c.Battle.ActionBar = this.maxTimebar;
					}
					if(c.Battle.ActionBar >= this.menuBorder)
					{
						this.choosing.Add(c);
						c.Battle.TurnStart(() => c.Actions.ChooseAccess(true, true));
					}
				}
			}
			if(this.UpdateHUD != null)
			{
				this.UpdateHUD();
			}
		}

		/// <summary>
		/// Clears the choosing combatants.
		/// </summary>
		public override void EndBattle()
		{
			base.EndBattle();
			this.choosing.Clear();
		}
	}
}
