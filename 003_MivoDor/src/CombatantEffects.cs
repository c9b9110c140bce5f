using System.Collections.Generic;

namespace MivoDor
{
	/// <summary>
	/// The status effects applied to a combatant, the blocks they set and their durations.
	/// </summary>
	public class CombatantEffects : ISaveData
	{
		private Combatant owner;

		private List<StatusEffect> effect = new List<StatusEffect>();

		private List<int> autoEffects = new List<int>();

		private bool checkAutoEffects = false;

		private NotifyCombatantStatusEffect changedHandler;

		/// <summary>
		/// Occurs when a status effect was added or removed.
		/// </summary>
		public event NotifyCombatantStatusEffect Changed
		{
			add { this.changedHandler += value; }
			remove { this.changedHandler -= value; }
		}

		/// <summary>
		/// Creates the status effects of a combatant.
		/// </summary>
		/// <param name="owner">The combatant.</param>
		public CombatantEffects(Combatant owner)
		{
			this.owner = owner;
		}

		/// <summary>
		/// The number of applied status effects.
		/// </summary>
		public int Count
		{
			get { return this.effect.Count; }
		}

		/// <summary>
		/// Gets the applied status effects that are shown in HUDs (not hidden).
		/// </summary>
		public List<StatusEffect> GetHUDEffects()
		{
			List<StatusEffect> list = new List<StatusEffect>();
			for(int i = 0; i < this.effect.Count; i++)
			{
				if(!this.effect[i].Setting.hidden)
				{
					list.Add(this.effect[i]);
				}
			}
			return list;
		}

		/// <summary>
		/// The number of applied status effects that are shown in HUDs.
		/// </summary>
		public int GetHUDEffectsCount()
		{
			return this.GetHUDEffects().Count;
		}

		/// <summary>
		/// True if the status effect is applied.
		/// </summary>
		/// <param name="effectID">The status effect ID.</param>
		public bool IsApplied(int effectID)
		{
			return this.GetStackedCount(effectID) > 0;
		}

		/// <summary>
		/// The number of applied instances of the status effect.
		/// </summary>
		/// <param name="effectID">The status effect ID.</param>
		public int GetStackedCount(int effectID)
		{
			int count = 0;
			for(int i = 0; i < this.effect.Count; i++)
			{
				if(this.effect[i].ID == effectID)
				{
					count++;
				}
			}
			return count;
		}

		private StatusEffect GetFirst(int effectID)
		{
			for(int i = 0; i < this.effect.Count; i++)
			{
				if(this.effect[i].ID == effectID)
				{
					return this.effect[i];
				}
			}
			return null;
		}

		#region Add and remove
		/// <summary>
		/// Adds a status effect.
		/// </summary>
		/// <param name="effectID">The status effect ID.</param>
		/// <param name="user">The combatant applying the effect.</param>
		/// <param name="cast">The cast (for its hit chance), or <c>null</c>.</param>
		/// <param name="force">If set to <c>true</c> immunities are ignored.</param>
		/// <param name="isAutoEffect">If set to <c>true</c> the effect is an auto effect.</param>
		/// <param name="source">The source of the effect.</param>
		public bool Add(int effectID, Combatant user, StatusEffectCast cast, bool force, bool isAutoEffect, object source)
		{
			return this.Add(effectID, user, cast, force, isAutoEffect, source, null, null);
		}

