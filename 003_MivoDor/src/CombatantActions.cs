using System.Collections.Generic;

namespace MivoDor
{
	/// <summary>
	/// The actions of a combatant: choosing, casting and performing them, and its action combos.
	/// </summary>
	public class CombatantActions
	{
		/// <summary>
		/// What the combatant is doing with its actions.
		/// </summary>
		public enum ActionStateType { None, Choosing, Casting, InAction }

		private Combatant owner;

		private ActionStateType actionState = ActionStateType.None;

		private List<BaseAction> nextActions = new List<BaseAction>();

		private BaseAction current;

		private BaseAction casting;

		private float castTime = 0;

		private float castTimeMax = 0;

		private bool selectingCellHighlight = false;

		private List<int> actionCombos = new List<int>();

		/// <summary>
		/// Blocks the combatant from using actions.
		/// </summary>
		public bool BlockActionUse = false;

		/// <summary>
		/// Creates the actions of a combatant.
		/// </summary>
		/// <param name="owner">The combatant.</param>
		public CombatantActions(Combatant owner)
		{
			this.owner = owner;
		}

		/// <summary>
		/// Gets or sets what the combatant is doing with its actions.
		/// </summary>
		public ActionStateType ActionState
		{
			get { return this.actionState; }
			set { this.actionState = value; }
		}

		/// <summary>
		/// Gets the action the combatant is performing.
		/// </summary>
		public BaseAction Current
		{
			get { return this.current; }
		}

		/// <summary>
		/// Gets if the combatant is casting an action.
		/// </summary>
		public bool IsCasting
		{
			get { return this.casting != null; }
		}

		/// <summary>
		/// Gets the time the current cast has run.
		/// </summary>
		public float CastTime
		{
			get { return this.castTime; }
		}

		/// <summary>
		/// Gets the time the current cast needs.
		/// </summary>
		public float CastTimeMax
		{
			get { return this.castTimeMax; }
		}

		/// <summary>
		/// Gets if the combatant's cell highlight is the selecting highlight.
		/// </summary>
		public bool IsSelectingCellHighlight
		{
			get { return this.selectingCellHighlight; }
		}

		/// <summary>
		/// Sets if the combatant's cell highlight is the selecting highlight.
		/// </summary>
		/// <param name="selecting">Selecting or not.</param>
		public void SelectingGridHighlight(bool selecting)
		{
			this.selectingCellHighlight = selecting;
		}

		/// <summary>
		/// Gets the action the combatant is casting.
		/// </summary>
		/// <returns>The casting action, or <c>null</c>.</returns>
		public BaseAction GetCastingAction()
		{
			return this.casting;
		}


		/************************************************************************************************
		============================================ Choosing ============================================
		************************************************************************************************/

		/// <summary>
		/// The combatant chooses its next action: a queued action is used, the player chooses in
		/// the battle menu, else the AI chooses.
		/// </summary>
		/// <param name="showMenu">The battle menu is shown to a player controlled combatant.</param>
		/// <param name="allowAI">The AI may choose for the combatant.</param>
		public void ChooseAccess(bool showMenu, bool allowAI)
		{
			if(this.owner.Status.IsDead || this.BlockActionUse)
			{
				return;
			}
			if(this.nextActions.Count > 0)
			{
				BaseAction action = this.nextActions[0];
				this.nextActions.RemoveAt(0);
				this.AddAccess(action);
			}
			else if(this.owner.IsPlayerControlled() && !this.owner.IsAIControlled())
			{
				if(ORK.Battle.IsBattleRunning() && this.owner.Battle.InBattle)
				{
					ORK.Battle.AddMenuUser(this.owner);
				}
				if(showMenu && this.owner.Battle.BattleMenu != null)
				{
					this.owner.Battle.BattleMenu.Show(true);
				}
			}
			else if(allowAI)
			{
				this.actionState = ActionStateType.Choosing;
				if(!ORK.Battle.ChooseAIAction(this.owner))
				{
					this.actionState = ActionStateType.None;
					ORK.Battle.ActionSkipped(this.owner);
				}
			}
		}

		/// <summary>
		/// Adds an action of the combatant: in a running battle the battle performs it when it's
		/// the combatant's turn, else it's performed at once.
		/// </summary>
		/// <param name="action">The action.</param>
		/// <param name="first">The battle performs the action before other queued actions.</param>
		public void AddAccess(BaseAction action, bool first = false)
		{
			if(action == null)
			{
				return;
			}
			if(this.owner.Battle.BattleMenu != null && this.owner.Battle.BattleMenu.IsOpen)
			{
				this.owner.Battle.EndBattleMenu(false);
			}
			action.ActionAdded();
			this.actionState = ActionStateType.None;
			if(ORK.Battle.IsBattleRunning() && this.owner.Battle.InBattle)
			{
				ORK.Battle.AddAction(action, first);
			}
			else
			{
				this.Perform(action, null);
			}
		}

