namespace MivoDor
{
	/// <summary>
	/// The settings of the battle systems and the battle grid.
	/// </summary>
	public class BattleSystemSettings : BaseSettings
	{
		/// <summary>
		/// The field mode settings (outside of battles).
		/// </summary>
		[ORKEditorInfo("Field Mode", "The settings of the field mode (outside of battles).", "", endFoldout = true)]
		public FieldModeSettings fieldMode = new FieldModeSettings();

		/// <summary>
		/// The turn based battle settings.
		/// </summary>
		[ORKEditorInfo("Turn Based Battles", "The settings of turn based battles.", "", endFoldout = true)]
		public TurnBasedBattle turnBased = new TurnBasedBattle();

		/// <summary>
		/// The active time battle settings.
		/// </summary>
		[ORKEditorInfo("Active Time Battles", "The settings of active time battles.", "", endFoldout = true)]
		public ActiveTimeBattle activeTime = new ActiveTimeBattle();

		/// <summary>
		/// The real time battle settings.
		/// </summary>
		[ORKEditorInfo("Real Time Battles", "The settings of real time battles.", "", endFoldout = true)]
		public RealTimeBattle realTime = new RealTimeBattle();

		/// <summary>
		/// The phase battle settings.
		/// </summary>
		[ORKEditorInfo("Phase Battles", "The settings of phase battles.", "", endFoldout = true)]
		public PhaseBattle phase = new PhaseBattle();

		/// <summary>
		/// The battle grid settings.
		/// </summary>
		[ORKEditorInfo("Battle Grid Settings", "The settings of battle grids.", "", endFoldout = true)]
		public BattleGridSettings gridSettings = new BattleGridSettings();

		/// <summary>
		/// The battle grid highlight settings.
		/// </summary>
		[ORKEditorInfo("Battle Grid Highlights", "The highlights of battle grid cells.", "", endFoldout = true)]
		public BattleGridHighlightSettings gridHighlights = new BattleGridHighlightSettings();

		/// <summary>
		/// Loads the settings from the project.
		/// </summary>
		/// <param name="project">The project.</param>
		public BattleSystemSettings(ORKProjectAsset project)
		{
			this.LoadProject(project);
		}

		/// <summary>
		/// The file name of the data.
		/// </summary>
		public override string FILENAME
		{
			get { return "battleSystem"; }
		}

		/// <summary>
		/// Gets the settings of a battle system.
		/// </summary>
		/// <returns>The battle system.</returns>
		/// <param name="type">The battle system type.</param>
		public BaseBattleSystem GetSystem(BattleSystemType type)
		{
			if(BattleSystemType.ActiveTime == type)
			{
				return this.activeTime;
			}
			else if(BattleSystemType.RealTime == type)
			{
				return this.realTime;
			}
			else if(BattleSystemType.Phase == type)
			{
				return this.phase;
			}
			return this.turnBased;
		}
	}
}
