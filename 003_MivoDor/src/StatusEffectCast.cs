using UnityEngine;
namespace MivoDor
{
	/// <summary>
	/// This class stores information about a chance to add or remove a status effect.
	/// </summary>
	[System.Serializable]
	public class StatusEffectCast : BaseData
	{
		[ORKEditorHelp("Change", "Select how the status effect will be changed:\n" +
			"- None: No change.\n" +
			"- Add: The status effect is added to the combatant.\n" +
			"- Remove: The status effect is removed from the combatant.\n" +
			"- Toggle: The status effect is toggled, i.e. if the effect is added, it will be removed; if the effect isn't added," +
			" it will be added.",
			"")]
		[ORKEditorInfo(isEnumToolbar=true, toolbarWidth=75)]
		public EffectCast effectCast = EffectCast.None;

		[ORKEditorHelp("Switch User/Target", "User and target will be switched, i.e. the user will become the target and the target " +
			"become the user.\n" +
			"E.g. for 'Attack Status Effects', the status effect will be applied to the attacker instead of the target.\n" +
			"Please note that this also switches user and target for the (optional) requirement checks.", "")]
		[ORKEditorLayout("effectCast", EffectCast.None, elseCheckGroup=true)]
		public bool switchUserTarget = false;

		[ORKEditorHelp("Use Effect Type", "Use all status effects of a selected status effect type.\n" +
			"If disabled, a single selected status effect will be used.", "")]
		public bool useType = false; 
		[ORKEditorHelp("Status Effect Type", "Select the status effect type that will be used.\n" +
			"All status effects of the selected type will be used.", "")]
		[ORKEditorLayout("useType", true)]
		public int typeID = 0;
		[ORKEditorHelp("Status Effect", "Select the status effect that will be used.", "")]
		[ORKEditorLayout(elseCheckGroup=true, endCheckGroup=true)]
		public int effectID = 0;

		[ORKEditorHelp("Remove Type", "Select which status effects of the defined type should be removed:\n" +
			"- All: Removes all effects of the type.\n" +
			"- Random: Removes a random effect of the type.\n" +
			"- First: Removes the first added (oldest) effect of the type.\n" +
			"- Last: Removes the last added (newest) effect of the type.", "")]
		public EffectTypeRemoveType typeRemoveType = EffectTypeRemoveType.All;

		[ORKEditorHelp("Override Hit Chance", "Override the status effect's hit chance.\n" +
			"If disabled, the status effect's hit chance is used.", "")]
		public bool ownHitChance = false;

		[ORKEditorHelp("Calculate Hit Chance", "If the status effect is applied will be decided by a formula.\n" +
			"If disabled, the status effect will always be applied.", "")]
		[ORKEditorLayout("ownHitChance", true, setDefault=true, defaultValue=false)]
		public bool useHitChance = false;
		[ORKEditorInfo("Hit Chance (%)", "Define the hit chance.\n" +
			"The status effect applies if a random float number between two values (default 0 and 100, you can change this in the game " +
			"settings) is less or equal to this value.",
			"", endFoldout=true)]
		[ORKEditorLayout("useHitChance", true, endCheckGroup=true, endGroups=3, autoInit=true)]
		public FloatValue hitChance;
		[ORKEditorHelp("Force", "The status effect change is forced and ignores the target's status effect immunities.\n" +
			"The hit chance is still used.", "")]
		public bool force = false;

		[ORKEditorHelp("Remove Single (Stack)", "Only a single instance of this status effect will be removed.\n" +
			"If disabled, all applied instances will be removed.\n" +
			"Use this option if you only want to remove one effect from stacked effects.", "")]
		public bool removeSingle = false;

		[ORKEditorInfo("Requirements", "Optionally use status requirements or variable conditions on the user or target to " +
			"determine if this status effect cast will be used.", "")]
		[ORKEditorHelp("Use Requirements", "Select if status requirements and variable conditions will be checked:\n" +
			"- None: No requirements.\n" +
			"- User: The user will be checked.\n" +
			"- Target: The target will be checked.\n" +
			"The status effect change will only happen if the check is valid.", "")]
		public RequirementTargetType requirementType = RequirementTargetType.None;
		[ORKEditorInfo(endFoldout=true, separator=true)]
		[ORKEditorLayout("requirementType", RequirementTargetType.None, elseCheckGroup=true, endCheckGroup=true, endGroups=2,
			autoInit=true)]
		public SimpleCombatantRequirement requirement;

