/*
 * Wraps an item shortcut as a battle action for one combatant. The constructor copies targeting
 * flags and the action cost from the item's settings. Targeting methods then fill the inherited
 * target list, either directly, from the user's or group's selected targets, or automatically
 * through the item's target settings. Execution hooks print console text, collect animation events
 * and pass the targets to the item settings' use routine. The userConsumeDone flag is shared by
 * ActionAdded, ConsumeCosts, CanUse and Calculate, so user costs are handed to the item's use
 * routine only while they are still unpaid.
 */
namespace MivoDor
{
	public class ItemAction : TargetRangeAction
	{
		// original item shortcut
		protected ItemShortcut item;

		public ItemAction(Combatant user, ItemShortcut item)
		{
			this.user = user;
			this.item = item;
			
			// The target range is taken from the item shortcut itself.
			SetTargetRange(this.item);
			
			// Defaults come from the item's own target settings; isDead may be overridden below
			// when the item uses an ability.
			targetDead = this.item.Setting.targetSettings.isDead;
			targetRaycast = this.item.Setting.targetSettings.targetRaycast;

			// item is an ability - get the dead target from ability settings
			if (ItemAbilityType.Use == this.item.Setting.itemAbility)
			{
				// The stored ability level is lowered by one before the lookup, so a setting of 1
				// asks GetLevel for index 0.
				var abilityLevel = ORK.Abilities.Get(this.item.Setting.useAbilityID).GetLevel(
	                this.item.Setting.abilityLevel - 1);

				// If the level or its active part is missing, the item's own isDead setting stays
				// in force.
				if (abilityLevel != null && abilityLevel.active != null)
				{
					targetDead = abilityLevel.active.targetSettings.isDead;
				}
			}

			actionCost = this.item.GetActionCost(this.user);
			// Keeps the starting cost aside, so later changes to actionCost leave the value
			// computed here available.
			originalActionCost = actionCost;

			CheckActionAffiliation();
		}
		
		#region IAction
		// gets the shortcut type
		public override bool IsType(ActionType t)
		{
			// Only ActionType.Item matches; every other type returns false.
			return ActionType.Item == t;
		}
		// gets the shortcut from action
		public override IShortcut Shortcut
		{
			get
			{
				return this.item;
			}
		}
		public ItemShortcut Item
		{
			get
			{
				return this.item;
			}
		}
		
		// predetermine targets
		public override void PredetermineResults(bool useOnce, System.Collections.Generic.List<Combatant> usedTargets)
		{
			// Reassigning the parameter only replaces the local reference; the caller's list
			// variable keeps pointing at its original list.
			usedTargets = this.GetTargetsWithAffectRange(AffectRangeType.Calculation, 
				                                         this.item.Setting.targetSettings, usedTargets);
			// Results are predetermined only when a user exists, is alive or allowed to act dead,
			// and the first adjusted target is not null; otherwise predeterminedResults is left
			// untouched.
			if (this.user != null && (!this.user.Status.IsDead || this.item.Setting.allowDeadUser) &&
			    usedTargets.Count > 0 && usedTargets[0] != null)
			{
				this.predeterminedResults = this.item.Setting.PredetermineResults(usedTargets);
				this.predeterminedResults.useOnce = useOnce;
			}
		}
		
