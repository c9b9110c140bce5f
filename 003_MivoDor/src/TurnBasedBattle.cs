using System.Collections.Generic;

namespace MivoDor
{
	/// <summary>
	/// Turn based battles: the combatants take turns one after another, each choosing and using
	/// its actions per turn.
	/// </summary>
	public class TurnBasedBattle : BaseBattleSystem
	{
		/// <summary>
		/// The turn based mode.
		/// </summary>
		[ORKEditorHelp("Turn Based Mode", "Select the mode of turn based battles.", "")]
		public TurnBasedMode mode = TurnBasedMode.Active;

		/// <summary>
		/// The actions per turn settings.
		/// </summary>
		[ORKEditorInfo("Actions Per Turn", "Define how many actions a combatant can use in a turn.", "", endFoldout = true)]
		public ActionsPerTurnSettings actionsPerTurn = new ActionsPerTurnSettings();

		private int index = -1;

		private bool advance = false;

		private List<KeyValuePair<Combatant, int>> removed = new List<KeyValuePair<Combatant, int>>();

		/// <summary>
		/// Called when the turn order or the combatant in turn changes (HUDs).
		/// </summary>
		public event Notify UpdateHUD;

		/// <summary>
		/// Creates the settings.
		/// </summary>
		public TurnBasedBattle()
		{
		}

		/// <summary>
		/// Gets the combatant whose turn it is.
		/// </summary>
		public Combatant Current
		{
			get { return this.index >= 0 && this.index < this.order.Count ? this.order[this.index] : null; }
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
		/// Starts the battle with the first turn.
		/// </summary>
		/// <param name="combatants">The combatants.</param>
		public override void StartBattle(List<Combatant> combatants)
		{
			base.StartBattle(combatants);
			this.removed.Clear();
			ORK.Battle.Turn = 1;
			this.index = -1;
			this.advance = true;
			this.FireUpdateHUD();
		}

		/// <summary>
		/// Removes a combatant from the turn order of this round, it's back at its place in the next
		/// round while it's in the battle.
		/// </summary>
		/// <param name="combatant">The combatant.</param>
		public override void RemoveFromOrder(Combatant combatant)
		{
			int i = this.order.IndexOf(combatant);
			if(i >= 0)
			{
				this.removed.Add(new KeyValuePair<Combatant, int>(combatant, i));
				this.order.RemoveAt(i);
				if(i < this.index)
				{
					this.index--;
				}
				else if(i == this.index)
				{
					this.index--;
					this.advance = true;
				}
				this.FireUpdateHUD();
			}
		}

		/// <summary>
		/// Moves a combatant in the turn order.
		/// </summary>
		/// <param name="combatant">The combatant.</param>
		/// <param name="change">The number of places it moves back.</param>
		public override void OrderChange(Combatant combatant, float change)
		{
			Combatant current = this.Current;
			base.OrderChange(combatant, change);
			this.index = this.order.IndexOf(current);
			this.FireUpdateHUD();
		}

		/// <summary>
		/// Performs the action, when it's the action of the combatant in turn.
		/// </summary>
		/// <param name="action">The action.</param>
		public override void ActionAdded(BaseAction action)
		{
			this.FireUpdateHUD();
		}

		/// <summary>
		/// The combatant in turn didn't choose an action: the next combatant's turn starts.
		/// </summary>
		/// <param name="combatant">The combatant.</param>
		public override void ActionSkipped(Combatant combatant)
		{
			if(combatant == this.Current)
			{
				combatant.Battle.TurnEnd();
				this.advance = true;
			}
		}

		/// <summary>
		/// The action used up action points: the combatant chooses again or the next turn starts.
		/// </summary>
		/// <param name="action">The action.</param>
		public override void ActionFinished(BaseAction action)
		{
			Combatant user = action.User;
			if(user != null)
			{
				user.Battle.UsedActionBar += action.ActionCost;
			}
			if(user == this.Current && this.CanAct(user) &&
				user.Battle.UsedActionBar < user.Battle.ActionBar)
			{
				user.Actions.ChooseAccess(true, true);
			}
			else
			{
				if(user != null && user == this.Current)
				{
					user.Battle.TurnEnd();
				}
				this.advance = true;
			}
			this.FireUpdateHUD();
		}

		/// <summary>
		/// Performs queued actions and starts the next turn.
		/// </summary>
		/// <param name="t">The passed time.</param>
		public override void Tick(float t)
		{
			if(ORK.Battle.PerformingAction == null)
			{
				if(ORK.Battle.HasActions())
				{
					ORK.Battle.PerformNextAction();
				}
				else if(this.advance)
				{
					this.advance = false;
					this.NextCombatant();
				}
			}
		}

		private void NextCombatant()
		{
			if(ORK.Battle.CheckBattleEnd())
			{
				return;
			}
			int checkedCount = 0;
			do
			{
				this.index++;
				if(this.index >= this.order.Count)
				{
					this.index = 0;
					ORK.Battle.Turn++;
					for(int i = 0; i < this.removed.Count; i++)
					{
						if(ORK.Battle.Combatants.Contains(this.removed[i].Key) &&
							!this.order.Contains(this.removed[i].Key))
						{
							this.order.Insert(System.Math.Min(this.removed[i].Value, this.order.Count),
								this.removed[i].Key);
						}
					}
					this.removed.Clear();
				}
				checkedCount++;
			}
			while(checkedCount <= this.order.Count && this.order.Count > 0 && !this.CanAct(this.Current));

			Combatant current = this.Current;
			if(current != null && this.CanAct(current))
			{
				current.Battle.ActionBar = this.actionsPerTurn.GetActionsPerTurn(current);
				current.Battle.UsedActionBar = 0;
				current.Battle.Defending = false;
				this.FireUpdateHUD();
				current.Battle.TurnStart(() => current.Actions.ChooseAccess(true, true));
			}
		}

		/// <summary>
		/// Gets the turn order, starting with the combatant in turn.
		/// </summary>
		/// <returns>The combatants.</returns>
		/// <param name="addSelectingCombatant">The combatant in turn is included.</param>
		/// <param name="limit">The maximum number of combatants, -1 for all.</param>
		/// <param name="allowPreview">Unused preview of changes.</param>
		public List<Combatant> GetTurnOrder(bool addSelectingCombatant, int limit, bool allowPreview)
		{
			List<Combatant> list = new List<Combatant>();
			int start = this.index < 0 ? 0 : this.index;
			for(int i = 0; i < this.order.Count; i++)
			{
				Combatant c = this.order[(start + i) % this.order.Count];
				if(i == 0 && c == this.Current && !addSelectingCombatant)
				{
					continue;
				}
				if(!c.Status.IsDead)
				{
					list.Add(c);
				}
				if(limit >= 0 && list.Count >= limit)
				{
					break;
				}
			}
			return list;
		}

		/// <summary>
		/// Clears the turn order.
		/// </summary>
		public override void EndBattle()
		{
			base.EndBattle();
			this.index = -1;
			this.advance = false;
			this.FireUpdateHUD();
		}

		private void FireUpdateHUD()
		{
			if(this.UpdateHUD != null)
			{
				this.UpdateHUD();
			}
		}
	}
}