		/// <summary>
		/// Adds a status effect: a stackable effect adds a new instance (up to its maximum stack),
		/// otherwise an applied effect is cast again.
		/// </summary>
		/// <param name="effectID">The status effect ID.</param>
		/// <param name="user">The combatant applying the effect.</param>
		/// <param name="cast">The cast (for its hit chance), or <c>null</c>.</param>
		/// <param name="force">If set to <c>true</c> immunities are ignored.</param>
		/// <param name="isAutoEffect">If set to <c>true</c> the effect is an auto effect.</param>
		/// <param name="source">The source of the effect.</param>
		/// <param name="castLocalVariables">Local variables of the cast.</param>
		/// <param name="castSelectedData">Selected data of the cast.</param>
		public bool Add(int effectID, Combatant user, StatusEffectCast cast, bool force, bool isAutoEffect, object source,
			VariableHandler castLocalVariables, SelectedDataHandler castSelectedData)
		{
			if(effectID < 0 || effectID >= ORK.StatusEffects.Count)
			{
				return false;
			}
			StatusEffectSetting setting = ORK.StatusEffects.Get(effectID);
			StatusEffect applied = this.GetFirst(effectID);
			if(applied != null &&
				(EffectStacking.None == setting.stackable ||
				(setting.setMaxStack && this.GetStackedCount(effectID) >= setting.maxStack)))
			{
				if(applied.ReApply(user, cast, castLocalVariables, castSelectedData))
				{
					applied.ShowAddText(this.owner, true, !setting.ownConsoleReapply);
					if(setting.ownConsoleReapply && !setting.hidden && ORK.ConsoleSettings.displayStatus)
					{
						setting.consoleReapply.Print(this.owner, applied);
					}
					this.owner.UI.MarkChangeEffectTime();
					return true;
				}
				return false;
			}
			StatusEffect newEffect = new StatusEffect(effectID);
			if(newEffect.ApplyEffect(user, this.owner, cast, force, source, castLocalVariables, castSelectedData))
			{
				this.effect.Add(newEffect);
				if(setting.recastOnStack && applied != null)
				{
					for(int i = 0; i < this.effect.Count; i++)
					{
						if(this.effect[i].ID == effectID && this.effect[i] != newEffect)
						{
							this.effect[i].ReApply(user, cast, castLocalVariables, castSelectedData);
						}
					}
				}
				newEffect.AddPrefabs(this.owner);
				newEffect.ShowAddText(this.owner, true, true);
				this.EffectChanged(newEffect);
				return true;
			}
			newEffect.ShowMissText(this.owner, true, true);
			return false;
		}

		/// <summary>
		/// Takes an applied status effect off the combatant.
		/// </summary>
		/// <param name="effect">The status effect.</param>
		/// <param name="showFlyingText">If set to <c>true</c> the remove flying text is shown.</param>
		/// <param name="showConsole">If set to <c>true</c> the remove console text is shown.</param>
		public void Remove(StatusEffect effect, bool showFlyingText, bool showConsole)
		{
			if(this.effect.Remove(effect))
			{
				effect.DestroyPrefabs();
				effect.ShowRemoveText(this.owner, showFlyingText, showConsole);
				this.EffectChanged(effect);
			}
		}

		/// <summary>
		/// Removes the status effect (all instances or a single one).
		/// </summary>
		/// <param name="effectID">The status effect ID.</param>
		/// <param name="force">If set to <c>true</c> auto effects are removed, too.</param>
		/// <param name="single">If set to <c>true</c> only one instance is removed.</param>
		/// <param name="source">The source of the removal.</param>
		public void Remove(int effectID, bool force, bool single, object source)
		{
			if(force || this.CanRemoveEffect(effectID))
			{
				for(int i = this.effect.Count - 1; i >= 0; i--)
				{
					if(i < this.effect.Count && this.effect[i].ID == effectID)
					{
						this.effect[i].RemoveEffect(this.owner, true, true, true);
						if(single)
						{
							return;
						}
					}
				}
			}
		}

