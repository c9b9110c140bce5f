using System.Collections.Generic;
using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// The action of using an ability (including base and counter attacks).
	/// </summary>
	public class AbilityAction : TargetRangeAction
	{
		/// <summary>
		/// The used ability.
		/// </summary>
		protected AbilityShortcut ability;

		/// <summary>
		/// Creates the action of a combatant using an ability.
		/// </summary>
		/// <param name="user">The user.</param>
		/// <param name="ability">The ability.</param>
		public AbilityAction(Combatant user, AbilityShortcut ability)
		{
			this.user = user;
			this.ability = ability;

			this.SetTargetRange(this.ability);

			ActiveAbility level = this.ability.GetActiveLevel();
			if(level != null)
			{
				this.targetDead = level.targetSettings.isDead;
				this.targetRaycast = level.targetSettings.targetRaycast;
				this.actionCost = level.GetActionCost(this.user, this.Variables, this.SelectedData);
			}
			this.originalActionCost = this.actionCost;

			this.CheckActionAffiliation();
		}

		/// <summary>
		/// Converts an ability action type to the ability state.
		/// </summary>
		/// <returns>The ability state.</returns>
		/// <param name="type">The action type.</param>
		public static AbilityState ToState(AbilityActionType type)
		{
			if(AbilityActionType.BaseAttack == type)
			{
				return AbilityState.BaseAttack;
			}
			else if(AbilityActionType.CounterAttack == type)
			{
				return AbilityState.CounterAttack;
			}
			return AbilityState.None;
		}

		/// <summary>
		/// Checks if the action is of a type.
		/// </summary>
		/// <returns><c>true</c> for <c>Ability</c>.</returns>
		/// <param name="t">The type.</param>
		public override bool IsType(ActionType t)
		{
			return ActionType.Ability == t;
		}

		/// <summary>
		/// Gets the ability shortcut.
		/// </summary>
		public override IShortcut Shortcut
		{
			get { return this.ability; }
		}

		/// <summary>
		/// Gets the ability shortcut.
		/// </summary>
		public AbilityShortcut Ability
		{
			get { return this.ability; }
		}

		private TargetSettings TargetSettings
		{
			get
			{
				ActiveAbility level = this.ability.GetActiveLevel();
				return level != null ? level.targetSettings : null;
			}
		}

		/// <summary>
		/// Predetermines the outcome on the targets.
		/// </summary>
		/// <param name="useOnce">The results are dropped after one use.</param>
		/// <param name="usedTargets">The targets, <c>null</c> uses the action's targets.</param>
		public override void PredetermineResults(bool useOnce, List<Combatant> usedTargets)
		{
			ActiveAbility level = this.ability.GetActiveLevel();
			if(level != null)
			{
				usedTargets = this.GetTargetsWithAffectRange(AffectRangeType.Calculation, level.targetSettings, usedTargets);
				if(this.user != null && !this.user.Status.IsDead &&
					usedTargets.Count > 0 && usedTargets[0] != null)
				{
					this.predeterminedResults = level.PredetermineResults(this.ability, this.user, usedTargets,
						this.Variables, this.SelectedData);
					this.predeterminedResults.useOnce = useOnce;
				}
			}
		}

		/// <summary>
		/// Sets the single target.
		/// </summary>
		/// <param name="t">The target.</param>
		public override void SetTarget(Combatant t)
		{
			base.SetTarget(t);
			this.CheckNoneTarget(t, this.TargetSettings);
		}

		/// <summary>
		/// Sets the targets.
		/// </summary>
		/// <param name="t">The targets.</param>
		public override void SetTargets(List<Combatant> t)
		{
			base.SetTargets(t);
			for(int i = 0; i < this.target.Count; ++i)
			{
				if(this.CheckNoneTarget(this.target[i], this.TargetSettings))
				{
					break;
				}
			}
		}

		/// <summary>
		/// Chooses targets from the preferred targets, allies and enemies.
		/// </summary>
		/// <returns><c>true</c> if a target was found.</returns>
		public override bool AutoTarget(List<Combatant> preferredTargets, List<Combatant> allies, List<Combatant> enemies)
		{
			TargetSettings targetSettings = this.TargetSettings;
			if(targetSettings == null)
			{
				return false;
			}
			if(this.user.Status.Effects.AttackAllies)
			{
				enemies = allies;
			}
			return targetSettings.SetAutoTargets(this, preferredTargets, allies, enemies);
		}

		/// <summary>
		/// Creates the status change information of the targets.
		/// </summary>
		protected override void CreateStatusChangeInfos()
		{
			if(this.target != null && this.target.Count > 0)
			{
				if(this.statusChangesTarget == null)
				{
					this.statusChangesTarget = new Dictionary<Combatant, StatusChangeInformation>();
				}
				for(int i = 0; i < this.target.Count; ++i)
				{
					if(!this.statusChangesTarget.ContainsKey(this.target[i]))
					{
						this.statusChangesTarget.Add(this.target[i],
							new StatusChangeInformation(this.ability, this.user, this.target[i]));
					}
				}
			}
		}

		/// <summary>
		/// Checks if the ability can target a combatant.
		/// </summary>
		/// <returns><c>true</c> if the combatant can be targeted.</returns>
		/// <param name="combatant">The combatant.</param>
		public override bool CanTarget(Combatant combatant)
		{
			return this.user.Status.Effects.AttackAllies || this.ability.CanTarget(this.user, combatant);
		}

		/// <summary>
		/// Checks if a damage dealer is set up for the ability (or the base or counter attack).
		/// </summary>
		/// <returns><c>true</c> if the dealer belongs to the action.</returns>
		/// <param name="dealer">The damage dealer.</param>
		public override bool CheckDamageDealer(MivoDor.Behaviours.DamageDealer dealer)
		{
			return this.ability.IsBaseAttack ? dealer.baseAttack :
				(this.ability.IsCounterAttack ? dealer.counterAttack :
				System.Array.IndexOf(dealer.abilityID, this.ability.ID) >= 0);
		}

		/// <summary>
		/// Gets the activation tags of the damage dealers.
		/// </summary>
		/// <returns>The tags.</returns>
		public override string[] GetActivationTags()
		{
			ActiveAbility level = this.ability.GetActiveLevel();
			return level != null ? level.activationTags : new string[0];
		}

		/// <summary>
		/// Gets the damage dealer activation of the ability.
		/// </summary>
		/// <returns>The activation, or <c>null</c>.</returns>
		public override DamageDealerActivation GetDamageDealerActivation()
		{
			ActiveAbility level = this.ability.GetActiveLevel();
			return level != null ? level.ddActivation : null;
		}

		/// <summary>
		/// Sets random targets.
		/// </summary>
		public override void SetRandomTarget()
		{
			List<Combatant> allies = new List<Combatant>();
			List<Combatant> enemies = new List<Combatant>();
			List<Combatant> combatants = ORK.Battle.Combatants;
			for(int i = 0; i < combatants.Count; i++)
			{
				if(!combatants[i].Status.IsDead || this.targetDead)
				{
					if(this.user.IsEnemy(combatants[i]))
					{
						enemies.Add(combatants[i]);
					}
					else
					{
						allies.Add(combatants[i]);
					}
				}
			}
			this.AutoTarget(null, allies, enemies);
		}

		/// <summary>
		/// Checks if a combatant is in range.
		/// </summary>
		/// <returns><c>true</c> if in range.</returns>
		/// <param name="t">The combatant.</param>
		public override bool InRange(Combatant t)
		{
			return this.user == null || t == null || this.ability.InRange(this.user, t);
		}

		/// <summary>
		/// Checks if a position is in range.
		/// </summary>
		/// <returns><c>true</c> if in range.</returns>
		/// <param name="position">The position.</param>
		public override bool InRange(Vector3 position)
		{
			TargetSettings targetSettings = this.TargetSettings;
			return this.user == null || targetSettings == null ||
				targetSettings.InUseRange(this.user, position, this.ability);
		}

		/// <summary>
		/// Clamps a position to the use range.
		/// </summary>
		/// <param name="position">The position.</param>
		public override void ClampToRange(ref Vector3 position)
		{
			TargetSettings targetSettings = this.TargetSettings;
			if(this.user != null && targetSettings != null)
			{
				targetSettings.ClampToUseRange(this.user, ref position, this.ability);
			}
		}

		/// <summary>
		/// Checks if the ability can be used.
		/// </summary>
		/// <returns><c>true</c> if it can be used.</returns>
		public override bool CanUse()
		{
			return this.ignoreCanUse ||
				(this.user != null && !this.user.Status.IsDead &&
				this.ability.CanUse(this.user, false, !this.userConsumeDone) &&
				(this.ability.IsNoneTarget() || this.target.Count > 0));
		}

		/// <summary>
		/// Prints the console text of the added action.
		/// </summary>
		public override void ActionAdded()
		{
			if(ORK.ConsoleSettings.displayActions)
			{
				this.CreateStatusChangeInfos();
				ORK.ConsoleSettings.actionAddAbility.Print(
					this.user, this.target, this.statusChangesTarget, this.ability);
			}
		}

		/// <summary>
		/// Shows the info text, prints the console text and gets the battle animation.
		/// </summary>
		protected override void ActionStartSetup()
		{
			ActiveAbility level = this.ability.GetActiveLevel();
			if(ORK.BattleTexts.showInfo)
			{
				if(this.ability.Setting.ownBattleInfoText)
				{
					this.ability.Setting.battleInfoText.Show(this.user, this.ability.GetName(), this.ability);
				}
				else
				{
					ORK.BattleTexts.abilityInfo.Show(this.user, this.ability.GetName(), this.ability);
				}
			}
			if(ORK.ConsoleSettings.displayActions)
			{
				this.CreateStatusChangeInfos();
				ORK.ConsoleSettings.actionAbility.Print(
					this.user, this.target, this.statusChangesTarget, this.ability);
			}
			if(level != null)
			{
				this.target = this.GetTargetsWithAffectRange(AffectRangeType.Execution, level.targetSettings, this.target);
				if(!this.user.GetAbilityAnimation(this.ability.ID, ref this.events))
				{
					level.battleAnimation.GetBattleAnimation(this.user, ref this.events);
				}
			}
		}

		/// <summary>
		/// Calculates the outcome of the ability on the targets.
		/// </summary>
		/// <param name="ts">The targets.</param>
		/// <param name="damageFactor">The damage factor.</param>
		/// <param name="animate">Play animations.</param>
		/// <param name="flyingTextTargetObject">The object flying texts are shown at.</param>
		/// <param name="notify">Called when the calculation is finished.</param>
		public override void Calculate(List<Combatant> ts, float damageFactor, bool animate,
			GameObject flyingTextTargetObject, ActionCalculationFinished notify)
		{
			ActiveAbility level = this.ability.GetActiveLevel();
			if(level != null)
			{
				ts = this.GetTargetsWithAffectRange(AffectRangeType.Calculation, level.targetSettings, ts);
			}
			this.SetLatestDamage(ts);
			if(level != null && this.user != null && !this.user.Status.IsDead &&
				ts.Count > 0 && ts[0] != null)
			{
				this.CheckBestiary(ts);
				bool userCost = !this.userConsumeDone;
				this.userConsumeDone = true;
				level.UseAccess(this.ability, this.user, ts, flyingTextTargetObject,
					true, animate, true, userCost, damageFactor, this.damageMultiplier,
					this.Variables, this.SelectedData,
					results =>
					{
						if(results != null)
						{
							results.GetCounter(this.counter);
						}
						if(notify != null)
						{
							notify(results);
						}
					}, this);
			}
			else if(notify != null)
			{
				notify(null);
			}
		}

		/// <summary>
		/// Consumes the use costs of the ability.
		/// </summary>
		public override void ConsumeCosts()
		{
			ActiveAbility level = this.ability.GetActiveLevel();
			if(level != null && this.user != null)
			{
				level.UseCosts(this.user, this.ability, this.Variables, this.SelectedData);
			}
			this.userConsumeDone = true;
		}

		/// <summary>
		/// Remembers the ability as the user's last ability and sets its reuse time.
		/// </summary>
		protected override void ActionEndSetup()
		{
			this.user.Abilities.LastAbilityID = this.ability.ID;
			ActiveAbility level = this.ability.GetActiveLevel();
			if(level != null)
			{
				level.SetReuseAfter(this.user, this.ability.ID, this.SelectedData);
			}
		}
	}
}
