/*
 * Grants a quest's experience reward. A chance roll comes first, and then a check that the
 * configured status is an experience value. The reward then goes to the given combatant alone, to
 * each member of its group or battle group in full, or to the group split evenly.
 */
namespace MivoDor
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;

	/// <summary>
	/// Experience reward class for a quest.
	/// </summary>
	public class QuestExperienceReward : ExperienceReward
	{
		[ORKEditorHelp("Whole Group", "The whole player group will receive the experience " +
						"reward.\nIf disabled, only the player combatant receives the experience reward.", "")]
		public bool wholeGroup = false;
		/// <summary>
		/// Only read inside the wholeGroup branch, so it has no effect when wholeGroup is off.
		/// </summary>
		[ORKEditorHelp("Only Battle Group", "Only the battle group will receive the " +
						"experience reward.\nIf disabled, the whole player group receives " +
						"the experience reward.", "")]
		[ORKEditorLayout("wholeGroup", true)]
		public bool onlyBattleGroup = false;

		/// <summary>
		/// Like onlyBattleGroup, only read when wholeGroup is set.
		/// </summary>
		[ORKEditorHelp("Split Experience", "The experience reward will be split through the group " +
						"members, i.e. every group member will only get a part of the experience.",
						"")]
		[ORKEditorLayout(endCheckGroup = true)]
		public bool split = false;

		/// <summary>
		/// Initializes a new instance of the MivoDor.QuestExperienceReward class.
		/// </summary>
		public QuestExperienceReward()
		{
		}

		/// <summary>
		/// Adds experience.
		/// </summary>
		/// <param name="combatant">Combatant to receive the experience reward.</param>
		public void AddExperience(Combatant combatant)
		{
			// With useChance off no roll is made. Otherwise the chance is evaluated with the
			// combatant as both user and target.
			if (!this.useChance ||
				ORK.GameSettings.CheckRandom(this.chance.GetValue(combatant, combatant)))
			{
				// If the status is not an experience value, nothing is granted.
				if (combatant.Status[this.statusID].IsExperience() == true)
				{
					if (this.wholeGroup == true)
					{
						List<Combatant> group = this.onlyBattleGroup
							? combatant.Group.GetBattle()
							: combatant.Group.GetGroup();
						if (this.split == true)
						{
							// The reward is evaluated once against the source combatant, and the
							// cast truncates the quotient. For example, 100 split across 3 members
							// gives each 33, and 1 point is lost.
							int exp = (int)(this.rewardValue.GetValue(combatant, combatant) / group.Count);
							for (int i = 0; i < group.Count; i++)
							{
								group[i].Status[this.statusID].AddValueAccess(exp,
									false, false, true, false, true, true, null);
							}
						}
						else
						{
							for (int i = 0; i < group.Count; i++)
							{
								// The reward is evaluated per member, so formulas that depend on
								// the combatant can give each member a different amount.
								group[i].Status[this.statusID].AddValueAccess(
									(int)this.rewardValue.GetValue(group[i], group[i]),
									false, false, true, false, true, true, null);
							}
						}
					}
					else
					{
						// Only the given combatant gains experience.
						combatant.Status[this.statusID].AddValueAccess(
							(int)this.rewardValue.GetValue(combatant, combatant),
							false, false, true, false, true, true, null);
					}
				}
			}
		}
	}
}