		/// <summary>
		/// Removes status effects of a status effect type.
		/// </summary>
		/// <param name="typeID">The status effect type ID.</param>
		/// <param name="removeType">Which effects of the type are removed.</param>
		/// <param name="force">If set to <c>true</c> auto effects are removed, too.</param>
		/// <param name="source">The source of the removal.</param>
		public void RemoveType(int typeID, EffectTypeRemoveType removeType, bool force, object source)
		{
			List<StatusEffect> list = new List<StatusEffect>();
			for(int i = 0; i < this.effect.Count; i++)
			{
				if(this.effect[i].Setting.typeID == typeID &&
					(force || this.CanRemoveEffect(this.effect[i].ID)))
				{
					list.Add(this.effect[i]);
				}
			}
			if(list.Count > 0)
			{
				if(EffectTypeRemoveType.First == removeType)
				{
					list.RemoveRange(1, list.Count - 1);
				}
				else if(EffectTypeRemoveType.Last == removeType)
				{
					list.RemoveRange(0, list.Count - 1);
				}
				else if(EffectTypeRemoveType.Random == removeType)
				{
					StatusEffect random = list[UnityEngine.Random.Range(0, list.Count)];
					list.Clear();
					list.Add(random);
				}
				for(int i = 0; i < list.Count; i++)
				{
					list[i].RemoveEffect(this.owner, true, true, true);
				}
			}
		}

		/// <summary>
		/// True if the status effect can be applied (the combatant isn't immune to it).
		/// </summary>
		/// <param name="effectID">The status effect ID.</param>
		public bool CanApplyEffect(int effectID)
		{
			return !this.owner.Status.IsEffectImmune(effectID);
		}

		/// <summary>
		/// True if the status effect can be removed (it isn't an auto effect).
		/// </summary>
		/// <param name="effectID">The status effect ID.</param>
		public bool CanRemoveEffect(int effectID)
		{
			return !this.owner.Status.IsAutoEffect(effectID);
		}

		/// <summary>
		/// Applies the auto effects of the bonuses and removes auto effects that aren't given
		/// any longer.
		/// </summary>
		/// <param name="effectIDs">The auto effect IDs.</param>
		public void SetAutoEffects(List<int> effectIDs)
		{
			for(int i = 0; i < this.autoEffects.Count; i++)
			{
				if(!effectIDs.Contains(this.autoEffects[i]))
				{
					this.Remove(this.autoEffects[i], true, false, this);
				}
			}
			this.autoEffects = new List<int>(effectIDs);
			for(int i = 0; i < this.autoEffects.Count; i++)
			{
				if(!this.IsApplied(this.autoEffects[i]))
				{
					this.Add(this.autoEffects[i], this.owner, null, true, true, this);
				}
			}
		}

		/// <summary>
		/// Marks the status effects with auto apply or remove requirements to be checked with the
		/// next tick.
		/// </summary>
		public void MarkAutoEffectCheck()
		{
			this.checkAutoEffects = true;
		}

		/// <summary>
		/// Registers the status effects that apply or remove themselves on requirements to the
		/// combatant's changes their requirements depend on, and marks them to be checked.
		/// </summary>
		public void RegisterAutoEffects()
		{
			for(int i = 0; i < ORK.StatusEffects.Count; i++)
			{
				StatusEffectSetting setting = ORK.StatusEffects.Get(i);
				for(int k = 0; setting.autoApply && k < setting.applyRequirement.Length; k++)
				{
					setting.applyRequirement[k].RegisterStatusChanges(this.owner, setting);
				}
				for(int k = 0; setting.autoRemove && k < setting.removeRequirement.Length; k++)
				{
					setting.removeRequirement[k].RegisterStatusChanges(this.owner, setting);
				}
			}
			this.checkAutoEffects = true;
		}

		/// <summary>
		/// Removes the status effects that end on death.
		/// </summary>
		public void RemoveOnDeath()
		{
			for(int i = this.effect.Count - 1; i >= 0; i--)
			{
				if(i < this.effect.Count && this.effect[i].Setting.endOnDeath)
				{
					this.effect[i].RemoveEffect(this.owner, true, true, true);
				}
			}
		}

		/// <summary>
		/// Removes the status effects that end with the battle.
		/// </summary>
		public void RemoveOnBattleEnd()
		{
			for(int i = this.effect.Count - 1; i >= 0; i--)
			{
				if(i < this.effect.Count && this.effect[i].Setting.endWithBattle)
				{
					this.effect[i].RemoveEffect(this.owner, true, true, true);
				}
			}
		}

