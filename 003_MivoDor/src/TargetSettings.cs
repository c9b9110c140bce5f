using System.Collections.Generic;
using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// Whom an ability or item targets: the kind of target, single or group, dead targets, and
	/// the use and affect ranges.
	/// </summary>
	public class TargetSettings : BaseData
	{
		/// <summary>
		/// The kind of target.
		/// </summary>
		[ORKEditorHelp("Target Type", "Select the target:\n- Self: The user.\n- Ally: Allies of the user.\n- Enemy: Enemies of the user.\n- All: Anyone.", "")]
		[ORKEditorInfo(isEnumToolbar = true, toolbarWidth = 75)]
		public TargetType type = TargetType.Enemy;

		/// <summary>
		/// A single target, a group or no target.
		/// </summary>
		[ORKEditorHelp("Target Range", "Select if a single target, the whole group or no target is used.", "")]
		[ORKEditorInfo(isEnumToolbar = true, toolbarWidth = 75)]
		public TargetRange range = TargetRange.Single;

		/// <summary>
		/// Single and group target can be toggled.
		/// </summary>
		[ORKEditorHelp("Target Range Toggle", "The player can toggle between single and group target.", "")]
		public bool targetRangeToggle = false;

		/// <summary>
		/// Dead combatants are targeted.
		/// </summary>
		[ORKEditorHelp("Dead Targets", "Only dead combatants are targeted.", "")]
		public bool isDead = false;

		/// <summary>
		/// A grid cell is selected when no target is used.
		/// </summary>
		[ORKEditorHelp("None Select Grid Cell", "A grid cell is selected for actions without target in grid battles.", "")]
		[ORKEditorLayout("range", TargetRange.None, endCheckGroup = true)]
		public bool noneSelectGridCell = false;

		/// <summary>
		/// The raycast targeting.
		/// </summary>
		[ORKEditorInfo("Target Raycast", "A position is targeted by raycast.", "", endFoldout = true)]
		public TargetRaycast targetRaycast = new TargetRaycast();

		/// <summary>
		/// The use range.
		/// </summary>
		[ORKEditorInfo("Use Range", "The range the target must be in.", "", endFoldout = true)]
		public TargetUseRangeSettings useRange = new TargetUseRangeSettings();

		/// <summary>
		/// The affect range.
		/// </summary>
		[ORKEditorInfo("Affect Range", "Targets around the target are affected, too.", "", endFoldout = true)]
		public TargetAffectRangeSettings affectRange = new TargetAffectRangeSettings();

		/// <summary>
		/// Creates the settings.
		/// </summary>
		public TargetSettings()
		{
		}

		/// <summary>
		/// Gets the target settings of an ability or item.
		/// </summary>
		/// <returns>The target settings, or <c>null</c>.</returns>
		/// <param name="shortcut">The shortcut.</param>
		public static TargetSettings Get(IShortcut shortcut)
		{
			if(shortcut is AbilityShortcut)
			{
				ActiveAbility level = ((AbilityShortcut)shortcut).GetActiveLevel();
				return level != null ? level.targetSettings : null;
			}
			else if(shortcut is ItemShortcut)
			{
				return ((ItemShortcut)shortcut).Setting.targetSettings;
			}
			return null;
		}


		/************************************************************************************************
		============================================ Type ================================================
		************************************************************************************************/

		/// <summary>
		/// Checks if no target is used.
		/// </summary>
		/// <returns><c>true</c> if no target is used.</returns>
		public bool IsNoneTarget()
		{
			return TargetRange.None == this.range;
		}

		/// <summary>
		/// Checks if a single target is used.
		/// </summary>
		/// <returns><c>true</c> if a single target is used.</returns>
		public bool IsSingleTarget()
		{
			return TargetRange.Single == this.range;
		}

		/// <summary>
		/// Checks if a group is targeted.
		/// </summary>
		/// <returns><c>true</c> if a group is targeted.</returns>
		public bool IsGroupTarget()
		{
			return TargetRange.Group == this.range;
		}

		/// <summary>
		/// Checks if the user is targeted.
		/// </summary>
		/// <returns><c>true</c> if the user is targeted.</returns>
		public bool TargetSelf()
		{
			return TargetType.Self == this.type;
		}

		/// <summary>
		/// Checks if allies are targeted.
		/// </summary>
		/// <returns><c>true</c> if allies are targeted.</returns>
		public bool TargetAlly()
		{
			return TargetType.Ally == this.type;
		}

		/// <summary>
		/// Checks if enemies are targeted.
		/// </summary>
		/// <returns><c>true</c> if enemies are targeted.</returns>
		public bool TargetEnemy()
		{
			return TargetType.Enemy == this.type;
		}

		/// <summary>
		/// Checks if anyone is targeted.
		/// </summary>
		/// <returns><c>true</c> if anyone is targeted.</returns>
		public bool TargetAll()
		{
			return TargetType.All == this.type;
		}


		/************************************************************************************************
		============================================ Targets =============================================
		************************************************************************************************/

		/// <summary>
		/// Checks if a user can target a combatant (kind of target and dead state).
		/// </summary>
		/// <returns><c>true</c> if the combatant can be targeted.</returns>
		/// <param name="user">The user.</param>
		/// <param name="target">The target.</param>
		public bool CanTarget(Combatant user, Combatant target)
		{
			if(user == null || target == null || target.Status.IsDead != this.isDead)
			{
				return false;
			}
			if(TargetType.Self == this.type)
			{
				return user == target;
			}
			else if(TargetType.Ally == this.type)
			{
				return !user.IsEnemy(target);
			}
			else if(TargetType.Enemy == this.type)
			{
				return user.IsEnemy(target);
			}
			return true;
		}

		/// <summary>
		/// Checks if a target is in the use range of the user.
		/// </summary>
		/// <returns><c>true</c> if in range.</returns>
		public bool InUseRange(Combatant user, Combatant target, IVariableSource variableSource)
		{
			return this.useRange.InRange(user, target, variableSource);
		}

		/// <summary>
		/// Checks if a position is in the use range of the user.
		/// </summary>
		/// <returns><c>true</c> if in range.</returns>
		public bool InUseRange(Combatant user, Vector3 position, IVariableSource variableSource)
		{
			return this.useRange.InRange(user, position, variableSource);
		}

		/// <summary>
		/// Moves a position into the use range of the user.
		/// </summary>
		public void ClampToUseRange(Combatant user, ref Vector3 position, IVariableSource variableSource)
		{
			this.useRange.ClampToRange(user, ref position, variableSource);
		}

		/// <summary>
		/// Gets the combatants a user can target.
		/// </summary>
		/// <returns>The targets.</returns>
		/// <param name="user">The user.</param>
		/// <param name="available">The combatants to choose from, <c>null</c> uses the battle's or the user's group.</param>
		/// <param name="variableSource">The variable source (ability, item).</param>
		public List<Combatant> GetPossibleTargets(Combatant user, List<Combatant> available, IVariableSource variableSource)
		{
			List<Combatant> list = new List<Combatant>();
			this.GetPossibleTargets(ref list, user, available, variableSource);
			return list;
		}

		/// <summary>
		/// Adds the combatants a user can target to a list.
		/// </summary>
		/// <param name="list">The list.</param>
		/// <param name="user">The user.</param>
		/// <param name="available">The combatants to choose from, <c>null</c> uses the battle's or the user's group.</param>
		/// <param name="variableSource">The variable source (ability, item).</param>
		public void GetPossibleTargets(ref List<Combatant> list, Combatant user, List<Combatant> available, IVariableSource variableSource)
		{
			if(user == null)
			{
				return;
			}
			if(TargetType.Self == this.type)
			{
				available = new List<Combatant>();
				available.Add(user);
			}
			else if(available == null)
			{
				if(user.Battle.InBattle && ORK.Battle.IsBattleRunning())
				{
					available = ORK.Battle.Combatants;
				}
				else
				{
					available = user.Group.GetGroup();
				}
			}
			for(int i = 0; i < available.Count; i++)
			{
				if(!list.Contains(available[i]) && this.CanTarget(user, available[i]) &&
					this.InUseRange(user, available[i], variableSource))
				{
					list.Add(available[i]);
				}
			}
		}

		/// <summary>
		/// Checks if a user has a target.
		/// </summary>
		/// <returns><c>true</c> if a target is found.</returns>
		public bool HasPossibleTargets(Combatant user, List<Combatant> available, IVariableSource variableSource)
		{
			return this.IsNoneTarget() || this.GetPossibleTargets(user, available, variableSource).Count > 0;
		}

		/// <summary>
		/// Removes targets the user can't target.
		/// </summary>
		/// <param name="user">The user.</param>
		/// <param name="targets">The targets.</param>
		/// <param name="variableSource">The variable source (ability, item).</param>
		public void CheckTargets(Combatant user, ref List<Combatant> targets, IVariableSource variableSource)
		{
			if(this.IsNoneTarget())
			{
				return;
			}
			for(int i = 0; i < targets.Count; i++)
			{
				if(!this.CanTarget(user, targets[i]) || !this.InUseRange(user, targets[i], variableSource))
				{
					targets.RemoveAt(i--);
				}
			}
		}

		/// <summary>
		/// Sets the targets of an action: a single target uses the first, a group all targets.
		/// </summary>
		/// <param name="action">The action.</param>
		/// <param name="user">The user.</param>
		/// <param name="targets">The targets.</param>
		public void SetTargets(BaseAction action, Combatant user, List<Combatant> targets)
		{
			if(this.IsSingleTarget() && targets.Count > 0)
			{
				action.SetTarget(targets[0]);
			}
			else
			{
				action.SetTargets(new List<Combatant>(targets));
			}
		}

		/// <summary>
		/// Chooses the targets of an action from the allies or enemies, preferring preferred targets.
		/// </summary>
		/// <returns><c>true</c> if a target was found.</returns>
		/// <param name="action">The action.</param>
		/// <param name="preferredTargets">The preferred targets, or <c>null</c>.</param>
		/// <param name="allies">The allies.</param>
		/// <param name="enemies">The enemies.</param>
		public bool SetAutoTargets(BaseAction action, List<Combatant> preferredTargets,
			List<Combatant> allies, List<Combatant> enemies)
		{
			Combatant user = action.User;
			List<Combatant> source = new List<Combatant>();
			if(TargetType.Self == this.type)
			{
				source.Add(user);
			}
			else
			{
				if((TargetType.Ally == this.type || TargetType.All == this.type) && allies != null)
				{
					source.AddRange(allies);
				}
				if((TargetType.Enemy == this.type || TargetType.All == this.type) && enemies != null)
				{
					source.AddRange(enemies);
				}
			}
			List<Combatant> possible = new List<Combatant>();
			for(int i = 0; i < source.Count; i++)
			{
				if(!possible.Contains(source[i]) && this.CanTarget(user, source[i]))
				{
					possible.Add(source[i]);
				}
			}
			if(this.IsNoneTarget())
			{
				action.SetTargets(new List<Combatant>());
				return true;
			}
			else if(possible.Count == 0)
			{
				return false;
			}
			else if(this.IsGroupTarget())
			{
				action.SetTargets(possible);
				return true;
			}
			if(preferredTargets != null)
			{
				for(int i = 0; i < preferredTargets.Count; i++)
				{
					if(possible.Contains(preferredTargets[i]))
					{
						action.SetTarget(preferredTargets[i]);
						return true;
					}
				}
			}
			action.SetTarget(possible[UnityWrapper.Range(0, possible.Count)]);
			return true;
		}
	}
}