		// sets a target
		public override void SetTarget(Combatant t)
		{
			// Each call builds a fresh one-element list and replaces any earlier target list.
			this.target = new System.Collections.Generic.List<Combatant>();
			this.target.Add(t);

			this.CheckNoneTarget(t, this.item.Setting.targetSettings);
		}
		// sets a list of targets
		public override void SetTargets(System.Collections.Generic.List<Combatant> t)
		{
			this.target = t;
			if (this.target != null)
			{
				for (int i = 0; i < this.target.Count; ++i)
				{
					// Checking stops at the first target for which CheckNoneTarget returns true,
					// so later entries are not checked.
					if (this.CheckNoneTarget(this.target[i], this.item.Setting.targetSettings))
					{
						break;
					}
				}
			}
		}
		// auto target from a list of battlers
		public override bool AutoTarget(System.Collections.Generic.List<Combatant> preferredTargets,
		                                System.Collections.Generic.List<Combatant> allies,
		                                System.Collections.Generic.List<Combatant> enemies)
		{
			if (this.user.Status.Effects.AttackAllies)
			{
				// Under the attack-allies effect the enemy list is replaced by the ally list, so
				// enemy targeting picks among the user's own side.
				enemies = allies;
			}

			return this.item.Setting.targetSettings.SetAutoTargets(this, preferredTargets, allies, enemies);
		}
		// auto target - mandatory - one target needed
		public override bool ForceFoundTargets(System.Collections.Generic.List<Combatant> preferredTargets,
		                                       System.Collections.Generic.List<Combatant> allies,
		                                       System.Collections.Generic.List<Combatant> enemies)
		{
			// The preferred list stands in for the side that matches the target kind: enemies for
			// enemy items, allies for ally items, both for all. Self targeting keeps the given
			// lists. Any other kind returns false without targeting.
			if (this.item.Setting.targetSettings.TargetSelf())
			{
				return this.AutoTarget(preferredTargets, allies, enemies);
			} 
			else if (this.item.Setting.targetSettings.TargetEnemy())
			{
				return this.AutoTarget(preferredTargets, allies, preferredTargets);
			}
			else if (this.item.Setting.targetSettings.TargetAlly())
			{
				return this.AutoTarget(preferredTargets, preferredTargets, enemies);
			}
			else if (this.item.Setting.targetSettings.TargetAll())
			{
				return this.AutoTarget(preferredTargets, preferredTargets, preferredTargets);
			}
			return false;
		}

		// sets the group target
		public override bool SetGroupTarget()
		{
			// get item target
			var target = this.user.Group.SelectedTargets.GetItemTarget(this.user, this.item);
			// got target and valid - set target(s)
			if (target != null)
			{
				// For group items the whole possible-target list is set only when it contains the
				// selected target; otherwise just the selected target is used.
				if (this.item.IsGroupTarget())
				{
					var targets = this.item.GetPossibleTargets(this.user, null);
					
					if (targets.Contains(target))
					{
						this.SetTargets(targets);
					}
					else
					{
						this.SetTarget(target);
					}
				}
				else
				{
					this.SetTarget(target);
				}
				return true;
			} 
			else
			{
				return false;
			}
		}
		// sets the individual target
		public override bool SetIndividualTarget()
		{
			// get item target
			var target = this.user.SelectedTargets.GetItemTarget(this.user, this.item);
			// got target and valid - set target(s)
			if (target != null)
			{
				// Same as SetGroupTarget, but reads the user's own selection instead of the
				// group's.
				if (this.item.IsGroupTarget())
				{
					var targets = this.item.GetPossibleTargets(this.user, null);

					if (targets.Contains(target))
					{
						this.SetTargets(targets);
					}
					else
					{
						this.SetTarget(target);
					}
				}
				else
				{
					this.SetTarget(target);
				}
				return true;
			} 
			else
			{
				return false;
			}
		}

