namespace MivoDor
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;
	using MivoDor.Behaviours;
		
	/// <summary>
	/// Use Range settings.
	/// </summary>
	public class TargetUseRangeSettings : BaseData
	{
		
		/// <summary>
		/// Only read when ownUseRange is true; otherwise every query below goes to the use range in
		/// the battle settings.
		/// </summary>
		[ORKEditorInfo(separator=true)]
		[ORKEditorLayout("ownUseRange", true, autoInit=true)]
		public UseRangeSettings range;
		
		/// <summary>
		/// Checked in array order, so the first entry whose conditions pass wins; reordering
		/// entries changes which range applies.
		/// </summary>
		[ORKEditorArray(false, "Add Conditional Range", "Adds a conditional use range.\nA conditional use range can be used based on status and variable conditions.\nThe first conditional use range with valid conditions will be used. If none is valid, the base use range will be used.", "",
		                "Remove", "Removes this conditional use range.", "",
		                isCopy=true, isMove=true,
		                foldout=true, foldoutText=new string[]{"Conditional Use Range", "A conditional use range can be used based on status and variable conditions.\nThe first conditional use range with valid conditions will be used. If none is valid, the base use range will be used.", ""})]
		[ORKEditorLayout(endCheckGroup=true, autoInit=true)]
		public ConditionalUseRange[] conditionalRange;
		
		/// <summary>
		/// Switches every method of this class between this object's ranges and the battle
		/// settings' use range.
		/// </summary>
		[ORKEditorHelp("Own Use Range", "Override the default use range (found in 'Battle Settings').", "")]
		[ORKEditorLayout(setDefault=true, defaultValue=false)]
		public bool ownUseRange = false;
		
		
		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.TargetUseRangeSettings"/> class.
		/// </summary>
		public TargetUseRangeSettings()
		{
		}

		
		/// <summary>
		/// Gets the conditional use range.
		/// </summary>
		/// <returns>The conditional range.</returns>
		/// <param name="user">User.</param>
		/// <param name="variableSource">Variable source.</param>
		public UseRange GetConditionalRange(Combatant user, IVariableSource variableSource)
		{
			// A null or empty array falls straight through to the base range.
			if (conditionalRange != null && conditionalRange.Length > 0)
			{
				for (int i = 0; i < conditionalRange.Length; i++)
				{
					// Later entries are never checked once one matches, even if they would also
					// pass.
					if (conditionalRange[i].Check(user, variableSource) == true)
					{
						return conditionalRange[i].range.GetUseRange(user);
					}
				}
			}
			// Reached when no conditional range passes, including when none are defined.
			return this.range.GetUseRange(user);
		}
		
		/// <summary>
		/// Determines if the user can can move into range.
		/// </summary>
		/// <returns>true when user can move into range.</returns>
		/// <param name="user">User.</param>
		/// <param name="variableSource">Variable source.</param>
		public bool CanMoveIntoRange(Combatant user, IVariableSource variableSource)
		{
			// A combatant that can't use the move AI never moves into range, whatever the range
			// settings say.
			if (ORK.Battle.CanUseMoveAI(user) == true)
			{
				if (this.ownUseRange == true)
				{
					return this.GetConditionalRange(user, variableSource).CanMoveIntoRange();
				}
				return ORK.Battle.Settings.useRange.GetUseRange(user).CanMoveIntoRange();
			}
			return false;
		}

		/// <summary>
		/// Moves the combatant into range.
		/// </summary>
		/// <param name="user">User.</param>
		/// <param name="variableSource">Variable source.</param>
		/// <param name="moveIntoRange">If set to <c>true</c> move into range.</param>
		/// <param name="useStopAngle">If set to <c>true</c> use stop angle.</param>
		public void MoveIntoRange(Combatant user, IVariableSource variableSource, ref bool moveIntoRange, ref bool useStopAngle)
		{
			// Both ref flags are passed through to the chosen range, which may change them.
			if (this.ownUseRange == true)
			{
				this.GetConditionalRange(user, variableSource).MoveIntoRange(ref moveIntoRange, ref useStopAngle);
			}
			else
			{
				ORK.Battle.Settings.useRange.GetUseRange(user).MoveIntoRange(ref moveIntoRange, ref useStopAngle);
			}
		}

		/// <summary>
		/// Gets the move AI range.
		/// </summary>
		/// <returns>The move AI range.</returns>
		/// <param name="user">User.</param>
		/// <param name="variableSource">Variable source.</param>
		public IRange GetMoveAIRange(Combatant user, IVariableSource variableSource)
		{
			if (this.ownUseRange == true)
			{
				return this.GetConditionalRange(user, variableSource).GetMoveAIUseRange(user);
			}
			return ORK.Battle.Settings.useRange.GetUseRange(user).GetMoveAIUseRange(user);
		}

		/// <summary>
		/// Returns true if the target is in the users use range.
		/// </summary>
		/// <returns><c>true</c>, if the target is in range, <c>false</c> otherwise.</returns>
		/// <param name="user">User.</param>
		/// <param name="target">Target.</param>
		/// <param name="variableSource">Variable source.</param>
		public bool InRange(Combatant user, Combatant target, IVariableSource variableSource)
		{
			if (this.ownUseRange == true)
			{
				return this.GetConditionalRange(user, variableSource).InRange(user, target);
			}
			return ORK.Battle.Settings.useRange.GetUseRange(user).InRange(user, target);
		}

		/// <summary>
		/// Returns true if the position is in the users use range.
		/// </summary>
		/// <returns><c>true</c>, if the position is in range, <c>false</c> otherwise.</returns>
		/// <param name="user">User.</param>
		/// <param name="position">Position.</param>
		/// <param name="variableSource">Variable source.</param>
		public bool InRange(Combatant user, Vector3 position, IVariableSource variableSource)
		{
			if (this.ownUseRange == true)
			{
				return this.GetConditionalRange(user, variableSource).InRange(user, position);
			}
			return ORK.Battle.Settings.useRange.GetUseRange(user).InRange(user, position);
		}

		/// <summary>
		/// Clamps the position of the user to the range if the position is outside of it, effectively forcing the position to be inside the range limit.
		/// </summary>
		/// <param name="user">The combatant that will use the range.</param>
		/// <param name="position">The position to clamp.</param>
		/// <param name="variableSource">Variable source.</param>
		public void ClampToRange(Combatant user, ref Vector3 position, IVariableSource variableSource)
		{
			if (this.ownUseRange == true)
			{
				this.GetConditionalRange(user, variableSource).ClampToRange(user, ref position);
			}
			else
			{
				ORK.Battle.Settings.useRange.GetUseRange(user).ClampToRange(user, ref position);
			}
		}
		
		/// <summary>
		/// Determines if the position of the combatant is in the users use range.
		/// </summary>
		/// <returns><c>true</c> when the position the combatant is in range, <c>false</c> otherwise.</returns>
		/// <param name="user">User.</param>
		/// <param name="target">The battle grid cell the target stands on.</param>
		/// <param name="variableSource">Variable source.</param>
		public bool InRange(Combatant user, BattleGridCellComponent target, IVariableSource variableSource)
		{
			if (this.ownUseRange == true)
			{
				return this.GetConditionalRange(user, variableSource).InRange(user, target);
			}
			return ORK.Battle.Settings.useRange.GetUseRange(user).InRange(user, target);
		}

		/// <summary>
		/// Gets all cells in the propagate range of the user.
		/// </summary>
		/// <param name="user">User.</param>
		/// <param name="list">List of battle grid cells.</param>
		/// <param name="variableSource">Variable source.</param>
		/// <param name="check">Check options.</param>
		public void GetCells(Combatant user, ref List<BattleGridCellComponent> list, IVariableSource variableSource, GridCellCheck check)
		{
			if (this.ownUseRange == true)
			{
				// The user is passed twice: once as the combatant using the range and once as the
				// origin the cells are measured from.
				this.GetConditionalRange(user, variableSource).GetCells(user, user, ref list, check);
			}
			else
			{
				ORK.Battle.Settings.useRange.GetUseRange(user).GetCells(user, user, ref list, check);
			}
		}

		/// <summary>
		/// Gets all combatants in the propagate range of the user.
		/// </summary>
		/// <param name="user">User.</param>
		/// <param name="variableSource">Variable source.</param>
		/// <param name="isEnemy">Consider enemy.</param>
		/// <param name="isDead">Consider is dead.</param>
		public List<Combatant> GetInRange(Combatant user, IVariableSource variableSource, Consider isEnemy, Consider isDead)
		{
			// Targets are measured from the user itself.
			if (ownUseRange == true)
			{
				// In battle the battle state of targets is checked; outside battle it is ignored.
				return this.GetConditionalRange(user, variableSource).GetTargets (
					user, 
					user,
					isEnemy,
					isDead,
					user.Battle.InBattle == true ? Consider.Yes : Consider.Ignore);
			}
			return ORK.Battle.Settings.useRange.GetUseRange(user).GetTargets (
				user,
				user,
				isEnemy,
				isDead,
				user.Battle.InBattle == true ? Consider.Yes : Consider.Ignore);
		}
	}
}
