using System.Collections.Generic;

namespace MivoDor
{
	/// <summary>
	/// The targets selected by the player for a combatant or a group, one for each target
	/// selection setting (index). Actions can use them as their targets.
	/// </summary>
	public class SelectedTargets
	{
		private Dictionary<int, Combatant> targets = new Dictionary<int, Combatant>();

		/// <summary>
		/// Creates empty selected targets.
		/// </summary>
		public SelectedTargets()
		{
		}

		/// <summary>
		/// Gets the target of a target selection, <c>null</c> if none is selected.
		/// </summary>
		/// <param name="index">The target selection index.</param>
		public Combatant Get(int index)
		{
			Combatant target;
			return this.targets.TryGetValue(index, out target) ? target : null;
		}

		/// <summary>
		/// Sets the target of a target selection.
		/// </summary>
		/// <param name="index">The target selection index.</param>
		/// <param name="target">The target, <c>null</c> to remove it.</param>
		public void Set(int index, Combatant target)
		{
			Combatant old = this.Get(index);
			if(old != target)
			{
				if(old != null)
				{
					old.UI.FireBeforeTargetChange();
				}
				if(target != null)
				{
					this.targets[index] = target;
					target.UI.FireAfterTargetChange();
				}
				else
				{
					this.targets.Remove(index);
				}
			}
		}

		/// <summary>
		/// Removes all selected targets.
		/// </summary>
		public void Clear()
		{
			List<int> keys = new List<int>(this.targets.Keys);
			for(int i = 0; i < keys.Count; i++)
			{
				this.Set(keys[i], null);
			}
		}

		/// <summary>
		/// True if the combatant is a selected target.
		/// </summary>
		/// <param name="combatant">The combatant.</param>
		public bool IsTarget(Combatant combatant)
		{
			return combatant != null && this.targets.ContainsValue(combatant);
		}

		/// <summary>
		/// Shows the selected targets (their HUDs are told that they became targets).
		/// </summary>
		public void SetCursors()
		{
			foreach(Combatant target in this.targets.Values)
			{
				target.UI.FireAfterTargetChange();
			}
		}

		/// <summary>
		/// Gets the first selected target that the user's base attack can target.
		/// </summary>
		/// <param name="user">The attacking combatant.</param>
		public Combatant GetAutoAttackTarget(Combatant user)
		{
			AbilityShortcut attack = user.Abilities.GetCurrentBaseAttack();
			return attack != null ? this.GetAbilityTarget(user, attack) : null;
		}

		/// <summary>
		/// Gets the first selected target that the ability can target.
		/// </summary>
		/// <param name="user">The user of the ability.</param>
		/// <param name="ability">The ability.</param>
		public Combatant GetAbilityTarget(Combatant user, AbilityShortcut ability)
		{
			foreach(Combatant target in this.targets.Values)
			{
				if(ability.CanTarget(user, target))
				{
					return target;
				}
			}
			return null;
		}

		/// <summary>
		/// Gets the first selected target that the item can target.
		/// </summary>
		/// <param name="user">The user of the item.</param>
		/// <param name="item">The item.</param>
		public Combatant GetItemTarget(Combatant user, IShortcut item)
		{
			foreach(Combatant target in this.targets.Values)
			{
				if(item.CanTarget(user, target))
				{
					return target;
				}
			}
			return null;
		}
	}
}