		// create the status change infos
		protected override void CreateStatusChangeInfos()
		{
			if (this.target != null && this.target.Count > 0)
			{
				// The dictionary is created lazily. Targets that already have an entry keep it, so
				// the repeated calls from ActionAdded and ActionStartSetup add no duplicates.
				if (this.statusChangesTarget == null)
				{
					this.statusChangesTarget = 
						new System.Collections.Generic.Dictionary<Combatant, StatusChangeInformation>();
				}
				
				for (int i = 0; i < this.target.Count; ++i)
				{
					if (!this.statusChangesTarget.ContainsKey(this.target[i]))
					{
						this.statusChangesTarget.Add(
							this.target[i], 
							new StatusChangeInformation(this.item, this.user, this.target[i]));
					}
				}
			}
		}
		// checks if an item can target another battler
		public override bool CanTarget(Combatant combatant)
		{
			// The attack-allies effect makes every combatant targetable, bypassing the item's own
			// check.
			return this.user.Status.Effects.AttackAllies || this.item.CanTarget(this.user, combatant);
		}
		// automatic damage dealer activation
		public override void AutoActivateUserDamageDealers(bool activate)
		{
#pragma warning disable
			if (this.user != null && this.user.GameObject != null)
			{
				var dealers = this.user.GameObject.GetComponentsInChildren<MivoDor.Behaviours.DamageDealer>();
				for (int i = 0; i < dealers.Length; i++)
				{
					// Outside battle a dealer needs autoField. In battle it needs the flag for the
					// current battle system plus a grid match: Ignore always passes, Yes needs a
					// grid and No needs none.
					if ((!this.user.Battle.InBattle && dealers[i].autoField) ||
					    (this.user.Battle.InBattle &&
					    	((ORK.Battle.IsTurnBased() && dealers[i].autoTurnBased) ||
					     	(ORK.Battle.IsActiveTime() && dealers[i].autoActiveTime) ||
					     	(ORK.Battle.IsRealTime() && dealers[i].autoRealTime) ||
					     	(ORK.Battle.IsPhase() && dealers[i].autoPhase)) &&
					     	(Consider.Ignore == dealers[i].autoGridBattles ||
					     	(Consider.Yes == dealers[i].autoGridBattles && ORK.Battle.Grid != null)
					    || (Consider.No == dealers[i].autoGridBattles && ORK.Battle.Grid == null))))
					{
						// Deactivating passes null, which unlinks the dealer from this action.
						dealers[i].SetAction(activate ? this : null);
						dealers[i].SetDamageActive(activate, this.item.Setting.activationTags);
						// The pair is recorded in the item settings' ddActivation, which
						// GetDamageDealerActivation returns.
						this.item.Setting.ddActivation.Add(dealers[i], this.user);
					}
				}
			}
#pragma warning restore
		}
		
		// checks with the damage dealer if the dealer is connected to this action
		public override bool CheckDamageDealer(MivoDor.Behaviours.DamageDealer dealer)
		{
			// A dealer belongs to this action when any of its itemID entries equals the item ID;
			// an empty array gives false.
			for (int i = 0; i < dealer.itemID.Length; ++i)
			{
				if (dealer.itemID[i] == this.item.ID)
				{
					return true;
				}
			}
			return false;
		}
		// gets the activation tags
		public override string[] GetActivationTags()
		{
			return this.item.Setting.activationTags;
		}
		// gets the damage dealer activation
		public override DamageDealerActivation GetDamageDealerActivation()
		{
			return this.item.Setting.ddActivation;
		}
		
