namespace MivoDor
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;

	/// <summary>
	/// Status change helper containing information about a status change.
	/// </summary>
	public class StatusChangeInformation
	{
		/// <summary>
		/// The status values.
		/// </summary>
		public StatusValueChangeInformation statusValue;
		/// <summary>
		/// The critical status values.
		/// </summary>
		public StatusValueChangeInformation criticalStatusValue;
		/// <summary>
		/// If using hit chance.
		/// </summary>
		public bool useHitChance = false;
		/// <summary>
		/// The hit chance.
		/// </summary>
		public float hitChance = 100;
		/// <summary>
		/// If result has critical chance.
		/// </summary>
		public bool hasCritical = false;
		/// <summary>
		/// The critical chance.
		/// </summary>
		public float criticalChance = 0;
		/// <summary>
		/// The list of status effect IDs that will be applied.
		/// </summary>
		public List<int> applyStatusEffects;
		/// <summary>
		/// The list of status effect IDs that will be removed.
		/// </summary>
		public List<int> removeStatusEffects;
		/// <summary>
		/// The list of critical status effect IDs that will be applied.
		/// </summary>
		public List<int> criticalApplyStatusEffects;
		/// <summary>
		/// The list of critical status effect IDs that will be removed.
		/// </summary>
		public List<int> criticalRemoveStatusEffects;
		
		/// <summary>
		/// Create instance.
		/// </summary>
		public StatusChangeInformation()
		{}
		/// <summary>
		/// Create a instance using a shortcut.
		/// </summary>
		/// <param name="shortcut">The status change sender.</param>
		/// <param name="user">The status change user.</param>
		public StatusChangeInformation(IShortcut shortcut, Combatant user)
		{
			// Previews what the shortcut does to the user alone, so user is passed as both user
			// and target. Other shortcut types, or an ability without an active level, leave every
			// field at its default.
			if (shortcut is AbilityShortcut)
			{
				AbilityShortcut abilityShortcut = (AbilityShortcut)shortcut;
				ActiveAbility active = abilityShortcut.GetActiveLevel();
				if (active != null)
				{
					SelectedDataHandler info = SelectedDataHelper.CreateSelectedData(SelectedDataHelper.Action,
						abilityShortcut);
					// The user-side preview only takes a hit chance when the ability also applies
					// it to the user.
					if (active.useHitChance && active.useUserHitChance)
					{
						this.useHitChance = true;
						this.hitChance = active.hitChance.GetValue(user, user);
					}
					// Cost and user change share the effect lists, so effects from both end up in
					// one list without duplicates.
					StatusChangeInformation.GetStatusChange(active.useCost, ref this.statusValue, ref this.applyStatusEffects,
						ref this.removeStatusEffects, user, user, info);
					StatusChangeInformation.GetStatusChange(active.userChange, ref this.statusValue, ref this.applyStatusEffects,
						ref this.removeStatusEffects, user, user, info);
					if (active.hasCritical)
					{
						this.hasCritical = true;
						// When the hit chance is at or below the game's minimum random range, the
						// critical chance is pinned to that minimum instead of the ability's own
						// value.
						this.criticalChance = this.useHitChance == true
							&& ORK.GameSettings.minRandomRange >= this.hitChance
							? ORK.GameSettings.minRandomRange : active.criticalChance.GetValue(user, user);
						StatusChangeInformation.GetStatusChange(active.userCriticalChange, ref this.criticalStatusValue,
							ref this.criticalApplyStatusEffects, ref this.criticalRemoveStatusEffects,
							user, user, info);
					}
				}
			}
			else if (shortcut is ItemShortcut)
			{
				ItemShortcut itemShortcut = (ItemShortcut)shortcut;
				SelectedDataHandler info = SelectedDataHelper.CreateSelectedData(SelectedDataHelper.Action,
					itemShortcut);
				StatusChangeInformation.GetStatusChange(itemShortcut.Setting.useCost, ref this.statusValue, ref this.applyStatusEffects,
					ref this.removeStatusEffects, user, user, info);
				StatusChangeInformation.GetStatusChange(itemShortcut.Setting.userChange, ref this.statusValue, ref this.applyStatusEffects,
					ref this.removeStatusEffects, user, user, info);
			}
		}
		/// <summary>
		/// Create a instance using a shortcut and one target.
		/// </summary>
		/// <param name="shortcut">The status change sender.</param>
		/// <param name="user">The status change user.</param>
		/// <param name="target">The target.</param>
		public StatusChangeInformation(IShortcut shortcut, Combatant user, Combatant target)
		{
			if (shortcut is AbilityShortcut)
			{
				AbilityShortcut abilityShortcut = (AbilityShortcut)shortcut;
				ActiveAbility active = abilityShortcut.GetActiveLevel();
				if (active != null)
				{
					SelectedDataHandler info = SelectedDataHelper.CreateSelectedData(SelectedDataHelper.Action,
						abilityShortcut);
					if (active.useHitChance)
					{
						this.useHitChance = true;
						this.hitChance = active.hitChance.GetValue(user, target);
					}
					// Only target changes whose CanUse passes for this user and target are
					// included.
					for (int i = 0; i < active.targetChange.Length; ++i)
					{
						if (active.targetChange[i].CanUse(user, target))
						{
							StatusChangeInformation.GetStatusChange(active.targetChange[i], ref this.statusValue,
								ref this.applyStatusEffects, ref this.removeStatusEffects, user, target, info);
						}
					}
					if (active.hasCritical)
					{
						this.hasCritical = true;
						// Same pinning to the minimum random range as in the user-only preview.
						this.criticalChance = this.useHitChance == true
							&& ORK.GameSettings.minRandomRange >= this.hitChance
							? ORK.GameSettings.minRandomRange : active.criticalChance.GetValue(user, target);
						if (active.targetCriticalChange != null)
						{
							for (int i = 0; i < active.targetCriticalChange.Length; ++i)
							{
								if (active.targetCriticalChange[i].CanUse(user, target))
								{
									StatusChangeInformation.GetStatusChange(active.targetCriticalChange[i],
										ref this.criticalStatusValue, ref this.criticalApplyStatusEffects,
										ref this.criticalRemoveStatusEffects, user, target, info);
								}
							}
						}
					}
				}
			}
			else if (shortcut is ItemShortcut)
			{
				// Items give no hit or critical chance here; only their target changes are
				// previewed.
				ItemShortcut itemShortcut = (ItemShortcut)shortcut;
				SelectedDataHandler info = SelectedDataHelper.CreateSelectedData(SelectedDataHelper.Action,
					itemShortcut);
				for (int i = 0; i < itemShortcut.Setting.targetChange.Length; ++i)
				{
					if (itemShortcut.Setting.targetChange[i].CanUse(user, target))
					{
						StatusChangeInformation.GetStatusChange(itemShortcut.Setting.targetChange[i], ref this.statusValue,
							ref this.applyStatusEffects, ref this.removeStatusEffects,
							user, target, info);
					}
				}
			}
		}
		
		/// <summary>
		/// Gets the changed caused by a status change object returned to the information object.
		/// </summary>
		/// <param name="statusChange">The status change.</param>
		/// <param name="info">The changed information.</param>
		/// <param name="applyEffects">The apply effects list.</param>
		/// <param name="removeEffects">The remove effects list.</param>
		/// <param name="user">The user.</param>
		/// <param name="target">The target.</param>
		/// <param name="selectedData">The selected data.</param>
		private static void GetStatusChange(StatusChange statusChange, ref StatusValueChangeInformation info,
			ref List<int> applyEffects, ref List<int> removeEffects,
			Combatant user, Combatant target, SelectedDataHandler selectedData)
		{
			if (statusChange != null)
			{
				// Status values are only previewed when something is consumed; effects are still
				// checked below.
				if (statusChange.consume.Length > 0)
				{
					if (info == null)
					{
						info = new StatusValueChangeInformation();
					}
					// Fill with the target's current values, let GetChangeInfo apply the change on
					// top, then subtract the current values again so min and max hold deltas.
					// Example: current 50 and a resulting range of 40 to 45 give min -10 and max
					// -5.
					for (int i = 0; i < info.minValue.Length; ++i)
					{
						int value = target.Status[i].GetValue();
						info.minValue[i] += value;
						info.maxValue[i] += value;
					}
					statusChange.GetChangeInfo(info, user, target, null, selectedData);
					for (int i = 0; i < info.minValue.Length; ++i)
					{
						int value = target.Status[i].GetValue();
						info.minValue[i] -= value;
						info.maxValue[i] -= value;
					}
					info.CheckValues();
				}
				for (int i = 0; i < statusChange.effect.Length; ++i)
				{
					// With useType every effect whose typeID matches is previewed, with its index
					// used as the effect ID.
					if (statusChange.effect[i].useType == true)
					{
						for (int j = 0; j < ORK.StatusEffects.Count; ++j)
						{
							if (ORK.StatusEffects.Get(j).typeID == statusChange.effect[i].typeID)
							{
								StatusChangeInformation.GetEffectChange(j, user, target, statusChange.effect[i],
									ref applyEffects, ref removeEffects);
							}
						}
					}
					else
					{
						StatusChangeInformation.GetEffectChange(statusChange.effect[i].effectID, user, target,
							statusChange.effect[i], ref applyEffects, ref removeEffects);
					}
				}
			}
		}
		/// <summary>
		/// Gets the change of a effect.
		/// </summary>
		/// <param name="id">The effect identifier.</param>
		/// <param name="user">The user.</param>
		/// <param name="target">The target.</param>
		/// <param name="effect">The status effect cast.</param>
		/// <param name="applyEffects">The apply effects list.</param>
		/// <param name="removeEffects">The remove effects list.</param>
		private static void GetEffectChange(int id, Combatant user, Combatant target, StatusEffectCast effect,
			ref List<int> applyEffects, ref List<int> removeEffects)
		{
			// Lists are created lazily, so null means no effect of that kind. Each ID is added
			// once per list.
			if (effect.CheckRequirements(user, target, null))
			{
				if (EffectCast.Add == effect.effectCast)
				{
					if (applyEffects == null)
					{
						applyEffects = new List<int>();
					}
					if (!applyEffects.Contains(id))
					{
						applyEffects.Add(id);
					}
				}
				else if (EffectCast.Remove == effect.effectCast)
				{
					if (removeEffects == null)
					{
						removeEffects = new List<int>();
					}
					if (!removeEffects.Contains(id))
					{
						removeEffects.Add(id);
					}
				}
				else if (EffectCast.Toggle == effect.effectCast)
				{
					// Toggle depends on the target's current state: an applied effect is listed
					// for removal, any other for applying.
					if (target.Status.Effects.IsApplied(id))
					{
						if (removeEffects == null)
						{
							removeEffects = new List<int>();
						}
						if (!removeEffects.Contains(id))
						{
							removeEffects.Add(id);
						}
					}
					else
					{
						if (applyEffects == null)
						{
							applyEffects = new List<int>();
						}
						if (!applyEffects.Contains(id))
						{
							applyEffects.Add(id);
						}
					}
				}
			}
		}
	}
}