		private void EffectChanged(StatusEffect changed)
		{
			this.owner.Status.MarkResetStatus();
			this.owner.UI.MarkChangeEffectTime();
			if(this.changedHandler != null)
			{
				this.changedHandler(this.owner, changed);
			}
			this.owner.FireChanged();
		}
		#endregion

		#region End checks
		/// <summary>
		/// Removes the status effects that end when the combatant is attacked.
		/// </summary>
		public void CheckEndAttack()
		{
			for(int i = this.effect.Count - 1; i >= 0; i--)
			{
				if(i < this.effect.Count && this.effect[i].Setting.endOnAttack)
				{
					this.effect[i].RemoveEffect(this.owner, false, true, true);
				}
			}
		}

		/// <summary>
		/// Removes the status effects that end when an ability is used on the combatant.
		/// </summary>
		/// <param name="abilityID">The ability ID.</param>
		/// <param name="typeID">The ability type ID.</param>
		public void CheckEndAbility(int abilityID, int typeID)
		{
			for(int i = this.effect.Count - 1; i >= 0; i--)
			{
				if(i < this.effect.Count && this.effect[i].Setting.EndOnAbility(abilityID, typeID))
				{
					this.effect[i].RemoveEffect(this.owner, false, true, true);
				}
			}
		}

		/// <summary>
		/// Removes the status effects that end when an item is used on the combatant.
		/// </summary>
		/// <param name="itemID">The item ID.</param>
		/// <param name="typeID">The item type ID.</param>
		public void CheckEndItem(int itemID, int typeID)
		{
			for(int i = this.effect.Count - 1; i >= 0; i--)
			{
				if(i < this.effect.Count && this.effect[i].Setting.EndOnItem(itemID, typeID))
				{
					this.effect[i].RemoveEffect(this.owner, false, true, true);
				}
			}
		}

		/// <summary>
		/// Uses the attack status effects of the combatant's bonuses on a target.
		/// </summary>
		/// <param name="target">The attacked combatant.</param>
		public void UseAttackEffects(Combatant target)
		{
			this.owner.Setting.autoEffects.UseAttackEffects(this.owner, target, this.owner.Variables, null, null);
			Class current = this.owner.Class.Current;
			if(current != null)
			{
				current.autoEffects.UseAttackEffects(this.owner, target, this.owner.Variables, null, null);
			}
		}

		/// <summary>
		/// Uses the defence status effects of the combatant's bonuses on an attacker.
		/// </summary>
		/// <param name="user">The attacking combatant.</param>
		public void UseDefenceEffects(Combatant user)
		{
			this.owner.Setting.autoEffects.UseDefenceEffects(user, this.owner, this.owner.Variables, null, null);
			Class current = this.owner.Class.Current;
			if(current != null)
			{
				current.autoEffects.UseDefenceEffects(user, this.owner, this.owner.Variables, null, null);
			}
		}
		#endregion

