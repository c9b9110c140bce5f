using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace MivoDor.Behaviours
{
	/// <summary>
	/// Base of the battle starting interactions: starts a battle of the player's battle group against
	/// combatants through the battle system; a finished battle is remembered by its scene ID.
	/// </summary>
	public abstract class BaseBattleComponent : BaseInteraction
	{
		/// <summary>
		/// The battle system used for the battle.
		/// </summary>
		public BattleSystemType battleType = BattleSystemType.TurnBased;

		/// <summary>
		/// The player group can escape from the battle.
		/// </summary>
		public bool canEscape = true;


		// in-game
		protected bool battleRunning = false;


		/// <summary>
		/// The type of the interaction.
		/// </summary>
		public override InteractionType Type
		{
			get { return InteractionType.Battle; }
		}

		/// <summary>
		/// Disables a battle that was already finished in this scene.
		/// </summary>
		protected override void Start()
		{
			if(this.IsFinished())
			{
				this.enabled = false;
				return;
			}
			base.Start();
		}

		/// <summary>
		/// Checks if the battle was already finished in this scene (by scene ID).
		/// </summary>
		protected bool IsFinished()
		{
			return this.useSceneID && this.sceneID >= 0 &&
				ORK.Game.Scene.IsBattleFinished(SceneManager.GetActiveScene().name, this.sceneID);
		}

		/// <summary>
		/// Remembers the battle as finished in this scene (by scene ID).
		/// </summary>
		protected void SetFinished()
		{
			if(this.useSceneID && this.sceneID >= 0)
			{
				ORK.Game.Scene.BattleFinished(SceneManager.GetActiveScene().name, this.sceneID, true);
			}
		}

		/// <summary>
		/// Checks if the battle can be started (no battle running).
		/// </summary>
		/// <returns><c>true</c> if the battle can be started.</returns>
		/// <param name="startingObject">The starting object.</param>
		public override bool CanInteract(GameObject startingObject)
		{
			return !this.battleRunning && !ORK.Battle.IsBattleRunning() && base.CanInteract(startingObject);
		}

		/// <summary>
		/// Starts a battle against combatants.
		/// </summary>
		/// <returns><c>true</c> if the battle started.</returns>
		/// <param name="enemies">The combatants fighting the player group.</param>
		protected virtual bool StartBattle(List<Combatant> enemies)
		{
			if(this.battleRunning || ORK.Battle.IsBattleRunning() || enemies.Count == 0)
			{
				return false;
			}
			this.battleRunning = true;
			ORK.Battle.BattleEnded += this.BattleEnded;
			ORK.Battle.StartBattle(this.battleType, enemies);
			ORK.Battle.CanEscape = this.canEscape;
			return true;
		}

		/// <summary>
		/// Called when the battle ended: a won battle is finished, the variables are set.
		/// </summary>
		protected virtual void BattleEnded()
		{
			ORK.Battle.BattleEnded -= this.BattleEnded;
			this.battleRunning = false;
			if(BattleOutcome.Victory == ORK.Battle.Outcome)
			{
				this.SetFinished();
				this.enabled = false;
			}
			this.SetVariables();
		}

		/// <summary>
		/// Stops listening to the battle when destroyed.
		/// </summary>
		protected virtual void OnDestroy()
		{
			if(this.battleRunning)
			{
				ORK.Battle.BattleEnded -= this.BattleEnded;
			}
		}
	}
}
