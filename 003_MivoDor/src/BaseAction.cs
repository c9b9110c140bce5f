using System.Collections.Generic;
using UnityEngine;
using MivoDor.Behaviours;
using MivoDor.Events;

namespace MivoDor
{
	/// <summary>
	/// Base of all battle actions: a user, its targets, the battle events that play the action
	/// and the calculation of its outcome.
	/// </summary>
	public abstract class BaseAction
	{
		/// <summary>
		/// The combatant performing the action.
		/// </summary>
		protected Combatant user;

		/// <summary>
		/// The targets of the action.
		/// </summary>
		public List<Combatant> target = new List<Combatant>();

		/// <summary>
		/// Targets that were out of range when the action was started.
		/// </summary>
		protected List<Combatant> outOfRange;

		/// <summary>
		/// The battle events that play the action.
		/// </summary>
		protected List<ORKBattleEvent> events = new List<ORKBattleEvent>();

		/// <summary>
		/// The predetermined results of the action.
		/// </summary>
		protected ActionResultsPredetermined predeterminedResults;

		/// <summary>
		/// The status change information of each target (console texts).
		/// </summary>
		protected Dictionary<Combatant, StatusChangeInformation> statusChangesTarget;

		/// <summary>
		/// The combatants that counter the action.
		/// </summary>
		protected List<Combatant> counter = new List<Combatant>();

		/// <summary>
		/// Targets must be found when the current targets can't be used.
		/// </summary>
		protected bool forceFoundTargets = false;

		/// <summary>
		/// The action can be used without checking it.
		/// </summary>
		protected bool ignoreCanUse = false;

		/// <summary>
		/// The costs of the user have been consumed.
		/// </summary>
		protected bool userConsumeDone = false;

		/// <summary>
		/// The action doesn't move the battle camera.
		/// </summary>
		public bool blockBattleCamera = false;

		/// <summary>
		/// The action was created by an auto attack.
		/// </summary>
		public bool autoAttackFlag = false;

		/// <summary>
		/// The action ends the phase of the user's faction (phase battles).
		/// </summary>
		public bool endPhaseFlag = false;

		/// <summary>
		/// The grid path the action moves along (grid moves).
		/// </summary>
		public GridPath GridPath = null;

		private VariableHandler variables;

		private SelectedDataHandler selectedData;

		private bool finished = false;

		private int eventIndex = 0;

		private BattleEvent battleEvent;

		private List<Combatant> dealerTargets = new List<Combatant>();

		/// <summary>
		/// Called when the action has finished.
		/// </summary>
		public event Notify Finished;


		/************************************************************************************************
		============================================ Properties ===========================================
		************************************************************************************************/

		/// <summary>
		/// Gets the combatant performing the action.
		/// </summary>
		public Combatant User
		{
			get { return this.user; }
		}

		/// <summary>
		/// Gets the shortcut the action uses, if any.
		/// </summary>
		public virtual IShortcut Shortcut
		{
			get { return null; }
		}

		/// <summary>
		/// Gets or sets the predetermined results.
		/// </summary>
		public ActionResultsPredetermined PredeterminedResults
		{
			get { return this.predeterminedResults; }
			set { this.predeterminedResults = value; }
		}

		/// <summary>
		/// Gets the local variables of the action.
		/// </summary>
		public VariableHandler Variables
		{
			get
			{
				if(this.Shortcut is IVariableSource)
				{
					return ((IVariableSource)this.Shortcut).Variables;
				}
				if(this.variables == null)
				{
					this.variables = new VariableHandler(false);
				}
				return this.variables;
			}
		}

		/// <summary>
		/// Gets the selected data of the action.
		/// </summary>
		public SelectedDataHandler SelectedData
		{
			get
			{
				if(this.selectedData == null)
				{
					this.selectedData = new SelectedDataHandler();
					this.selectedData.Change(SelectedDataHelper.Action, this, ListChangeType.Set);
				}
				return this.selectedData;
			}
		}

		/// <summary>
		/// Gets the action cost of the action in the running battle system.
		/// </summary>
		public virtual float ActionCost
		{
			get { return 1; }
		}

		/// <summary>
		/// Gets if the action has finished.
		/// </summary>
		public bool IsFinished
		{
			get { return this.finished; }
		}


		/************************************************************************************************
		============================================ Type, targets =======================================
		************************************************************************************************/

		/// <summary>
		/// Checks if the action is of a type.
		/// </summary>
		/// <returns><c>true</c> if the action is of the type.</returns>
		/// <param name="t">The type.</param>
		public abstract bool IsType(ActionType t);

