/*
 * Decides which combatants or grid cells an action's affect range covers, beyond the chosen
 * targets. GetConditionalRange returns the range of the first conditional entry whose Check
 * passes, or the base range if none passes. The GetCells overloads and GetInRange resolve that
 * range and ask it for cells or combatants. With fromUser set they use the user both as the origin
 * and as the target of the conditions. While type is None or the base range is null, every query
 * leaves the list untouched or returns the targets unchanged.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MivoDor;
using MivoDor.Behaviours;

namespace MivoDor
{
	/// <summary>
	/// Class for target affect range settings.
	/// </summary>
	[Serializable]
	public class TargetAffectRangeSettings : BaseData
	{
		[ORKEditorHelp("Affect Range", "Select if affect range is used and when affected targets will be selected:\n- None: No affect range is used.\n" +
			"- Calculation: Each time the outcome is calculated (targets not available in battle events).\n-" +
			" Execution: When the action is started (targets available in battle events).", "")]
		public AffectRangeType type = AffectRangeType.None;
		[ORKEditorHelp("From User", "The affect range is based on the user instead of the targets.", "")]
		[ORKEditorLayout("type", AffectRangeType.None, elseCheckGroup = true)]
		public bool fromUser = false;
		/// <summary>
		/// Has no field initializer; the public queries test it for null before using it.
		/// </summary>
		[ORKEditorInfo(separator = true)]
		[ORKEditorLayout(autoInit = true)]
		public UseRangeSettings range;
		[ORKEditorArray(false, "Add Conditional Range", "Adds a conditional affect range.\nA conditional affect range can be used based on status and variable conditions.\n" +
			"The first conditional affect range with valid conditions will be used. If none is valid, the base affect range will be used.", "", "Remove",
			"Removes this conditional affect range.", "", isCopy = true, isMove = true, foldout = true, foldoutText = new string[] {
				"Conditional Affect Range", "A conditional affect range can be used based on status and variable conditions.\n" +
				"The first conditional affect range with valid conditions will be used. If none is valid, the base affect range will be used.", ""})]
		[ORKEditorLayout(endCheckGroup = true, autoInit = true)]
		public ConditionalAffectRange[] conditionalRange;

		public TargetAffectRangeSettings()
		{
		}

		/// <summary>
		/// Gets the use range.
		/// </summary>
		/// <returns>The use range.</returns>
		public UseRange GetConditionalRange(Combatant user, Combatant target, IVariableSource variableSource)
		{
			// A null or empty conditional array goes straight to the base range.
			if (this.conditionalRange != null && this.conditionalRange.Length > 0)
			{
				// Order decides the result: if entries 0 and 1 both pass, only entry 0's range is
				// used.
				for (int n = 0; n < this.conditionalRange.Length; n++)
				{
					if (this.conditionalRange[n].Check(user, target, variableSource))
					{
						// The range is always resolved for the user, even when the conditions were
						// checked against a target.
						return this.conditionalRange[n].range.GetUseRange(user);
					}
				}
			}
			// Not null-checked here; the public queries below check range first.
			return this.range.GetUseRange(user);
		}
		
		/// <summary>
		/// Gets the affected cells.
		/// </summary>
		/// <param name="user">User.</param>
		/// <param name="originCell">Origin cell.</param>
		/// <param name="list">List.</param>
		/// <param name="check">Check.</param>
		public void GetCells(Combatant user, BattleGridCellComponent originCell, IVariableSource variableSource, ref List<BattleGridCellComponent> list, GridCellCheck check)
		{
			if (this.type != AffectRangeType.None && this.range != null)
			{
				if (this.fromUser)
				{
					// With fromUser, originCell is ignored, and both the conditions and the cell
					// search are centred on the user.
					this.GetConditionalRange(user, user, variableSource).GetCells(user, user, ref list, check);
				}
				else
				{
					// The combatant on the origin cell may be null, for example on an empty cell.
					// Conditional ranges that check the target, or read target variables, then
					// fail, and the base range applies.
					this.GetConditionalRange(user, originCell != null ? originCell.Combatant : null, variableSource).GetCells(user, originCell, ref list, check);
				}
			}
		}

		/// <summary>
		/// Gets the affected cells.
		/// </summary>
		/// <param name="user">User.</param>
		/// <param name="target">Target.</param>
		/// <param name="list">List.</param>
		/// <param name="check">Check.</param>
		public void GetCells(Combatant user, Combatant target, IVariableSource variableSource, ref List<BattleGridCellComponent> list, GridCellCheck check)
		{
			if (this.type != AffectRangeType.None && this.range != null)
			{
				if (this.fromUser)
				{
					// Same as the cell overload, but the target combatant is passed in directly
					// instead of being read from a cell.
					this.GetConditionalRange(user, user, variableSource).GetCells(user, user, ref list, check);
				}
				else
				{
					this.GetConditionalRange(user, target, variableSource).GetCells(user, target, ref list, check);
				}
			}
		}

		/// <summary>
		/// Gets the affected targets.
		/// </summary>
		/// <param name="user">The user.</param>
		/// <param name="targets">The targets affected by the activation.</param>
		/// <param name="isDead">Consider yes, no or ignore the dead.</param>
		/// <param name="canTarget">Delegate for canTarget function.</param>
		/// <returns>The targets.</returns>
		public List<Combatant> GetInRange(Combatant user, List<Combatant> targets, IVariableSource variableSource, Consider isDead, CheckCombatant2 canTarget)
		{
			if (this.type != AffectRangeType.None && this.range != null)
			{
				if (this.fromUser)
				{
					// Derived from the first target only. If the user is not an enemy of
					// targets[0], consider becomes No; if the list is empty, it stays Yes.
					Consider consider = Consider.Yes;

					if (targets.Count > 0 && !user.IsEnemy(targets[0]))
					{
						consider = Consider.No;
					}

					// The fromUser path returns the range's result alone: the original targets are
					// not merged in and canTarget is not applied. The last argument is No while
					// the user is in battle and Yes outside it.
					return this.GetConditionalRange(user, user, variableSource).GetTargets(user, user, consider, isDead, (user.Battle.InBattle ? Consider.No : Consider.Yes));
				}
				else
				{
					// Copying keeps the original targets first and leaves the caller's list
					// unchanged. The original targets are never filtered by canTarget.
					List<Combatant> list = new List<Combatant>(targets);
					for (int n = 0; n < targets.Count; n++)
					{
						// Each target is the range origin, and the conditions are checked per
						// target, so different targets may use different conditional ranges.
						List<Combatant> affectedTargets = this.GetConditionalRange(user, targets[n], variableSource).GetTargets(targets[n], user,
							Consider.No, isDead, (user.Battle.InBattle ? Consider.No : Consider.Yes));
						for (int j = 0; j < affectedTargets.Count; j++)
						{
							// Example: targets [A], and the range around A yields [A, B, C]. If
							// canTarget rejects C, the result is [A, B]. A is skipped as a
							// duplicate.
							if (!list.Contains(affectedTargets[j]) && canTarget(user, affectedTargets[j]))
							{
								//add target to the list
								list.Add(affectedTargets[j]);
							}
						}
					}

					return list;
				}
			}

			// Returns the caller's own list instance, not a copy.
			return targets;
		}
	}
}
