/*
 * Grants a reward to a 'Normal' type status value, optionally gated by a random chance. The amount
 * comes from a formula value and is added to both the base and the current value. It goes to the
 * combatant alone, or to its whole group or only its battle group. When split, the combatant's
 * amount is divided among the members; otherwise each member evaluates the formula with itself as
 * user and target.
 */
using System.Collections.Generic;

namespace MivoDor
{
	public class NormalStatusValueReward : BaseData
	{
		[ORKEditorHelp("Status Value", "Select the 'Normal' type status value.", "")]
		public int statusID;

		[ORKEditorInfo(separator = true, labelText = "Reward Value", 
			label = new string[] {
				"The combatant is used as user and target in formulas.",
				"When splitting the reward, only the player will be used in formulas." })]
		public FloatValue rewardValue;

		[ORKEditorHelp("Use Chance", "A chance is used to determine if the reward is received.\nIf disabled, the reward is always received.", "")]
		[ORKEditorInfo(separator = true)]
		public bool useChance;

		[ORKEditorInfo("Reward Chance (%)", "Define the reward received chance.\nThe reward will be received if a random float number between two values (default 0 and 100, you can change this in the game settings) is less or equal to this value", "",
			endFoldout = true)]
		[ORKEditorLayout("useChance", true, endCheckGroup = true, autoInit = true)]
		public FloatValue chance;

		[ORKEditorHelp("Whole Group", "The whole player group will receive the 'Normal' status value reward.\nIf disabled, only the player combatant receives the 'Normal' status value reward.", "")]
		[ORKEditorInfo(separator = true, 
			label = new string[]{"The following settings are ignored when used as a combatant's battle reward.",
					"Use the settings in 'Battle System > Battle End' instead."})]
		public bool wholeGroup;

		[ORKEditorHelp("Only Battle Group", "Only the battle group will receive the 'Normal' status value reward.\nIf disabled, the whole player group receives the 'Normal' status value reward.", "")]
		[ORKEditorLayout("wholeGroup", true)]
		public bool onlyBattleGroup;

		[ORKEditorHelp("Split", "The 'Normal' status value reward will be split through the group members, i.e. every group member will only get a part of the 'Normal' status value.", "")]
		[ORKEditorLayout(endCheckGroup = true)]
		public bool split;

		public NormalStatusValueReward()
		{
			this.statusID = 0;
			this.rewardValue = new FloatValue();
			this.useChance = false;
			this.wholeGroup = false;
			this.onlyBattleGroup = false;
			this.split = false;
		}

		public void AddValue(Combatant combatant)
		{
			// The chance value is evaluated only when useChance is true.
			if (this.useChance == false || ORK.GameSettings.CheckRandom(this.chance.GetValue(combatant, combatant)))
			{
				//check if a 'Normal' status value
				if (combatant.Status[this.statusID].IsNormal())
				{
					// Reaching here means the chance passed and the status value is 'Normal';
					// otherwise nothing is added.
					if (this.wholeGroup)
					{
						List<Combatant> group = this.onlyBattleGroup ? combatant.Group.GetBattle() : combatant.Group.GetGroup();

						if (this.split)
						{
							// The amount is computed once from the triggering combatant and then
							// truncated, so a reward of 100 over 3 members gives each 33 and the
							// remaining 1 is never granted.
							int addValue = (int)((float)this.rewardValue.GetValue(combatant, combatant) / group.Count);

							for (int n = 0; n < group.Count; n++)
							{
								//add the addValue as base and actual value
								group[n].Status[this.statusID].AddBaseValueAccess(addValue);
								// Both the base and the current value get the same amount, and the
								// same flag arguments are passed in all three branches.
								group[n].Status[this.statusID].AddValueAccess(addValue, false, false, true, false, true, true, null);
							}
						}
						else
						{
							for (int n = 0; n < group.Count; n++)
							{
								// Each member is its own user and target, so a formula based on
								// that member's stats can give a different amount per member.
								int addValue = (int)this.rewardValue.GetValue(group[n], group[n]);

								//add the addValue as base and actual value
								group[n].Status[this.statusID].AddBaseValueAccess(addValue);
								group[n].Status[this.statusID].AddValueAccess(addValue, false, false, true, false, true, true, null);
							}
						}
					}
					else
					{
						// In the single-combatant case the float result is cast to int, which
						// truncates any fraction, so 12.9 becomes 12.
						int addValue = (int)this.rewardValue.GetValue(combatant, combatant);

						//add the addValue as base and actual value
						combatant.Status[this.statusID].AddBaseValueAccess(addValue);
						combatant.Status[this.statusID].AddValueAccess(addValue, false, false, true, false, true, true, null);
					}
				}
			}
		}
	}
}