		/// <summary>
		/// Queues an action that the combatant uses when it chooses its next action.
		/// </summary>
		/// <param name="action">The action.</param>
		/// <param name="change">Adds, replaces the queue or adds first.</param>
		public void AddNextAction(BaseAction action, NextBattleActionChange change)
		{
			if(action != null)
			{
				if(NextBattleActionChange.Set == change)
				{
					this.nextActions.Clear();
					this.nextActions.Add(action);
				}
				else if(NextBattleActionChange.First == change)
				{
					this.nextActions.Insert(0, action);
				}
				else
				{
					this.nextActions.Add(action);
				}
			}
		}

		/// <summary>
		/// Performs an action of the combatant.
		/// </summary>
		/// <param name="action">The action.</param>
		/// <param name="finished">Called when the action finished.</param>
		public void Perform(BaseAction action, Notify finished)
		{
			this.current = action;
			this.actionState = ActionStateType.InAction;
			action.Finished += () =>
			{
				if(this.current == action)
				{
					this.current = null;
					this.PlayerActionsBlock(-1);
					this.actionState = ActionStateType.None;
				}
				if(finished != null)
				{
					finished();
				}
			};
			ICastTime castTime = action.Shortcut as ICastTime;
			float time = castTime != null ? castTime.GetCastTime(this.owner) : 0;
			if(time > 0)
			{
				castTime.PlayCastAudio(this.owner);
				this.StartCast(action, time);
			}
			else
			{
				this.PlayerActionsBlock(1);
				action.PerformAction();
			}
		}

		// while the player is in action, the battle blocks the player's actions
		private void PlayerActionsBlock(int change)
		{
			if(ActionStateType.InAction == this.actionState && this.owner == ORK.Game.ActiveGroup.Leader)
			{
				ORK.Battle.DoPlayerActionsBlock(change);
			}
		}

		/// <summary>
		/// Starts casting an action that is performed when the cast time is over.
		/// </summary>
		/// <param name="action">The action.</param>
		/// <param name="time">The cast time.</param>
		public void StartCast(BaseAction action, float time)
		{
			this.casting = action;
			this.castTime = 0;
			this.castTimeMax = time;
			this.actionState = ActionStateType.Casting;
		}

		/// <summary>
		/// Lets the cast time run; the cast action is performed when the cast time is over.
		/// </summary>
		/// <returns>The cast action when the cast is finished, else <c>null</c>.</returns>
		/// <param name="t">The passed time.</param>
		public BaseAction TickCast(float t)
		{
			if(this.casting != null)
			{
				this.castTime += t;
				this.owner.UI.MarkChange();
				if(this.castTime >= this.castTimeMax)
				{
					BaseAction action = this.casting;
					this.casting = null;
					this.actionState = ActionStateType.InAction;
					this.PlayerActionsBlock(1);
					action.PerformAction();
					return action;
				}
			}
			return null;
		}

		/// <summary>
		/// Cancels the current cast if its action can be cancelled; the action ends unperformed.
		/// </summary>
		public void CancelCast()
		{
			ICastTime castTime = this.casting != null ? this.casting.Shortcut as ICastTime : null;
			if(castTime != null && castTime.CastTimeSettings != null && castTime.CastTimeSettings.cancelable)
			{
				BaseAction action = this.casting;
				this.casting = null;
				this.castTime = 0;
				this.castTimeMax = 0;
				this.owner.UI.MarkChange();
				action.EndAction();
			}
		}

		/// <summary>
		/// Clears the actions (e.g. when the battle ends).
		/// </summary>
		public void Clear()
		{
			this.nextActions.Clear();
			this.casting = null;
			this.current = null;
			this.castTime = 0;
			this.castTimeMax = 0;
			this.actionState = ActionStateType.None;
			this.selectingCellHighlight = false;
		}


		/************************************************************************************************
		============================================ Action combos =======================================
		************************************************************************************************/

		/// <summary>
		/// Adds an action combo to the combatant.
		/// </summary>
		/// <param name="comboID">The action combo ID.</param>
		public void AddActionCombo(int comboID)
		{
			if(!this.actionCombos.Contains(comboID))
			{
				this.actionCombos.Add(comboID);
			}
		}

		/// <summary>
		/// Removes an action combo from the combatant.
		/// </summary>
		/// <param name="comboID">The action combo ID.</param>
		public void RemoveActionCombo(int comboID)
		{
			this.actionCombos.Remove(comboID);
		}

		/// <summary>
		/// Checks if the combatant has an action combo.
		/// </summary>
		/// <returns><c>true</c> if the combatant has the combo.</returns>
		/// <param name="comboID">The action combo ID.</param>
		public bool HasActionCombo(int comboID)
		{
			return this.actionCombos.Contains(comboID);
		}

		/// <summary>
		/// Removes all action combos.
		/// </summary>
		public void ResetActionCombos()
		{
			this.actionCombos.Clear();
		}
	}
}
