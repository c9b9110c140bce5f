using System.Collections.Generic;
using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// A combatant or combatant group that joins a battle started by a battle component or area.
	/// </summary>
	public class BattleCombatant : BaseData
	{
		/// <summary>
		/// A combatant group is used, otherwise a single combatant.
		/// </summary>
		[ORKEditorHelp("Use Group", "A combatant group is used.\n" +
			"If disabled, a single combatant is used.", "")]
		public bool isGroup = false;

		/// <summary>
		/// The combatant group.
		/// </summary>
		[ORKEditorHelp("Combatant Group", "Select the combatant group that will be used.", "")]
		[ORKEditorInfo(ORKDataType.CombatantGroups)]
		[ORKEditorLayout("isGroup", true)]
		public int groupID = 0;

		/// <summary>
		/// The combatant.
		/// </summary>
		[ORKEditorHelp("Combatant", "Select the combatant that will be used.", "")]
		[ORKEditorInfo(ORKDataType.Combatant)]
		[ORKEditorLayout(elseCheckGroup = true, endCheckGroup = true)]
		public int combatantID = 0;

		/// <summary>
		/// The faction of the created group.
		/// </summary>
		[ORKEditorHelp("Faction", "Select the faction of the combatants' group.", "")]
		[ORKEditorInfo(ORKDataType.Factions)]
		public int factionID = 0;

		/// <summary>
		/// Creates the setting.
		/// </summary>
		public BattleCombatant()
		{
		}

		/// <summary>
		/// Creates the combatants (the group's members or the single combatant) in a new group of
		/// the faction and spawns them at a position.
		/// </summary>
		/// <returns>The created combatants.</returns>
		/// <param name="position">The position the combatants are spawned at.</param>
		public List<Combatant> Create(Vector3 position)
		{
			Group group = new Group(this.factionID);
			List<Combatant> list = new List<Combatant>();
			if(this.isGroup)
			{
				List<Combatant> before = group.GetGroup();
				ORK.CombatantGroups.Get(this.groupID).Join(group, true, position);
				List<Combatant> after = group.GetGroup();
				for(int i = 0; i < after.Count; i++)
				{
					if(!before.Contains(after[i]))
					{
						list.Add(after[i]);
					}
				}
			}
			else
			{
				Combatant combatant = ORK.Combatants.Create(this.combatantID, group, false, false);
				combatant.Init();
				list.Add(combatant);
			}
			for(int i = 0; i < list.Count; i++)
			{
				list[i].Object.Spawn(position, false, 0, false, Vector3.one);
			}
			return list;
		}
	}
}
