using UnityEngine;
using MivoDor.Behaviours;

namespace MivoDor
{
	/// <summary>
	/// Creates a combatant of a combatant setting with its start level and class level.
	/// </summary>
	public class CombatantInit : BaseData
	{
		/// <summary>
		/// The combatant setting.
		/// </summary>
		[ORKEditorHelp("Combatant", "Select the combatant that will be created.", "")]
		[ORKEditorInfo(ORKDataType.Combatant)]
		public int id = 0;

		/// <summary>
		/// How the level is set.
		/// </summary>
		[ORKEditorInfo("Level Settings", "Define the level of the combatant.", "", endFoldout = true)]
		public LevelInitSettings level = new LevelInitSettings();

		/// <summary>
		/// How the class level is set.
		/// </summary>
		[ORKEditorInfo("Class Level Settings", "Define the class level of the combatant.", "", endFoldout = true)]
		public LevelInitSettings classLevel = new LevelInitSettings();

		/// <summary>
		/// Creates a combatant init setting.
		/// </summary>
		public CombatantInit()
		{
		}

		/// <summary>
		/// Creates the combatant, adds it to the group and sets it up with its levels.
		/// </summary>
		/// <param name="group">The group the combatant joins.</param>
		/// <param name="allowLevelZone">If set to <c>true</c> level zones can change the levels.</param>
		/// <param name="position">The position the combatant is placed at when spawned.</param>
		public Combatant Create(Group group, bool allowLevelZone, Vector3 position)
		{
			Combatant combatant = ORK.Combatants.Create(this.id, group, false, false);
			CombatantSetting setting = combatant.Setting;
			LevelZone zone = allowLevelZone ? ORK.Game.Scene.GetLevelZone(position) : null;
			combatant.Init(this.level.GetLevel(zone != null ? zone.level : setting.startLevel),
				this.classLevel.GetClassLevel(zone != null ? zone.classLevel : setting.startClassLevel));
			return combatant;
		}
	}
}