		/// <summary>
		/// Predetermines the outcome of the action for its targets.
		/// </summary>
		/// <param name="useOnce">The results are dropped after one use.</param>
		/// <param name="usedTargets">The targets, <c>null</c> uses the action's targets.</param>
		public virtual void PredetermineResults(bool useOnce, List<Combatant> usedTargets)
		{
		}

		/// <summary>
		/// Sets the single target of the action.
		/// </summary>
		/// <param name="t">The target.</param>
		public virtual void SetTarget(Combatant t)
		{
			this.target = new List<Combatant>();
			if(t != null)
			{
				this.target.Add(t);
			}
		}

		/// <summary>
		/// Sets the targets of the action.
		/// </summary>
		/// <param name="t">The targets.</param>
		public virtual void SetTargets(List<Combatant> t)
		{
			this.target = t != null ? t : new List<Combatant>();
		}

		/// <summary>
		/// Chooses the targets from the preferred targets, allies and enemies.
		/// </summary>
		/// <returns><c>true</c> if a target was found.</returns>
		public virtual bool AutoTarget(List<Combatant> preferredTargets, List<Combatant> allies, List<Combatant> enemies)
		{
			if(this.target == null || this.target.Count == 0)
			{
				this.SetTarget(this.user);
			}
			return this.target.Count > 0;
		}

		/// <summary>
		/// Chooses targets, one target must be found.
		/// </summary>
		/// <returns><c>true</c> if a target was found.</returns>
		public virtual bool ForceFoundTargets(List<Combatant> preferredTargets, List<Combatant> allies, List<Combatant> enemies)
		{
			return this.AutoTarget(preferredTargets, allies, enemies);
		}

		/// <summary>
		/// Uses the group's selected target.
		/// </summary>
		/// <returns><c>true</c> if a target was set.</returns>
		public virtual bool SetGroupTarget()
		{
			return false;
		}

		/// <summary>
		/// Uses the user's selected target.
		/// </summary>
		/// <returns><c>true</c> if a target was set.</returns>
		public virtual bool SetIndividualTarget()
		{
			return false;
		}

		/// <summary>
		/// Sets random targets (e.g. when the user is confused).
		/// </summary>
		public virtual void SetRandomTarget()
		{
		}

		/// <summary>
		/// Checks if the action can target a combatant.
		/// </summary>
		/// <returns><c>true</c> if the combatant can be targeted.</returns>
		/// <param name="combatant">The combatant.</param>
		public virtual bool CanTarget(Combatant combatant)
		{
			return combatant == this.user;
		}

		/// <summary>
		/// Checks if the action uses no targets.
		/// </summary>
		/// <returns><c>true</c> if no target is used.</returns>
		public virtual bool TargetNone()
		{
			return false;
		}

		/// <summary>
		/// Checks if all targets are in range of the user, moving the others to the out of range list.
		/// </summary>
		/// <returns><c>true</c> if a target is in range (or no target is needed).</returns>
		public bool InRange()
		{
			if(this.target == null)
			{
				return this.TargetNone();
			}
			for(int i = 0; i < this.target.Count; i++)
			{
				if(!this.InRange(this.target[i]))
				{
					if(this.outOfRange == null)
					{
						this.outOfRange = new List<Combatant>();
					}
					this.outOfRange.Add(this.target[i]);
					this.target.RemoveAt(i--);
				}
			}
			return this.target.Count > 0 || this.TargetNone();
		}

		/// <summary>
		/// Checks if a combatant is in range of the user.
		/// </summary>
		/// <returns><c>true</c> if in range.</returns>
		/// <param name="t">The combatant.</param>
		public virtual bool InRange(Combatant t)
		{
			return true;
		}

		/// <summary>
		/// Checks if a position is in range of the user.
		/// </summary>
		/// <returns><c>true</c> if in range.</returns>
		/// <param name="position">The position.</param>
		public virtual bool InRange(Vector3 position)
		{
			return true;
		}

		/// <summary>
		/// Clamps a position to the range of the user.
		/// </summary>
		/// <param name="position">The position.</param>
		public virtual void ClampToRange(ref Vector3 position)
		{
		}

		/// <summary>
		/// Checks if the action can be used.
		/// </summary>
		/// <returns><c>true</c> if it can be used.</returns>
		public virtual bool CanUse()
		{
			return this.ignoreCanUse || (this.user != null && !this.user.Status.IsDead);
		}

		/// <summary>
		/// Resets the action's state for a new use; the targets of an auto attacking user must be found.
		/// </summary>
		protected void CheckActionAffiliation()
		{
			this.finished = false;
			this.userConsumeDone = false;
			if(this.user != null && this.user.Status.Effects.AutoAttack)
			{
				this.forceFoundTargets = true;
			}
		}