		/// <summary>
		/// Checks if the status effect can be applied by this status effect cast.
		/// </summary>
		/// <returns><c>true</c>, if the effect can be applied, <c>false</c> otherwise.</returns>
		/// <param name="combatant">Combatant.</param>
		/// <param name="effectID">Effect ID.</param>
		/// <param name="handler">Additional variable handler.</param>
		public bool CanApplyEffect(Combatant combatant, int effectID, VariableHandler handler)
		{
			// Only a Remove cast can veto adding: a matching effect whose requirements pass is
			// blocked, so this cast acts as an immunity. Add, Toggle and None casts always allow
			// it.
			if(EffectCast.Remove == this.effectCast)
			{
				if(this.useType)
				{
					// Type mode blocks every effect whose type equals typeID, not just one effect;
					// effectID here is the effect being tested, not the field.
					if(ORK.StatusEffects.Get(effectID).typeID == this.typeID)
					{
						// The same combatant is passed as user and target, so a User or Target
						// requirement checks that one combatant either way.
						if(this.CheckRequirements(combatant, combatant, handler))
						{
							return false;
						}
					}
				}
				else if(this.effectID == effectID && this.CheckRequirements(combatant, combatant, handler))
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Checks if the status effect can be removed by this status effect cast.
		/// </summary>
		/// <returns><c>true</c>, if the effect can be removed, <c>false</c> otherwise.</returns>
		/// <param name="combatant">Combatant.</param>
		/// <param name="effectID">Effect ID.</param>
		/// <param name="handler">Additional variable handler.</param>
		public bool CanRemoveEffect(Combatant combatant, int effectID, VariableHandler handler)
		{
			// Mirror of CanApplyEffect: a matching Add cast whose requirements pass keeps the
			// effect from being removed, so it stays on while this cast is active.
			if(EffectCast.Add == this.effectCast)
			{
				if(this.useType)
				{
					if(ORK.StatusEffects.Get(effectID).typeID == this.typeID)
					{
						if(this.CheckRequirements(combatant, combatant, handler))
						{
							return false;
						}
					}
				}
				else if(this.effectID == effectID && this.CheckRequirements(combatant, combatant, handler))
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Change the status effect of the target, using the status effect cast.
		/// </summary>
		/// <param name="user">User.</param>
		/// <param name="target">Target.</param>
		/// <param name="isAutoEffect">Indicating whether this is an auto effect.</param>
		/// <param name="source">Source.</param>
		/// <param name="handler">Additional variable handler.</param>
		/// <param name="castLocalVariables">Cast local variable handler.</param>
		/// <param name="castSelectedData">Cast selected data handler.</param>
		public void ChangeEffect(Combatant user, Combatant target, bool isAutoEffect, object source, VariableHandler handler,
			VariableHandler castLocalVariables, SelectedDataHandler castSelectedData)
		{
			if(EffectCast.None != this.effectCast)
			{
				// The swap runs before the null check and the requirement check, so a User
				// requirement then tests the original target and the reverse.
				if(this.switchUserTarget)
				{
					var temp = user;
					user = target;
					target = temp;
				}
				// A null user or target makes the whole cast a no-op, including Remove, which does
				// not need the user.
				if(user != null && target != null && this.CheckRequirements(user, target, handler))
				{
					// Remove by type goes through RemoveType so typeRemoveType (All, Random,
					// First, Last) applies; Add and Toggle by type go effect by effect below.
					if(this.useType)
					{
						if(EffectCast.Remove == this.effectCast)
						{
							target.Status.Effects.RemoveType(this.typeID, this.typeRemoveType, this.force, source);
						}
						else
						{
							// Every effect of the type is changed on its own, so each Add rolls
							// its own hit chance and Toggle flips each one apart. With three
							// effects of the type, an Add cast can apply zero to three of them.
							for(int i = 0; i < ORK.StatusEffects.Count; i++)
							{
								if(ORK.StatusEffects.Get(i).typeID == this.typeID)
								{
									this.Change(i, user, target, isAutoEffect, source, castLocalVariables, castSelectedData);
								}
							}
						}
					}
					else
					{
						this.Change(this.effectID, user, target, isAutoEffect, source, castLocalVariables, castSelectedData);
					}
				}
			}
		}

		/// <summary>
		/// Change the status effect of the target.
		/// </summary>
		/// <param name="id">Identifier.</param>
		/// <param name="user">User.</param>
		/// <param name="target">Target.</param>
		/// <param name="isAutoEffect">If set to <c>true</c> is auto effect.</param>
		/// <param name="source">Source.</param>
		/// <param name="castLocalVariables">Cast local variable handler.</param>
		/// <param name="castSelectedData">Cast selected data handler.</param>
		private void Change(int id, Combatant user, Combatant target, bool isAutoEffect, object source, VariableHandler castLocalVariables,
			SelectedDataHandler castSelectedData)
		{
			if(EffectCast.Add == this.effectCast)
			{
				// This cast is passed only when it overrides the hit chance, so its CheckHit takes
				// the place of the effect's own; with null the effect's own hit chance is used.
				target.Status.Effects.Add(id, user, this.ownHitChance ? this : null, this.force, isAutoEffect, source, 
					castLocalVariables, castSelectedData);
			}
			else if(EffectCast.Remove == this.effectCast)
			{
				target.Status.Effects.Remove(id, this.force, this.removeSingle, source);
			}
			else if(EffectCast.Toggle == this.effectCast)
			{
				if(target.Status.Effects.IsApplied(id))
				{
					// Toggle always removes every stacked instance, ignoring removeSingle, so a
					// toggle off clears the effect fully.
					target.Status.Effects.Remove(id, this.force, false, source);
				}
				else
				{
					target.Status.Effects.Add(id, user, this.ownHitChance ? this : null, this.force, isAutoEffect, source,
						castLocalVariables, castSelectedData);
				}
			}
		}

		/// <summary>
		/// Checks the requirements.
		/// </summary>
		/// <returns><c>true</c>, if requirements are passed, <c>false</c> otherwise.</returns>
		/// <param name="user">User.</param>
		/// <param name="target">Target.</param>
		/// <param name="handler">Additional variable handler.</param>
		public bool CheckRequirements(Combatant user, Combatant target, VariableHandler handler)
		{
			// Requirements are not checked against force; force only bypasses immunities further
			// on.
			if(RequirementTargetType.None == this.requirementType)
			{
				return true;
			}
			else if(RequirementTargetType.User == this.requirementType)
			{
				return this.requirement.Check(user, handler);
			}
			else if(RequirementTargetType.Target == this.requirementType)
			{
				return this.requirement.Check(target, handler);
			}
			// Any other requirement type counts as passed.
			return true;
		}

		/// <summary>
		/// Remove the own applied effects. Ignores the types remove type.
		/// </summary>
		/// <param name="target">Target.</param>
		/// <param name="source">Source.</param>
		public void RemoveEffect(Combatant target, object source)
		{
			// Only an Add cast undoes what it added, so Remove and Toggle casts leave effects
			// alone here. In type mode every effect of the type is removed, whichever
			// typeRemoveType is set.
			if(EffectCast.Add == this.effectCast)
			{
				if(this.useType)
				{
					for(int i = 0; i < ORK.StatusEffects.Count; i++)
					{
						if(ORK.StatusEffects.Get(i).typeID == this.typeID)
						{
							// All instances are removed, not one, ignoring removeSingle.
							target.Status.Effects.Remove(i, this.force, false, source);
						}
					}
				}
				else
				{
					target.Status.Effects.Remove(this.effectID, this.force, false, source);
				}
			}
		}

		/// <summary>
		/// Checks if the status effect is applied.
		/// </summary>
		/// <returns><c>true</c>, if hit is checked, <c>false</c> otherwise.</returns>
		/// <param name="user">User.</param>
		/// <param name="target">Target.</param>
		public bool CheckHit(Combatant user, Combatant target)
		{
			// With useHitChance off the hit always succeeds, so an override that skips the
			// calculation makes the effect always apply. CheckRandom tests the value against the
			// game settings' random range, 0 to 100 by default; a value of 100 always hits in that
			// range.
			return !this.useHitChance || ORK.GameSettings.CheckRandom(this.hitChance.GetValue(user, target));
		}

		/// <summary>
		/// Calculates the status effect preview information bonus.
		/// </summary>
		/// <param name="info">Information.</param>
		public void GetBonus(ref StatusPreviewInformation info)
		{
			// Add casts count as auto effects in the preview and Remove casts as immunities,
			// matching the veto in CanApplyEffect. Toggle and None add nothing, since the outcome
			// depends on the current state.
			if(EffectCast.Add == this.effectCast)
			{
				if(this.useType)
				{
					for(int i = 0; i < ORK.StatusEffects.Count; i++)
					{
						if(ORK.StatusEffects.Get(i).typeID == this.typeID)
						{
							info.AddAutoEffect(i);
						}
					}
				}
				else
				{
					info.AddAutoEffect(this.effectID);
				}
			}
			else if(EffectCast.Remove == this.effectCast)
			{
				if(this.useType)
				{
					// Type mode lists every effect of the type as an immunity, even though a
					// Remove by type with Random, First or Last takes off just one effect when
					// cast.
					for(int i = 0; i < ORK.StatusEffects.Count; i++)
					{
						if(ORK.StatusEffects.Get(i).typeID == this.typeID)
						{
							info.AddImmunityEffect(i);
						}
					}
				}
				else
				{
					info.AddImmunityEffect(this.effectID);
				}
			}
		}
	}
}
