using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// Auto attack information class.
	/// </summary>
	public class AutoAttack : BaseData
	{
		#region Fields

		/// <summary>
		/// Type of the shortcut slot.
		/// </summary>
		[ORKEditorInfo(separator = true)]
		[ORKEditorLayout("type", AutoAttackType.ShortcutSlotAbility, endCheckGroup = true, autoInit = true)]
		public ShortcutSlot shortcutSlot;
		
		/// <summary>
		/// Auto attack type.
		/// </summary>
		[ORKEditorHelp("Auto Attack Type", "Select the type of auto attack that will be used:" +
			"\n- None: No auto attack is used." +
			"\n- Base Attack: Uses the combatant's base attack." +
			"\n- Counter Attack: Uses the combatant's counter attack." +
			"\n- Abiltiy: Uses a defined ability, can also use abilities not available to the combatant." +
			"\n- Shortcut Slot Ability: Uses an ability stored in a shortcut slot.", "")]
		public AutoAttackType type = AutoAttackType.None;
		
		/// <summary>
		/// Target type of the auto attack.
		/// </summary>
		[ORKEditorHelp("Target Type", "Select the possible targets for auto attacks:" +
			"\n- All: All combatants can be targeted (group/individual targets are prioritized)." +
			"\n- Group Targets: Only a selected group target is used." +
			"\n- Individual Targets: Only a selected individual target is used." +
			"\n- Group and Individual: Only a selected group or individual target is used.", "")]
		[ORKEditorLayout("type", AutoAttackType.None, elseCheckGroup = true, endCheckGroup = true)]
		public AutoAttackTargetType targetType = AutoAttackTargetType.All;
		
		/// <summary>
		/// The auto attack that will be used.
		/// Note that this ability does not need to be available for the combatant.
		/// </summary>
		[ORKEditorInfo(separator = true)]
		[ORKEditorLayout("type", AutoAttackType.Ability, endCheckGroup = true)]
		public ActiveAbilitySelection ability = new ActiveAbilitySelection();
		
		/// <summary>
		/// Interval between auto attacks in seconds (formula).
		/// </summary>
		[ORKEditorInfo("Time Interval (s)",
			"The time in seconds between 2 auto attacks." +
			"\nThe time starts counting after an auto attack (battle animation) is finished." +
			"\nUsing a formula has the used ability available as (local) selected data via the selected key 'action'.", "",
			endFoldout = true)]
		[ORKEditorLayout("type", AutoAttackType.None, elseCheckGroup = true, endCheckGroup = true)]
		public FloatValue intervalValue = new FloatValue(0);

		#endregion

		public AutoAttack()
		{
		}

		/// <summary>
		/// Applies flat keys on top of the base data. Each key only overrides its field when
		/// present, so missing keys keep the values already loaded.
		/// </summary>
		public override void SetData(DataObject data)
		{
			base.SetData(data);
			
			if (data.Contains<int>("abilityID"))
			{
				// The level is only read together with the ID, so a level without an ID is
				// ignored.
				data.Get("abilityID", ref this.ability.abilityID);
				data.Get("abilityLevel", ref this.ability.level);
			}

			if (data.Contains<float>("interval"))
			{
				float interval = 0.0f;
				data.Get("interval", ref interval);
				// A plain number becomes a fixed-value formula, e.g. 2.5 gives a constant 2.5
				// second interval.
				this.intervalValue = new FloatValue(interval);
			}

			if (data.Contains<bool>("active"))
			{
				bool active = false;
				data.Get("active", ref active);

				if (active)
				{
					// Reset so the 'active' flag is not reused as the 'useAbility' answer.
					// 'active' set without 'useAbility' set gives a base attack.
					active = false;
					data.Get("useAbility", ref active);
					
					if (active)
					{
						this.type = AutoAttackType.Ability;
					}
					else
					{
						this.type = AutoAttackType.BaseAttack;
					}
				}
				else
				{
					// An explicit false disables auto attacks, but an absent 'active' key leaves
					// the type unchanged.
					this.type = AutoAttackType.None;
				}
			}
		}
		
		/// <summary>
		/// Returns the auto attack.
		/// </summary>
		/// <param name="user">Combatant using the auto attack.</param>
		/// <returns>Returns the auto attack.</returns>
		public AbilityShortcut GetAbility(Combatant user)
		{
			if (AutoAttackType.BaseAttack == this.type)
			{
				return user.Abilities.GetCurrentBaseAttack();
			}
			else if (AutoAttackType.CounterAttack == this.type)
			{
				return user.Abilities.GetCounterAttack();
			}
			else if (AutoAttackType.Ability == this.type)
			{
				// The combatant's own shortcut is preferred, since it reflects what the combatant
				// has learned.
				AbilityShortcut ability = user.Abilities.Get(this.ability.abilityID);
				
				if (ability == null)
				{
					// Fallback so an ability the combatant doesn't have can still be used at the
					// configured level.
					ability = this.ability.CreateShortcut(AbilityState.None);
				}
				
				return ability;
			}
			else if (AutoAttackType.ShortcutSlotAbility == this.type)
			{
				Combatant shortcutUser;
				AbilityShortcut shortcut = this.shortcutSlot.GetShortcut(user, out shortcutUser) as AbilityShortcut;
				
				// The slot can resolve to another combatant's shortcut, which is rejected here.
				// The same null is returned for None or an empty slot.
				if (shortcut != null && user == shortcutUser)
				{
					return shortcut;
				}
			}

			return null;
		}
		
		/// <summary>
		/// Gets the auto attack interval.
		/// </summary>
		/// <param name="user">User.</param>
		/// <returns>The interval as time in seconds.</returns>
		public float GetInterval(Combatant user)
		{
			AbilityShortcut ability = this.GetAbility(user);
			// The ability's selected data is what exposes the 'action' key to the formula. It is
			// null when there is no auto attack.
			return this.intervalValue.GetValue(user, user, null,
				ability != null ? ability.GetSelectedData() : null);
		}
		
		/// <summary>
		/// Gets the action for an auto attack that is ready to use.
		/// </summary>
		/// <param name="user">Combatant that wants to use an auto attack.</param>
		/// <returns>Returns the action if it is ready, otherwise <c>null</c>.</returns>
		public BaseAction GetAction(Combatant user)
		{
			BaseAction action = null;
			
			// create action
			AbilityShortcut ability = this.GetAbility(user);
			// A non-null action implies a non-null ability, so the CanTarget calls below can use
			// ability directly.
			if (ability != null && ability.CanUse(user, false, true))
			{
				action = new AbilityAction(user, ability);
			}
			
			if (action != null)
			{
				if (AutoAttackTargetType.All == this.targetType)
				{
					// use group targets
					Combatant target = user.Group.SelectedTargets.GetAutoAttackTarget(user);

					// invalid target, use selected targets
					if (target == null || !ability.CanTarget(user, target))
					{
						// Only 'All' and 'Group and Individual' fall back from group targets to
						// the combatant's own selected targets.
						target = user.SelectedTargets.GetAutoAttackTarget(user);
					}
					
					// can target
					if (target != null && ability.CanTarget(user, target))
					{
						action.SetTarget(target);
					}
					else // get any valid target
					{
						// Only 'All' falls back further to any valid combatant in battle range.
						// The previous battle targets are passed first.
						System.Collections.Generic.List<Combatant> g = new System.Collections.Generic.List<Combatant>();
						System.Collections.Generic.List<Combatant> p = new System.Collections.Generic.List<Combatant>();
						ORK.Game.Combatants.Get(ref g, ref p, user, true, Range.Battle, Consider.Ignore, Consider.Yes, null);

						action.AutoTarget(user.Battle.LastTargets, g, p);
					}
				}
				else if (AutoAttackTargetType.GroupTargets == this.targetType)
				{
					// use group targets
					Combatant target = user.Group.SelectedTargets.GetAutoAttackTarget(user);
					
					// can target
					if (target != null && ability.CanTarget(user, target))
					{
						action.SetTarget(target);
					}
				}
				else if (AutoAttackTargetType.IndividualTargets == this.targetType)
				{
					// use selected targets
					Combatant target = user.SelectedTargets.GetAutoAttackTarget(user);
					
					// can target
					if (target != null && ability.CanTarget(user, target))
					{
						action.SetTarget(target);
					}
				}
				else if (AutoAttackTargetType.GroupAndIndividual == this.targetType)
				{
					// use group targets
					Combatant target = user.Group.SelectedTargets.GetAutoAttackTarget(user);

					// invalid target, use selected targets
					if (target == null || !ability.CanTarget(user, target))
					{
						target = user.SelectedTargets.GetAutoAttackTarget(user);
					}
					
					// can target
					if (target != null && ability.CanTarget(user, target))
					{
						action.SetTarget(target);
					}
				}
				
				// set auto attack flag
				action.autoAttackFlag = true;
				
				// The other target types don't fall back, so an invalid selection ends here with
				// no target. The caller then receives null and no attack happens.
				if (!action.InRange() || action.target == null || action.target.Count == 0)
				{
					// no target or not in range
					action = null;
				}
			}

			return action;
		}
	}
}