		// randomly targets a target
		public override void SetRandomTarget()
		{
			// With forced targets, the current targets and the out-of-range ones are pooled and
			// both fields cleared, then AutoTarget picks again from that pool.
			if (this.forceFoundTargets)
			{
				var _targets = new System.Collections.Generic.List<Combatant>();
				if (this.target != null)
				{
					_targets.AddRange(this.target);
					this.target = null;
				}
				if (this.outOfRange != null)
				{
					_targets.AddRange(this.outOfRange);
					this.outOfRange = null;
				}
				if (this.item.Setting.targetSettings.TargetSelf())
				{
					this.AutoTarget(_targets, _targets, _targets);
				} 
				else if (this.item.Setting.targetSettings.TargetEnemy())
				{
					// The side the item does not aim at is fetched fresh from the combatants in
					// battle range. The dead filter is relaxed to Ignore only when targetDead is
					// set.
					this.AutoTarget(
						_targets, 
						ORK.Game.Combatants.Get(this.user, true, Range.Battle,
						                    Consider.No, this.targetDead ? Consider.Ignore : Consider.No, Consider.Yes, null),
						_targets);
				}
				else if (this.item.Setting.targetSettings.TargetAlly())
				{
					this.AutoTarget(_targets, _targets,
						ORK.Game.Combatants.Get(this.user, true, Range.Battle,
						                    Consider.Yes, this.targetDead ? Consider.Ignore : Consider.No, Consider.Yes, null));
				}
				else if (this.item.Setting.targetSettings.TargetAll())
				{
					this.AutoTarget(_targets, _targets, _targets);
				}
				
			}
			else
			{
				// Without forced targets, both sides are filled through the ref lists and
				// targeting runs with no preferred targets.
				var allies = new System.Collections.Generic.List<Combatant>();
				var enemies = new System.Collections.Generic.List<Combatant>();
				ORK.Game.Combatants.Get(ref allies, ref enemies, this.user, true, Range.Battle,
					this.targetDead ? Consider.Ignore : Consider.No, Consider.Yes, null);
				
				this.AutoTarget(null, allies, enemies);
			}
		}
		
		// check if no target
		public override bool TargetNone()
		{
			return this.item.IsNoneTarget();
		}
		
		// checks range
		public override bool InRange(Combatant t)
		{
			// Returns false only when user and target are both present and the item reports the
			// target out of range; a missing user or target counts as in range.
			if (this.user != null && t != null && !this.item.InRange(this.user, t))
			{
				return false;
			}
			return true;
		}
		// checks range
		public override bool InRange(UnityEngine.Vector3 position)
		{
			// Without a user every position counts as in range; ClampToRange likewise leaves the
			// position unchanged.
			if (this.user != null)
			{
				return this.item.Setting.targetSettings.InUseRange(this.user, position, this.item);
			}
			return true;
		}
		// clamps the position to the range
		public override void ClampToRange(ref UnityEngine.Vector3 position)
		{
			if (this.user != null)
			{
				this.item.Setting.targetSettings.ClampToUseRange(this.user, ref position, this.item);
			}
		}
		
		// checks if the action can be used
		public override bool CanUse()
		{
			// ignoreCanUse bypasses every check. The third argument to item.CanUse is true only
			// while user costs are still unpaid. The item needs at least one target unless it is a
			// none-target item.
			return this.ignoreCanUse ||
				(this.user != null && !this.user.Status.IsDead &&
		        this.item.CanUse(this.user, false, !this.userConsumeDone) &&
		        (this.item.IsNoneTarget() || this.target.Count > 0));
		}
		
