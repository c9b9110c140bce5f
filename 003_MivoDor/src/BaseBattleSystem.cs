using System.Collections.Generic;

namespace MivoDor
{
	/// <summary>
	/// Base of the battle systems (turn based, active time, real time, phase): their settings and
	/// how they run a battle.
	/// </summary>
	public abstract class BaseBattleSystem : BaseData
	{
		/// <summary>
		/// The action cost of defending.
		/// </summary>
		[ORKEditorInfo("Action Costs", "The action costs of the battle commands.", "")]
		public ActionCost defendActionCost = new ActionCost();

		/// <summary>
		/// The action cost of escaping.
		/// </summary>
		public ActionCost escapeActionCost = new ActionCost();

		/// <summary>
		/// The action cost of doing nothing.
		/// </summary>
		public ActionCost noneActionCost = new ActionCost();

		/// <summary>
		/// The action cost of a grid move.
		/// </summary>
		public ActionCost gridMoveActionCost = new ActionCost();

		/// <summary>
		/// The action cost of changing members.
		/// </summary>
		[ORKEditorInfo(endFoldout = true)]
		public ActionCost changeMemberActionCost = new ActionCost();

		/// <summary>
		/// The combatants in the battle, in order.
		/// </summary>
		protected List<Combatant> order = new List<Combatant>();

		/// <summary>
		/// Gets the action cost of defending.
		/// </summary>
		/// <returns>The cost.</returns>
		/// <param name="user">The combatant.</param>
		public virtual float GetDefendActionCost(Combatant user)
		{
			return this.defendActionCost.GetCost(user);
		}

		/// <summary>
		/// Gets the action cost of escaping.
		/// </summary>
		/// <returns>The cost.</returns>
		/// <param name="user">The combatant.</param>
		public virtual float GetEscapeActionCost(Combatant user)
		{
			return this.escapeActionCost.GetCost(user);
		}

		/// <summary>
		/// Gets the action cost of doing nothing.
		/// </summary>
		/// <returns>The cost.</returns>
		/// <param name="user">The combatant.</param>
		public virtual float GetNoneActionCost(Combatant user)
		{
			return this.noneActionCost.GetCost(user);
		}

		/// <summary>
		/// Gets the action cost of a grid move.
		/// </summary>
		/// <returns>The cost.</returns>
		/// <param name="user">The combatant.</param>
		public virtual float GetGridMoveActionCost(Combatant user)
		{
			return this.gridMoveActionCost.GetCost(user);
		}

		/// <summary>
		/// Gets the action cost of changing members.
		/// </summary>
		/// <returns>The cost.</returns>
		/// <param name="user">The combatant.</param>
		public virtual float GetChangeMemberActionCost(Combatant user)
		{
			return this.changeMemberActionCost.GetCost(user);
		}

		/// <summary>
		/// Gets the action time a combatant has in its turn.
		/// </summary>
		/// <returns>The action time, 0 if the turn has no action time.</returns>
		/// <param name="user">The combatant.</param>
		public virtual float GetActionTime(Combatant user)
		{
			return 0;
		}

		/// <summary>
		/// Checks if the player's control map is used in this battle system.
		/// </summary>
		/// <returns><c>true</c> if the control map is used.</returns>
		public virtual bool UseControlMap()
		{
			return false;
		}

		/// <summary>
		/// Checks if combatants move by their move AI in this battle system.
		/// </summary>
		/// <returns><c>true</c> if the move AI is used.</returns>
		public virtual bool UseMoveAI()
		{
			return false;
		}

		/// <summary>
		/// Starts a battle with the combatants.
		/// </summary>
		/// <param name="combatants">The combatants.</param>
		public virtual void StartBattle(List<Combatant> combatants)
		{
			this.order = new List<Combatant>(combatants);
		}

		/// <summary>
		/// A combatant joined the running battle.
		/// </summary>
		/// <param name="combatant">The combatant.</param>
		public virtual void CombatantJoined(Combatant combatant)
		{
			if(!this.order.Contains(combatant))
			{
				this.order.Add(combatant);
			}
		}

		/// <summary>
		/// Removes a combatant from the order.
		/// </summary>
		/// <param name="combatant">The combatant.</param>
		public virtual void RemoveFromOrder(Combatant combatant)
		{
			this.order.Remove(combatant);
		}

		/// <summary>
		/// Moves a combatant in the order.
		/// </summary>
		/// <param name="combatant">The combatant.</param>
		/// <param name="change">The number of places it moves back (negative moves it forward).</param>
		public virtual void OrderChange(Combatant combatant, float change)
		{
			int index = this.order.IndexOf(combatant);
			if(index >= 0)
			{
				this.order.RemoveAt(index);
				index += (int)change;
				if(index < 0)
				{
					index = 0;
				}
				else if(index > this.order.Count)
				{
					index = this.order.Count;
				}
				this.order.Insert(index, combatant);
			}
		}

		/// <summary>
		/// An action was added to the battle.
		/// </summary>
		/// <param name="action">The action.</param>
		public abstract void ActionAdded(BaseAction action);

		/// <summary>
		/// A combatant didn't choose an action.
		/// </summary>
		/// <param name="combatant">The combatant.</param>
		public abstract void ActionSkipped(Combatant combatant);

		/// <summary>
		/// An action finished.
		/// </summary>
		/// <param name="action">The action.</param>
		public abstract void ActionFinished(BaseAction action);

		/// <summary>
		/// Runs the battle system each frame.
		/// </summary>
		/// <param name="t">The passed time.</param>
		public virtual void Tick(float t)
		{
		}

		/// <summary>
		/// The battle ended.
		/// </summary>
		public virtual void EndBattle()
		{
			this.order.Clear();
		}

		/// <summary>
		/// Gets the combatants that can act (alive and in battle).
		/// </summary>
		/// <returns><c>true</c> if the combatant can act.</returns>
		/// <param name="combatant">The combatant.</param>
		protected bool CanAct(Combatant combatant)
		{
			return combatant != null && !combatant.Status.IsDead &&
				ORK.Battle.Combatants.Contains(combatant);
		}
	}
}
