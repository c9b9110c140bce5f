using System.Collections.Generic;

namespace MivoDor
{
	/// <summary>
	/// Real time battles: combatants act freely, actions are used as soon as they're chosen.
	/// </summary>
	public class RealTimeBattle : BaseBattleSystem
	{
		/// <summary>
		/// The player's control map is used in battle.
		/// </summary>
		[ORKEditorHelp("Use Control Map", "The player's control map is used in real time battles.", "")]
		public bool useControlMap = true;

		/// <summary>
		/// The time AI controlled combatants wait between actions.
		/// </summary>
		[ORKEditorHelp("AI Recheck Time", "The time in seconds an AI controlled combatant waits between its actions.", "")]
		public float aiRecheckTime = 1;

		private Dictionary<Combatant, float> waiting = new Dictionary<Combatant, float>();

		/// <summary>
		/// Creates the settings.
		/// </summary>
		public RealTimeBattle()
		{
		}

		/// <summary>
		/// Checks if the player's control map is used.
		/// </summary>
		/// <returns><c>true</c> if used.</returns>
		public override bool UseControlMap()
		{
			return this.useControlMap;
		}

		/// <summary>
		/// Combatants move by their move AI in real time battles.
		/// </summary>
		/// <returns><c>true</c>.</returns>
		public override bool UseMoveAI()
		{
			return true;
		}

		/// <summary>
		/// Starts the battle.
		/// </summary>
		/// <param name="combatants">The combatants.</param>
		public override void StartBattle(List<Combatant> combatants)
		{
			base.StartBattle(combatants);
			this.waiting.Clear();
		}

		/// <summary>
		/// Performs the action at once.
		/// </summary>
		/// <param name="action">The action.</param>
		public override void ActionAdded(BaseAction action)
		{
			ORK.Battle.PerformNextAction();
		}

		/// <summary>
		/// The combatant waits before choosing again.
		/// </summary>
		/// <param name="combatant">The combatant.</param>
		public override void ActionSkipped(Combatant combatant)
		{
			this.waiting[combatant] = this.aiRecheckTime;
		}

		/// <summary>
		/// The user waits before choosing again; the next queued action is used.
		/// </summary>
		/// <param name="action">The action.</param>
		public override void ActionFinished(BaseAction action)
		{
			if(action.User != null)
			{
				this.waiting[action.User] = this.aiRecheckTime;
			}
			ORK.Battle.PerformNextAction();
		}

		/// <summary>
		/// AI controlled combatants choose their actions.
		/// </summary>
		/// <param name="t">The passed time.</param>
		public override void Tick(float t)
		{
			// the player uses its control map while not in action
			Combatant player = ORK.Game.ActiveGroup.Leader;
			if(this.useControlMap && player != null && !ORK.Control.ControlMapsBlocked &&
				!ORK.Battle.PlayerActionsBlocked)
			{
				player.ControlMapTick();
			}
			List<Combatant> list = new List<Combatant>(this.order);
			for(int i = 0; i < list.Count; i++)
			{
				Combatant c = list[i];
				float wait = 0;
				this.waiting.TryGetValue(c, out wait);
				if(wait > 0)
				{
					this.waiting[c] = wait - t;
				}
				else if(this.CanAct(c) && (!c.IsPlayerControlled() || c.IsAIControlled()) &&
					CombatantActions.ActionStateType.None == c.Actions.ActionState &&
					ORK.Battle.IsBattleRunning())
				{
					this.waiting[c] = this.aiRecheckTime;
					c.Actions.ChooseAccess(false, true);
				}
			}
		}

		/// <summary>
		/// Clears the waiting times.
		/// </summary>
		public override void EndBattle()
		{
			base.EndBattle();
			this.waiting.Clear();
		}
	}
}
