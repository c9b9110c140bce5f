using System.Collections.Generic;
using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// Which combatants near a starting battle join it.
	/// </summary>
	public class AutoJoinBattle : BaseData
	{
		/// <summary>
		/// Combatants join automatically.
		/// </summary>
		[ORKEditorHelp("Auto Join", "Combatants near the battle join it.", "")]
		public bool autoJoin = false;

		/// <summary>
		/// The range around the battle.
		/// </summary>
		[ORKEditorHelp("Range", "The distance to the battle within which combatants join.", "")]
		[ORKEditorLayout("autoJoin", true)]
		public float range = 10;

		/// <summary>
		/// Only enemies of the player group join.
		/// </summary>
		[ORKEditorHelp("Only Enemies", "Only enemies of the player group join.", "")]
		[ORKEditorLayout(endCheckGroup = true)]
		public bool onlyEnemies = true;

		/// <summary>
		/// Creates the settings.
		/// </summary>
		public AutoJoinBattle()
		{
		}

		/// <summary>
		/// Gets the combatants that join a battle at a position.
		/// </summary>
		/// <returns>The combatants.</returns>
		/// <param name="position">The position of the battle.</param>
		public List<Combatant> GetJoining(Vector3 position)
		{
			List<Combatant> list = new List<Combatant>();
			if(this.autoJoin)
			{
				List<Combatant> all = ORK.Game.Combatants.Get(false, Consider.No, Consider.No);
				for(int i = 0; i < all.Count; i++)
				{
					if(all[i].GameObject != null &&
						Vector3.Distance(all[i].GameObject.transform.position, position) <= this.range &&
						(!this.onlyEnemies || all[i].IsEnemy(ORK.Game.ActiveGroup.Leader)))
					{
						list.Add(all[i]);
					}
				}
			}
			return list;
		}
	}
}
