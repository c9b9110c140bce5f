/*
 * Holds the settings for a limited use count and computes reset values for a count that is stored
 * elsewhere and passed in by reference. The maximum is evaluated from a FloatValue for the user at
 * reset time. The reset type decides whether the configured auto-reset flags apply.
 */
using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// Settings for limited use counts, used in battle items and skills.
	/// </summary>
	public class UseCountSettings : BaseData
	{
		[ORKEditorHelp("Use Count", "Using is limited to a defined number of uses.\nThe use count can be auto reset and also changed using the event system.\nEach use reduces the available uses by 1.", "")]
		public bool use = false;
		[ORKEditorHelp("Only In Battle", "Uses are only consumed when the combatant is in battle.", "")]
		[ORKEditorLayout("use", true, autoInit = true)]
		public bool onlyInBattle = false;
		/// <summary>
		/// Checked in ResetUseCount. When on, a reset never lowers a count that is already above
		/// the maximum.
		/// </summary>
		[ORKEditorHelp("Allow Overcount", "The available use count can exceed the maximum use count (e.g. through the event system).", "")]
		public bool allowOvercount = false;
		[ORKEditorInfo(separator = true, labelText = "Maximum Uses")]
		[ORKEditorLayout(autoInit = true)]
		public FloatValue maxUses;
		
		[ORKEditorHelp("Battle Start", "Resets to the max use count when starting a battle.", "")]
		[ORKEditorInfo(separator = true, labelText = "Auto Reset")]
		public bool resetOnBattleStart = false;
		[ORKEditorHelp("Battle End", "Resets to the max use count when ending a battle.", "")]
		public bool resetOnBattleEnd = false;
		[ORKEditorHelp("Turn Start", "Resets to the max use count when starting the combatant's turn.", "")]
		public bool resetOnTurnStart = false;
		[ORKEditorHelp("Turn End", "Resets to the max use count when ending the combatant's turn.", "")]
		[ORKEditorLayout(endCheckGroup = true)]
		public bool resetOnTurnEnd = false;
		
		
		public UseCountSettings()
		{
			
		}
		
		
		/// <summary>
		/// Resets useCount and maxUseCount through the ref parameters. UseCountResetType.All
		/// resets regardless of the auto reset flags, and the other reset types only reset when
		/// their matching flag is set.
		/// </summary>
		public void ResetUseCount(Combatant user,
			UseCountResetType resetType,
			ref int useCount,
			ref int maxUseCount,
			VariableHandler localVariables,
			SelectedDataHandler selectedData)
		{
			// When use is off, both counts become -1 whatever the reset type.
			if(this.use)
			{
				if(resetType == UseCountResetType.All
				|| (resetType == UseCountResetType.BattleStart && this.resetOnBattleStart)
				|| (resetType == UseCountResetType.BattleEnd && this.resetOnBattleEnd)
				|| (resetType == UseCountResetType.TurnStart && this.resetOnTurnStart)
				|| (resetType == UseCountResetType.TurnEnd && this.resetOnTurnEnd))
				{
					// The evaluated value is cut to a whole number by the int cast, so 4.9 becomes
					// 4. The user is passed as both of the first two arguments.
					maxUseCount = (int)this.maxUses.GetValue(user, user, localVariables, selectedData);
					// Example with a maximum of 5 and allowOvercount on: useCount 7 stays 7, and
					// useCount 3 becomes 5. With it off, the count is always set to 5.
					if(!this.allowOvercount || useCount < maxUseCount)
					{
						useCount = maxUseCount;
					}
				}
			}
			else
			{
				useCount = -1;
				maxUseCount = -1;
			}
		}
	}
}
