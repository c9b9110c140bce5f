using System.Collections.Generic;
using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// Routes the use of abilities, items and shortcuts, and spending experience.
	/// </summary>
	public class ActionAccessHandler
	{
		/// <summary>
		/// Creates the handler.
		/// </summary>
		public ActionAccessHandler()
		{
		}

		/// <summary>
		/// Uses an ability (its active level) on the targets.
		/// </summary>
		public virtual void UseAbility(AbilityShortcut ability, Combatant user, List<Combatant> target,
			GameObject flyingTextTargetObject, bool fromAction, bool animate, bool doCounter, bool doUseCosts,
			float damageFactor, float damageMultiplier, VariableHandler localVariables, SelectedDataHandler selectedData,
			ActionCalculationFinished notify, AbilityAction action)
		{
			ability.GetActiveLevel().Use(ability, user, target, flyingTextTargetObject, fromAction, animate,
				doCounter, doUseCosts, damageFactor, damageMultiplier, localVariables, selectedData, notify, action);
		}

		/// <summary>
		/// Uses an item on the targets.
		/// </summary>
		public virtual void UseItem(ItemShortcut item, Combatant user, List<Combatant> target,
			GameObject flyingTextTargetObject, bool fromAction, bool animate, bool doUseCosts,
			float damageFactor, float damageMultiplier, VariableHandler localVariables, SelectedDataHandler selectedData,
			ActionCalculationFinished notify, ItemAction action)
		{
			item.Setting.Use(item, user, target, flyingTextTargetObject, fromAction, animate, doUseCosts,
				damageFactor, damageMultiplier, localVariables, selectedData, notify, action);
		}

		/// <summary>
		/// Uses a shortcut on the targets.
		/// </summary>
		/// <returns><c>true</c> if it was used.</returns>
		public virtual bool UseShortcut(IShortcut shortcut, Combatant user, List<Combatant> targets, bool animate)
		{
			return shortcut.Use(user, targets, animate);
		}

		/// <summary>
		/// Spends experience to level up an ability, equipment etc.
		/// </summary>
		public virtual void SpendExperience(Combatant combatant, ILevelUpSpend spend)
		{
			spend.SpendExperience(combatant);
		}
	}
}
