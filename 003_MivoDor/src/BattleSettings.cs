using MivoDor.Combatants;

namespace MivoDor
{
	/// <summary>
	/// The general battle settings: use range, cast times, battle events, statistics and battle end bonuses.
	/// </summary>
	public class BattleSettings : BaseSettings
	{
		/// <summary>
		/// The default use range of abilities and items.
		/// </summary>
		[ORKEditorInfo("Default Use Range", "The use range of abilities and items that don't use their own.", "", endFoldout = true)]
		public UseRangeSettings useRange = new UseRangeSettings();

		/// <summary>
		/// The default cast time of abilities.
		/// </summary>
		[ORKEditorInfo("Ability Cast Time", "The default cast time of abilities.", "", endFoldout = true)]
		public CastTimeSettings abilityCastTime = new CastTimeSettings();

		/// <summary>
		/// The default cast time of items.
		/// </summary>
		[ORKEditorInfo("Item Cast Time", "The default cast time of items.", "", endFoldout = true)]
		public CastTimeSettings itemCastTime = new CastTimeSettings();

		/// <summary>
		/// The cast time of defending.
		/// </summary>
		[ORKEditorInfo("Defend Cast Time", "The cast time of the defend command.", "", endFoldout = true)]
		public CastTimeSettings defendCastTime = new CastTimeSettings();

		/// <summary>
		/// The cast time of escaping.
		/// </summary>
		[ORKEditorInfo("Escape Cast Time", "The cast time of the escape command.", "", endFoldout = true)]
		public CastTimeSettings escapeCastTime = new CastTimeSettings();

		/// <summary>
		/// The cast time of the none command.
		/// </summary>
		[ORKEditorInfo("None Cast Time", "The cast time of the none command.", "", endFoldout = true)]
		public CastTimeSettings noneCastTime = new CastTimeSettings();

		/// <summary>
		/// The cast time of grid moves.
		/// </summary>
		[ORKEditorInfo("Grid Move Cast Time", "The cast time of the grid move command.", "", endFoldout = true)]
		public CastTimeSettings gridMoveCastTime = new CastTimeSettings();

		/// <summary>
		/// The battle statistic settings.
		/// </summary>
		[ORKEditorInfo("Battle Statistics", "Collect statistics of battles.", "", endFoldout = true)]
		public BattleStatisticSettings battleStatistics = new BattleStatisticSettings();

		/// <summary>
		/// How combatants find the ground when placed.
		/// </summary>
		[ORKEditorInfo("Find Ground", "How combatants find the ground when placed.", "", endFoldout = true)]
		public FindGroundSettings findGround = new FindGroundSettings();

		/// <summary>
		/// The random battle factor (in percent).
		/// </summary>
		[ORKEditorInfo("Random Battle Factor", "The chance (in %) of random battles.", "", endFoldout = true)]
		public FloatValue randomBattleFactor = new FloatValue(100);

		/// <summary>
		/// The default class level up settings.
		/// </summary>
		[ORKEditorInfo("Class Level Up", "The default class level up settings.", "", endFoldout = true)]
		public LevelUpBonus cLvlUp = new LevelUpBonus();

		/// <summary>
		/// The game events of combatants when initialized.
		/// </summary>
		[ORKEditorInfo("Init Events", "The game events started when a combatant is initialized.", "", endFoldout = true)]
		public FactionEventSetting initEvents = new FactionEventSetting();

		/// <summary>
		/// The game events of combatants when spawned.
		/// </summary>
		[ORKEditorInfo("Spawn Events", "The game events started when a combatant is spawned.", "", endFoldout = true)]
		public FactionEventSetting spawnEvents = new FactionEventSetting();

		/// <summary>
		/// The game events at the start of a combatant's turn.
		/// </summary>
		[ORKEditorInfo("Turn Start Events", "The game events started at the start of a combatant's turn.", "", endFoldout = true)]
		public FactionEventSetting turnStartEvents = new FactionEventSetting();

		/// <summary>
		/// The game events at the end of a combatant's turn.
		/// </summary>
		[ORKEditorInfo("Turn End Events", "The game events started at the end of a combatant's turn.", "", endFoldout = true)]
		public FactionEventSetting turnEndEvents = new FactionEventSetting();

		/// <summary>
		/// The custom events of combatants.
		/// </summary>
		[ORKEditorArray(false, "Add Custom Event", "Adds a custom event.", "",
			"Remove", "Removes the custom event.", "", foldout = true,
			foldoutText = new string[] {"Custom Event", "A game event started by its key.", ""})]
		public KeyFactionEventSetting[] customEvents = new KeyFactionEventSetting[0];

		/// <summary>
		/// Dead members of the player group are revived after battle.
		/// </summary>
		[ORKEditorHelp("Revive After Battle", "Dead members of the player group are revived after the battle.", "")]
		[ORKEditorInfo("Battle End Bonus", "Bonuses given to the player group at the end of a battle.", "")]
		public bool reviveAfterBattle = false;

		/// <summary>
		/// The status changes of the player group's living members after battle.
		/// </summary>
		[ORKEditorInfo(endFoldout = true)]
		public StatusChange endBonus = new StatusChange();

		/// <summary>
		/// Loads the settings from the project.
		/// </summary>
		/// <param name="project">The project.</param>
		public BattleSettings(ORKProjectAsset project)
		{
			this.LoadProject(project);
		}

		/// <summary>
		/// The file name of the data.
		/// </summary>
		public override string FILENAME
		{
			get { return "battleSettings"; }
		}
	}
}
