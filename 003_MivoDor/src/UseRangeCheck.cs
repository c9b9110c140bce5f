using System.Collections.Generic;
using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// Checks which combatants have a position in their use range (their base attack's or a custom range).
	/// </summary>
	public class UseRangeCheck : BaseData
	{
		/// <summary>
		/// The use range of the combatants' base attack is used.
		/// </summary>
		[ORKEditorHelp("Use Attack Range", "The use range of the combatant's current base attack is checked.", "")]
		public bool useAttackRange = true;

		/// <summary>
		/// The custom use range.
		/// </summary>
		[ORKEditorLayout("useAttackRange", false, endCheckGroup = true, autoInit = true)]
		public UseRangeSettings range;

		/// <summary>
		/// Creates the settings.
		/// </summary>
		public UseRangeCheck()
		{
		}

		/// <summary>
		/// Adds the combatants that have (or don't have) an object in their use range.
		/// </summary>
		/// <param name="users">The combatants checked.</param>
		/// <param name="target">The object.</param>
		/// <param name="result">The list the combatants are added to.</param>
		/// <param name="inRange">Add the combatants with the object in range (else out of range).</param>
		public void CheckGetUsers(List<Combatant> users, GameObject target, ref List<Combatant> result, bool inRange)
		{
			if(target == null)
			{
				return;
			}
			for(int i = 0; i < users.Count; i++)
			{
				if(users[i] != null && !result.Contains(users[i]) &&
					this.InRange(users[i], target) == inRange)
				{
					result.Add(users[i]);
				}
			}
		}

		private bool InRange(Combatant user, GameObject target)
		{
			Combatant combatant = ComponentHelper.GetCombatant(target);
			if(this.useAttackRange)
			{
				AbilityShortcut attack = user.Abilities.GetCurrentBaseAttack();
				if(attack == null)
				{
					return false;
				}
				if(combatant != null)
				{
					return attack.InRange(user, combatant);
				}
				TargetSettings targetSettings = TargetSettings.Get(attack);
				return targetSettings != null && targetSettings.InUseRange(user, target.transform.position, attack);
			}
			UseRange useRange = this.range.GetUseRange(user);
			return combatant != null ? useRange.InRange(user, combatant) :
				useRange.InRange(user, target.transform.position);
		}

		/// <summary>
		/// Gets the info text of the settings.
		/// </summary>
		/// <returns>The text.</returns>
		public string GetInfoText()
		{
			return this.useAttackRange ? "Attack Range" : "Custom Range";
		}
	}
}
