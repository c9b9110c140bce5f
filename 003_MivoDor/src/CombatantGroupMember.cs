/*
 * Describes one member of a combatant group: the settings used to create the combatant, an
 * optional requirement that decides whether it is added, and an optional custom battle spot.
 * Create checks the requirement first, then builds the combatant from its settings and attaches
 * the spot if one is enabled.
 */
using UnityEngine;

namespace MivoDor
{
	public class CombatantGroupMember : BaseData
	{
		[ORKEditorInfo(separator = true, endFoldout = true)]
		[ORKEditorLayout("ownBattleSpot", true, endCheckGroup = true, autoInit = true)]
		public GroupSpots battleSpot;
		public CombatantInit combatant = new CombatantInit();

		[ORKEditorInfo("Requirements", "You can optionally use requirements to determine if the combatant is added to the goup.", "", endFoldout = true)]
		public CombatantGroupMemberRequirement requirement = new CombatantGroupMemberRequirement();
		[ORKEditorHelp("Own Battle Spot", "Use a custom battle spot for this combatant\n" +
			"This overrides the default battle spot defined in 'Battle System > Battle Spot'.\n" +
			"Battle spots defined in battle components will override this battle spot.", "")]
		[ORKEditorInfo("Battle Spot", "Optionally use a custom battle spot for this combatant\n" +
			"This overrides the default battle spot defined in 'Battle System > Battle Spot'.\n" +
			"Battle spots defined in battle components will override this battle spot.", "")]
		public bool ownBattleSpot = false;
		
		public CombatantGroupMember() : base()
		{
		}
		
		public override void SetData(DataObject data)
		{
			base.SetData(data);
			// Combatant settings are read only when the data holds an int "id"; otherwise the
			// default CombatantInit stays unchanged.
			if(data.Contains<int>("id"))
			{
				this.combatant.SetData(data);
			}
		}

		public Combatant Create(Group group, bool allowLevelZone, Vector3 position)
		{
			// Stays null when the requirement fails, so callers must handle a null result.
			Combatant combatant = null;
			if(this.requirement.Check() == true)
			{
				combatant = this.combatant.Create(group, allowLevelZone, position);
				// battleSpot is applied only when ownBattleSpot is true; otherwise it is ignored.
				if(this.ownBattleSpot == true)
				{
					combatant.Object.CustomBattleSpot = this.battleSpot;
				}
			}
			return combatant;
		}
	}
}
