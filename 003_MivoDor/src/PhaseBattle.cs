using System.Collections.Generic;

namespace MivoDor
{
	/// <summary>
	/// Phase battles: the player group and the enemies take turns as a whole; in its phase each
	/// combatant of the side uses its actions.
	/// </summary>
	public class PhaseBattle : BaseBattleSystem
	{
		/// <summary>
		/// The actions per turn settings.
		/// </summary>
		[ORKEditorInfo("Actions Per Turn", "Define how many actions a combatant can use in a phase.", "", endFoldout = true)]
		public ActionsPerTurnSettings actionsPerTurn = new ActionsPerTurnSettings();

		private bool playerPhase = true;

		private List<Combatant> phaseCombatants = new List<Combatant>();

		private List<Combatant> phaseTurn = new List<Combatant>();

		private Combatant selecting;

		private bool advance = false;

		private bool endPhase = false;

		/// <summary>
		/// Creates the settings.
		/// </summary>
		public PhaseBattle()
		{
		}

		/// <summary>
		/// Gets the action time of a combatant's turn from the actions per turn settings.
		/// </summary>
		/// <returns>The action time, 0 if the turn has no action time.</returns>
		/// <param name="user">The combatant.</param>
		public override float GetActionTime(Combatant user)
		{
			return this.actionsPerTurn.GetActionTime(user);
		}

		/// <summary>
		/// Starts the battle with the player group's phase.
		/// </summary>
		/// <param name="combatants">The combatants.</param>
		public override void StartBattle(List<Combatant> combatants)
		{
			base.StartBattle(combatants);
			ORK.Battle.Turn = 1;
			this.StartPhase(true);
		}

		private void StartPhase(bool player)
		{
			for(int i = 0; i < this.phaseTurn.Count; i++)
			{
				this.phaseTurn[i].Battle.TurnEnd();
			}
			this.phaseTurn.Clear();
			this.playerPhase = player;
			this.endPhase = false;
			this.selecting = null;
			this.phaseCombatants.Clear();
			for(int i = 0; i < this.order.Count; i++)
			{
				if(this.CanAct(this.order[i]) && this.IsPlayerSide(this.order[i]) == player)
				{
					this.order[i].Battle.ActionBar = this.actionsPerTurn.GetActionsPerTurn(this.order[i]);
					this.order[i].Battle.UsedActionBar = 0;
					this.order[i].Battle.Defending = false;
					this.phaseCombatants.Add(this.order[i]);
					this.phaseTurn.Add(this.order[i]);
				}
			}
			List<Combatant> starting = new List<Combatant>(this.phaseTurn);
			for(int i = 0; i < starting.Count; i++)
			{
				starting[i].Battle.TurnStart(null);
			}
			this.advance = true;
		}

		private bool IsPlayerSide(Combatant combatant)
		{
			return combatant.Group == ORK.Game.ActiveGroup || !combatant.IsEnemy(ORK.Game.ActiveGroup.Leader);
		}

		/// <summary>
		/// Selects the combatant of the player group that chooses next.
		/// </summary>
		/// <returns><c>true</c> if the combatant was selected.</returns>
		/// <param name="combatant">The combatant.</param>
		public bool CombatantClicked(Combatant combatant)
		{
			if(this.playerPhase && this.phaseCombatants.Contains(combatant) &&
				combatant != this.selecting && this.CanAct(combatant))
			{
				if(this.selecting != null)
				{
					this.selecting.Battle.EndBattleMenu(false);
				}
				this.selecting = combatant;
				combatant.Actions.ChooseAccess(true, true);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Removes a combatant from the battle order and the phase.
		/// </summary>
		/// <param name="combatant">The combatant.</param>
		public override void RemoveFromOrder(Combatant combatant)
		{
			base.RemoveFromOrder(combatant);
			this.phaseCombatants.Remove(combatant);
			if(this.selecting == combatant)
			{
				this.selecting = null;
				this.advance = true;
			}
		}

		/// <summary>
		/// The action is performed when no other action is performed.
		/// </summary>
		/// <param name="action">The action.</param>
		public override void ActionAdded(BaseAction action)
		{
			if(action.endPhaseFlag)
			{
				this.endPhase = true;
			}
		}

		/// <summary>
		/// The combatant is done for this phase.
		/// </summary>
		/// <param name="combatant">The combatant.</param>
		public override void ActionSkipped(Combatant combatant)
		{
			this.phaseCombatants.Remove(combatant);
			if(this.selecting == combatant)
			{
				this.selecting = null;
			}
			this.advance = true;
		}

		/// <summary>
		/// The action used action points: the combatant chooses again or is done for the phase.
		/// </summary>
		/// <param name="action">The action.</param>
		public override void ActionFinished(BaseAction action)
		{
			Combatant user = action.User;
			if(user != null)
			{
				user.Battle.UsedActionBar += action.ActionCost;
				if(!this.CanAct(user) || user.Battle.UsedActionBar >= user.Battle.ActionBar)
				{
					this.phaseCombatants.Remove(user);
				}
				if(this.selecting == user)
				{
					this.selecting = null;
				}
			}
			this.advance = true;
		}

		/// <summary>
		/// Performs queued actions, lets the next combatant choose and changes phases.
		/// </summary>
		/// <param name="t">The passed time.</param>
		public override void Tick(float t)
		{
			if(ORK.Battle.PerformingAction != null)
			{
				return;
			}
			if(ORK.Battle.HasActions())
			{
				ORK.Battle.PerformNextAction();
			}
			else if(this.advance)
			{
				this.advance = false;
				if(ORK.Battle.CheckBattleEnd())
				{
					return;
				}
				for(int i = 0; i < this.phaseCombatants.Count; i++)
				{
					if(!this.CanAct(this.phaseCombatants[i]))
					{
						this.phaseCombatants.RemoveAt(i--);
					}
				}
				if(this.endPhase || this.phaseCombatants.Count == 0)
				{
					if(!this.playerPhase)
					{
						ORK.Battle.Turn++;
					}
					this.StartPhase(!this.playerPhase);
				}
				else if(this.selecting == null)
				{
					this.selecting = this.phaseCombatants[0];
					this.selecting.Actions.ChooseAccess(true, true);
				}
			}
		}

		/// <summary>
		/// Clears the phase.
		/// </summary>
		public override void EndBattle()
		{
			base.EndBattle();
			this.phaseCombatants.Clear();
			this.phaseTurn.Clear();
			this.selecting = null;
			this.advance = false;
		}
	}
}