		/// <summary>
		/// Uses the combatant as the only target when the target settings target none (e.g. a cell).
		/// </summary>
		/// <returns><c>true</c> if the target settings target none.</returns>
		/// <param name="t">The combatant.</param>
		/// <param name="targetSettings">The target settings.</param>
		protected bool CheckNoneTarget(Combatant t, TargetSettings targetSettings)
		{
			if(targetSettings != null && targetSettings.IsNoneTarget())
			{
				this.target = new List<Combatant>();
				if(t != null)
				{
					this.target.Add(t);
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// Sets the battle camera's latest damage to the user and the targets.
		/// </summary>
		/// <param name="ts">The targets.</param>
		protected void SetLatestDamage(List<Combatant> ts)
		{
			if (!this.blockBattleCamera && ORK.Battle.CameraSettings.IsNone == false &&
				!ORK.Battle.CameraSettings.latestDamageActionBlock.IsBlocked(this))
			{
				// One target focuses the camera on it, several on their group center. A single
				// null target or one without a GameObject leaves the camera unchanged.
				if (ts.Count == 1 && ts[0] != null && 
				    ts[0].GameObject != null)
				{	
					ORK.Battle.CameraSettings.SetLatestDamage(
						this.user.GameObject != null ? this.user.GameObject.transform : null,
						ts[0].GameObject.transform);
				}
				else if (ts.Count > 1)
				{
					ORK.Battle.CameraSettings.SetLatestDamage(
						(this.user.GameObject != null ? this.user.GameObject.transform : null),
						ORK.Battle.GetGroupCenter(ts).transform);
				}
			}
		}

		/// <summary>
		/// Gets the targets inside the affect range of the targets, if the affect range is used at
		/// the given time.
		/// </summary>
		/// <returns>The targets.</returns>
		/// <param name="type">When the affect range is checked.</param>
		/// <param name="targetSettings">The target settings.</param>
		/// <param name="targets">The targets.</param>
		protected List<Combatant> GetTargetsWithAffectRange(AffectRangeType type, TargetSettings targetSettings, List<Combatant> targets)
		{
			if(targets == null)
			{
				targets = this.target != null ? new List<Combatant>(this.target) : new List<Combatant>();
			}
			if(targetSettings != null && targetSettings.affectRange != null &&
				type == targetSettings.affectRange.type)
			{
				return targetSettings.affectRange.GetInRange(this.user, targets,
					this.Shortcut as IVariableSource,
					targetSettings.isDead ? Consider.Yes : Consider.No,
					(user, combatant) => this.CanTarget(combatant));
			}
			return targets;
		}

		/// <summary>
		/// Adds the enemy to the bestiary: the targets attacked by a user controlled by the player,
		/// or the user attacking targets controlled by the player.
		/// </summary>
		/// <param name="ts">The targets.</param>
		protected void CheckBestiary(List<Combatant> ts)
		{
			if(this.user != null && ts != null)
			{
				for(int i = 0; i < ts.Count; i++)
				{
					if(ts[i] != null && ts[i].IsEnemy(this.user))
					{
						if(this.user.IsPlayerControlled())
						{
							ORK.Game.Bestiary.Encounter(ts[i]);
							ORK.Game.Bestiary.Attack(ts[i]);
						}
						else if(ts[i].IsPlayerControlled())
						{
							ORK.Game.Bestiary.Encounter(this.user);
							ORK.Game.Bestiary.AttackedBy(this.user);
						}
					}
				}
			}
		}

		/// <summary>
		/// Creates the status change information of the targets.
		/// </summary>
		protected virtual void CreateStatusChangeInfos()
		{
		}


		/************************************************************************************************
		============================================ Damage dealers =======================================
		************************************************************************************************/

		/// <summary>
		/// Activates or deactivates the damage dealers of the user for this action (those set to
		/// activate automatically in the field or the running battle system).
		/// </summary>
		/// <param name="activate">Activate or deactivate.</param>
		public virtual void AutoActivateUserDamageDealers(bool activate)
		{
			if(this.user != null && this.user.GameObject != null)
			{
				DamageDealer[] dealers = this.user.GameObject.GetComponentsInChildren<DamageDealer>();
				DamageDealerActivation activation = this.GetDamageDealerActivation();
				for(int i = 0; i < dealers.Length; i++)
				{
					if(!dealers[i].alwaysOn && dealers[i].AutoActivates(this.user))
					{
						dealers[i].SetAction(activate ? this : null);
						dealers[i].SetDamageActive(activate, this.GetActivationTags());
						if(activation != null)
						{
							activation.Add(dealers[i], this.user);
						}
					}
				}
			}
		}

		/// <summary>
		/// Calculates the outcome on a combatant hit by a damage dealer of the action; the
		/// calculation after the battle events leaves the combatant out.
		/// </summary>
		/// <param name="combatant">The combatant.</param>
		/// <param name="damageFactor">The damage factor.</param>
		/// <param name="flyingTextTargetObject">The object flying texts are shown at.</param>
		public void DamageDealerCalculate(Combatant combatant, float damageFactor, GameObject flyingTextTargetObject)
		{
			if(!this.dealerTargets.Contains(combatant))
			{
				this.dealerTargets.Add(combatant);
			}
			this.Calculate(new List<Combatant>(new Combatant[] { combatant }), damageFactor, true,
				flyingTextTargetObject, null);
		}

		/// <summary>
		/// Checks if a damage dealer belongs to this action.
		/// </summary>
		/// <returns><c>true</c> if the dealer belongs to the action.</returns>
		/// <param name="dealer">The damage dealer.</param>
		public virtual bool CheckDamageDealer(DamageDealer dealer)
		{
			return false;
		}

		/// <summary>
		/// Gets the activation tags of the damage dealers.
		/// </summary>
		/// <returns>The tags.</returns>
		public virtual string[] GetActivationTags()
		{
			return new string[0];
		}

		/// <summary>
		/// Gets the damage dealer activation of the action.
		/// </summary>
		/// <returns>The activation, or <c>null</c>.</returns>
		public virtual DamageDealerActivation GetDamageDealerActivation()
		{
			return null;
		}


		/************************************************************************************************
		============================================ Execution ===========================================
		************************************************************************************************/

		/// <summary>
		/// Called when the action has been added to the user's actions.
		/// </summary>
		public virtual void ActionAdded()
		{
		}

		/// <summary>
		/// Sets up the action before it starts (texts, costs, battle events).
		/// </summary>
		protected abstract void ActionStartSetup();

		/// <summary>
		/// Calculates the outcome of the action on targets.
		/// </summary>
		/// <param name="ts">The targets.</param>
		/// <param name="damageFactor">The damage factor.</param>
		/// <param name="animate">Play animations.</param>
		/// <param name="flyingTextTargetObject">The object flying texts are shown at.</param>
		/// <param name="notify">Called when the calculation is finished.</param>
		public abstract void Calculate(List<Combatant> ts, float damageFactor, bool animate,
			GameObject flyingTextTargetObject, ActionCalculationFinished notify);

		/// <summary>
		/// Consumes the use costs of the action.
		/// </summary>
		public virtual void ConsumeCosts()
		{
			this.userConsumeDone = true;
		}

		/// <summary>
		/// Sets up the action after it ended.
		/// </summary>
		protected abstract void ActionEndSetup();

		/// <summary>
		/// Performs the action: sets it up, plays its battle events, calculates its outcome and ends it.
		/// </summary>
		public virtual void PerformAction()
		{
			this.finished = false;
			this.eventIndex = 0;
			this.events.Clear();
			this.dealerTargets.Clear();
			this.ActionStartSetup();
			this.AutoActivateUserDamageDealers(true);
			if(this.events.Count > 0)
			{
				this.PlayNextEvent();
			}
			else
			{
				this.Calculate(this.target, 1, true, null, this.CalculationFinished);
			}
		}

		private void PlayNextEvent()
		{
			if(this.eventIndex < this.events.Count)
			{
				ORKBattleEvent asset = this.events[this.eventIndex++];
				if(asset != null)
				{
					this.battleEvent = new BattleEvent();
					this.battleEvent.LoadEvent(asset);
					this.battleEvent.StartEvent(this, this.PlayNextEvent);
				}
				else
				{
					this.PlayNextEvent();
				}
			}
			else
			{
				this.battleEvent = null;
				this.Calculate(this.dealerTargets.Count > 0 && this.target != null ?
					this.target.FindAll(t => !this.dealerTargets.Contains(t)) : this.target,
					1, true, null, this.CalculationFinished);
			}
		}

		private void CalculationFinished(ActionResults results)
		{
			this.EndAction();
		}

		/// <summary>
		/// Ends the action, the user's next action or the battle's next turn can follow.
		/// </summary>
		public virtual void EndAction()
		{
			if(!this.finished)
			{
				this.finished = true;
				if(this.user != null)
				{
					this.AutoActivateUserDamageDealers(false);
					this.ActionEndSetup();
				}
				if(this.Finished != null)
				{
					this.Finished();
				}
			}
		}

		/// <summary>
		/// Stops the action (e.g. the battle ended).
		/// </summary>
		public virtual void Stop()
		{
			if(this.battleEvent != null)
			{
				this.battleEvent.StopEvent();
				this.battleEvent = null;
			}
			this.finished = true;
		}
	}
}