		#region Execution
		// action added notifier
		public override void ActionAdded()
		{
			if (ORK.ConsoleSettings.displayActions)
			{
				this.CreateStatusChangeInfos();
				
				if (this.item.Setting.ownConsoleAddAction)
				{
					this.item.Setting.consoleAddAction.Print(
						this.user, this.target, this.statusChangesTarget, this.item);
				}
				else
				{
					ORK.ConsoleSettings.actionAddItem.Print(
						this.user, this.target, this.statusChangesTarget, this.item);
				}
			}
			// OnSelection consumes at once; this sets userConsumeDone, so Calculate later passes
			// no user cost.
			if (this.item != null && UseCostAutoConsumeType.OnSelection == this.item.Setting.autoConsumeType)
			{
				this.ConsumeCosts();
			}
		}
		// the action start setup
		protected override void ActionStartSetup()
		{
			if (ORK.BattleTexts.showInfo)
			{
				if (this.item.Setting.ownBattleInfoText)
				{
					this.item.Setting.battleInfoText.Show(this.user, this.item.GetName(), this.item);
				}
				else
				{
					ORK.BattleTexts.itemInfo.Show(this.user, this.item.GetName(), this.item);
				}
			}
			
			if (ORK.ConsoleSettings.displayActions)
			{
				this.CreateStatusChangeInfos();
				
				if (this.item.Setting.ownConsoleAction)
				{
					this.item.Setting.consoleAction.Print(
						this.user, this.target, this.statusChangesTarget, this.item);
				}
				else
				{
					ORK.ConsoleSettings.actionItem.Print(
						this.user, this.target, this.statusChangesTarget, this.item);
				}
			}
			
			// The execution affect range is applied before the cost check, so WithoutTargets sees
			// the adjusted list. If that list is null or empty, costs are consumed here.
			this.target = this.GetTargetsWithAffectRange(AffectRangeType.Execution, this.item.Setting.targetSettings,
				this.target);
			
			// automatic cost consumption
			if (UseCostAutoConsumeType.Always == this.item.Setting.autoConsumeType ||
			    (UseCostAutoConsumeType.WithoutTargets == this.item.Setting.autoConsumeType && 
			 	 (this.target == null || this.target.Count == 0)))
			{
				this.ConsumeCosts();
			}
			
			// battle animation - custom start
			if (this.item.Setting.useStartAnimation)
			{
				// Events are gathered in order: optional start animation, then the item animation,
				// then optional end animation.
				this.user.GetBattleAnimation(BattleAnimationType.ItemStart, ref this.events);
			}
			// battle animation
			if (!this.user.GetItemAnimation(this.item.ID, ref this.events))
			{
				this.item.Setting.battleAnimation.GetBattleAnimation(this.user, ref this.events);
			}
			// battle animation - custom end
			if (this.item.Setting.useEndAnimation)
			{
				this.user.GetBattleAnimation(BattleAnimationType.ItemEnd, ref this.events);
			}
		}
		// calculation of the action
		public override void Calculate(System.Collections.Generic.List<Combatant> ts, float damageFactor,
		                               bool animate, UnityEngine.GameObject flyingTextTargetObject,
		                               ActionCalculationFinished notify)
		{
			// Each call reapplies the calculation affect range, and SetLatestDamage receives the
			// adjusted list.
			ts = this.GetTargetsWithAffectRange(AffectRangeType.Calculation, this.item.Setting.targetSettings, ts);
			
			this.SetLatestDamage(ts);
			
			if (this.user != null && (!this.user.Status.IsDead || this.item.Setting.allowDeadUser) &&
			    ts.Count > 0 && ts[0] != null)
			{
				this.CheckBestiary(ts);
				
#pragma warning disable
				// Only the first call after costs are unpaid passes userCost true. For example,
				// with two hits the first passes true and the second false, because the flag was
				// set in between.
				bool userCost = !this.userConsumeDone;
				this.userConsumeDone = true;
				
				// use item
				this.item.Setting.UseAccess(this.item, this.user, ts, 
					flyingTextTargetObject,
					true, animate, userCost, damageFactor,
					damageMultiplier, this.Variables,
					this.SelectedData,
					(results =>
					 	{
							// The counter is filled from the results before the caller is
							// notified.
							if (results != null)
							{
								results.GetCounter(this.counter);
							}
							if (notify != null)
							{
								notify(results);
							}	
						}), this);
#pragma warning restore
			}
			else if (notify != null)
			{
				// When the user cannot act or no valid target remains, the caller still gets a
				// null result, so the calculation chain can finish.
				notify(null);
			}
		}
		
		// consumes costs
		public override void ConsumeCosts()
		{
			if (this.item != null && this.user != null)
			{
				this.item.Setting.UseCosts(this.user, this.item, this.Variables, this.SelectedData);
			}
			// The flag is set even when item or user is null, so later CanUse and Calculate calls
			// treat costs as paid.
			this.userConsumeDone = true;
		}
		#endregion
		// action end setup
		protected override void ActionEndSetup()
		{
			// Resets the user's last ability ID to -1 and applies the item's reuse delay once the
			// action ends.
			this.user.Abilities.LastAbilityID = -1;
			this.item.Setting.SetReuseAfter(this.user, this.SelectedData);
		}
		#endregion
	}
}
