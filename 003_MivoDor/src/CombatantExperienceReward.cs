/*
 * Adds to the experience reward one serializable flag that chooses where a defeated combatant's
 * experience goes.
 */
using System;
using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// Reward experience for defeating combatants.
	/// </summary>
	[System.Serializable]
	public class CombatantExperienceReward : ExperienceReward
	{
		/// <summary>
		/// Defaults to false, so the killer gets no special share unless this is enabled in the
		/// editor.
		/// </summary>
		[ORKEditorHelp("For Killer", "The experience points of will go to the (player) combatant that killed this combatant.\n" +
            "If disabled, the experience points will be distributed based on the settings in 'Battle System > Battle End'.", "")]
		public bool forKiller = false;

		/// <summary>
		/// Constructor.
		/// </summary>
		public CombatantExperienceReward()
		{

		}
	}
}
