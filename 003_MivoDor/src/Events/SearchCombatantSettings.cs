using System.Collections.Generic;
using UnityEngine;

namespace MivoDor.Events
{
	/// <summary>
	/// Settings for searching combatants in the scene: whether the player group is included and
	/// which enemy, dead and battle states the found combatants have.
	/// </summary>
	public class SearchCombatantSettings : BaseData
	{
		[ORKEditorHelp("Add Player Group", "The members of the player group are also searched.", "")]
		public bool addPlayerGroup = false;

		[ORKEditorHelp("Is Enemy", "Select if the combatants are enemies of the user:\n" +
			"- Yes: Only enemies.\n- No: Only allies.\n- Ignore: Both.", "")]
		[ORKEditorInfo(isEnumToolbar = true, toolbarWidth = 75)]
		public Consider isEnemy = Consider.Yes;

		[ORKEditorHelp("Is Dead", "Select if the combatants are dead:\n" +
			"- Yes: Only dead combatants.\n- No: Only living combatants.\n- Ignore: Both.", "")]
		[ORKEditorInfo(isEnumToolbar = true, toolbarWidth = 75)]
		public Consider isDead = Consider.No;

		[ORKEditorHelp("In Battle", "Select if the combatants are in battle:\n" +
			"- Yes: Only combatants in battle.\n- No: Only combatants not in battle.\n- Ignore: Both.", "")]
		[ORKEditorInfo(isEnumToolbar = true, toolbarWidth = 75)]
		public Consider inBattle = Consider.Ignore;


		/// <summary>
		/// Creates search settings.
		/// </summary>
		public SearchCombatantSettings()
		{
		}

		/// <summary>
		/// Searches combatants around a user.
		/// </summary>
		/// <param name="user">The user.</param>
		/// <param name="range">The range around the user, null searches everywhere.</param>
		public List<Combatant> Search(Combatant user, Range range)
		{
			return ORK.Game.Combatants.Get(user, this.addPlayerGroup, range,
				this.isEnemy, this.isDead, this.inBattle, null);
		}

		/// <summary>
		/// Searches combatants around a position.
		/// </summary>
		/// <param name="position">The position.</param>
		/// <param name="user">The user (checked for being an enemy).</param>
		/// <param name="range">The range around the position, null searches everywhere.</param>
		public List<Combatant> Search(Vector3 position, Combatant user, Range range)
		{
			return ORK.Game.Combatants.Get(position, user, this.addPlayerGroup, range,
				this.isEnemy, this.isDead, this.inBattle, null);
		}
	}
}