		#region Blocks
		private bool Any(System.Predicate<StatusEffectSetting> check)
		{
			for(int i = 0; i < this.effect.Count; i++)
			{
				if(check(this.effect[i].Setting))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// True if an effect blocks all actions.
		/// </summary>
		public bool BlockAllActions
		{
			get { return this.Any(s => s.blockAllActions); }
		}

		/// <summary>
		/// True if an effect stops the movement.
		/// </summary>
		public bool StopMovement
		{
			get { return this.Any(s => s.stopMovement); }
		}

		/// <summary>
		/// True if an effect forces AI control.
		/// </summary>
		public bool ForceAIControlled
		{
			get { return this.Any(s => s.forceAIControlled); }
		}

		/// <summary>
		/// True if an effect makes the combatant attack automatically.
		/// </summary>
		public bool AutoAttack
		{
			get { return this.Any(s => s.autoAttack); }
		}

		/// <summary>
		/// True if an effect makes the combatant attack allies.
		/// </summary>
		public bool AttackAllies
		{
			get { return this.Any(s => s.attackAllies); }
		}

		/// <summary>
		/// True if an effect blocks the base attack.
		/// </summary>
		public bool BlockAttack
		{
			get { return this.Any(s => s.blockAttack); }
		}

		/// <summary>
		/// True if an effect blocks defending.
		/// </summary>
		public bool BlockDefend
		{
			get { return this.Any(s => s.blockDefend); }
		}

		/// <summary>
		/// True if an effect blocks escaping.
		/// </summary>
		public bool BlockEscape
		{
			get { return this.Any(s => s.blockEscape); }
		}

		/// <summary>
		/// True if an effect blocks changing the equipment.
		/// </summary>
		public bool BlockEquipmentChange
		{
			get { return this.Any(s => s.blockEquipmentChange); }
		}

		/// <summary>
		/// True if an effect makes the combatant immune to turn order changes.
		/// </summary>
		public bool NoTurnOrderChange
		{
			get { return this.Any(s => s.noTurnOrderChange); }
		}

		/// <summary>
		/// True if an effect makes the combatant immune to removing its turn.
		/// </summary>
		public bool NoTurnRemove
		{
			get { return this.Any(s => s.noTurnRemove); }
		}

		/// <summary>
		/// True if an effect blocks using items.
		/// </summary>
		public bool BlockItems
		{
			get { return this.Any(s => s.blockItems); }
		}

		/// <summary>
		/// True if an effect reflects abilities.
		/// </summary>
		public bool Reflect
		{
			get { return this.Any(s => s.reflectAbilities); }
		}

		/// <summary>
		/// True if an effect blocks using the ability.
		/// </summary>
		/// <param name="abilityID">The ability ID.</param>
		/// <param name="typeID">The ability type ID.</param>
		public bool IsAbilityUseBlocked(int abilityID, int typeID)
		{
			return this.Any(s => s.IsAbilityUseBlocked(abilityID, typeID));
		}

		/// <summary>
		/// True if an effect blocks using the item.
		/// </summary>
		/// <param name="itemID">The item ID.</param>
		/// <param name="typeID">The item type ID.</param>
		public bool IsItemUseBlocked(int itemID, int typeID)
		{
			return this.Any(s => s.IsItemUseBlocked(itemID, typeID));
		}

		/// <summary>
		/// True if an effect blocks status changes of attacks.
		/// </summary>
		public bool IsAttackChangesBlocked()
		{
			return this.Any(s => s.blockChangesAttacks);
		}

		/// <summary>
		/// True if an effect blocks status changes of the ability.
		/// </summary>
		/// <param name="abilityID">The ability ID.</param>
		/// <param name="typeID">The ability type ID.</param>
		public bool IsAbilityChangesBlocked(int abilityID, int typeID)
		{
			return this.Any(s => s.IsAbilityChangesBlocked(abilityID, typeID));
		}

		/// <summary>
		/// True if an effect blocks status changes of the item.
		/// </summary>
		/// <param name="itemID">The item ID.</param>
		/// <param name="typeID">The item type ID.</param>
		public bool IsItemChangesBlocked(int itemID, int typeID)
		{
			return this.Any(s => s.IsItemChangesBlocked(itemID, typeID));
		}

		/// <summary>
		/// True if no effect blocks the change of the status value.
		/// </summary>
		/// <param name="statusID">The status value ID.</param>
		/// <param name="change">The change.</param>
		public bool CanChangeStatusValue(int statusID, int change)
		{
			for(int i = 0; i < this.effect.Count; i++)
			{
				if(!this.effect[i].CanChangeStatusValue(statusID, change))
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Gets the attack attributes set by the effects (-1 where none is set).
		/// </summary>
		public int[] GetAttackAttributes()
		{
			int[] id = ArrayHelper.CreateArray<int>(ORK.AttackAttributes.Count, -1);
			for(int i = 0; i < this.effect.Count; i++)
			{
				AttackAttributeSelection[] set = this.effect[i].Setting.setAtkAttribute;
				for(int n = 0; n < set.Length; n++)
				{
					id[set[n].index] = set[n].subIndex;
				}
			}
			return id;
		}

		/// <summary>
		/// Gets the defence attribute IDs set by the effects (-1 where none is set).
		/// </summary>
		public int[] GetDefenceAttributeIDs()
		{
			int[] id = ArrayHelper.CreateArray<int>(ORK.DefenceAttributes.Count, -1);
			for(int i = 0; i < this.effect.Count; i++)
			{
				this.effect[i].Setting.GetDefenceAttributeIDs(ref id);
			}
			return id;
		}
		#endregion

		#region Bonus and changes
		/// <summary>
		/// Adds the bonuses of the applied effects to the status preview information.
		/// </summary>
		/// <param name="info">The status preview information.</param>
		public void GetBonus(ref StatusPreviewInformation info)
		{
			for(int i = 0; i < this.effect.Count; i++)
			{
				this.effect[i].Setting.bonus.GetBonus(ref info);
			}
		}

		/// <summary>
		/// Adds the status value changes of the effects again after a status reset.
		/// </summary>
		/// <param name="isCombined">If set to <c>true</c> the combined status values are changed.</param>
		public void ResetChange(bool isCombined)
		{
			for(int i = 0; i < this.effect.Count; i++)
			{
				this.effect[i].ResetChange(this.owner, isCombined);
			}
		}
		#endregion

		#region Ticks
		/// <summary>
		/// Updates the effects' timed changes and durations, and checks auto effects.
		/// </summary>
		/// <param name="time">The time since the last tick.</param>
		public void Tick(float time)
		{
			bool checkBounds = false;
			for(int i = this.effect.Count - 1; i >= 0; i--)
			{
				if(i < this.effect.Count && this.effect[i].TimeCheck(time, ref checkBounds))
				{
					this.effect[i].DurationEnd();
				}
			}
			if(checkBounds)
			{
				this.owner.Status.CheckStatusBounds();
				this.owner.Status.CheckDeath();
			}
			if(this.checkAutoEffects)
			{
				this.checkAutoEffects = false;
				for(int i = 0; i < ORK.StatusEffects.Count; i++)
				{
					ORK.StatusEffects.Get(i).CheckAuto(this.owner);
				}
			}
		}

		/// <summary>
		/// Updates the effects at the start or end of the combatant's turn.
		/// </summary>
		/// <param name="turnStart">If set to <c>true</c> the turn starts, otherwise it ends.</param>
		public void TurnCheck(bool turnStart)
		{
			bool checkBounds = false;
			for(int i = this.effect.Count - 1; i >= 0; i--)
			{
				if(i < this.effect.Count && this.effect[i].TurnCheck(turnStart, ref checkBounds))
				{
					this.effect[i].DurationEnd();
				}
			}
			if(checkBounds)
			{
				this.owner.Status.CheckStatusBounds();
				this.owner.Status.CheckDeath();
			}
		}
		#endregion

		#region Save game
		/// <summary>
		/// Saves the effects (those set to be saved).
		/// </summary>
		public DataObject SaveGame()
		{
			DataObject data = new DataObject();
			List<DataObject> list = new List<DataObject>();
			for(int i = 0; i < this.effect.Count; i++)
			{
				if(this.effect[i].Setting.saveGame)
				{
					list.Add(this.effect[i].SaveGame());
				}
			}
			data.Set("effects", list.ToArray());
			data.Set("autoEffects", this.autoEffects.ToArray());
			return data;
		}

		/// <summary>
		/// Loads the effects.
		/// </summary>
		/// <param name="data">The save data.</param>
		public void LoadGame(DataObject data)
		{
			this.effect.Clear();
			this.autoEffects.Clear();
			if(data != null)
			{
				DataObject[] list = data.GetFileArray("effects");
				if(list != null)
				{
					for(int i = 0; i < list.Length; i++)
					{
						this.effect.Add(new StatusEffect(list[i], this.owner));
					}
				}
				int[] auto = null;
				data.Get("autoEffects", out auto);
				if(auto != null)
				{
					this.autoEffects.AddRange(auto);
				}
			}
		}
		#endregion
	}
}
