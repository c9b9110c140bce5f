namespace MivoDor
{
	/// <summary>
	/// The texts of battles: command names, battle info texts and status effect flying texts.
	/// </summary>
	public class BattleTextsSettings : BaseSettings
	{
		/// <summary>
		/// The name of the defend command.
		/// </summary>
		[ORKEditorInfo("Command Texts", "The names of the battle commands.", "")]
		[ORKEditorArray(foldout = true, languageFoldout = true, dataType = ORKDataType.Language)]
		public LanguageContent[] defendCommandText = ArrayHelper.CreateArray<LanguageContent>(ORK.Languages.Count);

		/// <summary>
		/// The name of the escape command.
		/// </summary>
		[ORKEditorArray(foldout = true, languageFoldout = true, dataType = ORKDataType.Language)]
		public LanguageContent[] escapeCommandText = ArrayHelper.CreateArray<LanguageContent>(ORK.Languages.Count);

		/// <summary>
		/// The name of the none command (end turn).
		/// </summary>
		[ORKEditorArray(foldout = true, languageFoldout = true, dataType = ORKDataType.Language)]
		public LanguageContent[] noneCommandText = ArrayHelper.CreateArray<LanguageContent>(ORK.Languages.Count);

		/// <summary>
		/// The name of the grid move command.
		/// </summary>
		[ORKEditorArray(foldout = true, languageFoldout = true, dataType = ORKDataType.Language)]
		public LanguageContent[] gridMoveCommandText = ArrayHelper.CreateArray<LanguageContent>(ORK.Languages.Count);

		/// <summary>
		/// The name of the grid examine command.
		/// </summary>
		[ORKEditorArray(foldout = true, languageFoldout = true, dataType = ORKDataType.Language)]
		public LanguageContent[] gridExamineCommandText = ArrayHelper.CreateArray<LanguageContent>(ORK.Languages.Count);

		/// <summary>
		/// The name of the grid orientation command.
		/// </summary>
		[ORKEditorInfo(endFoldout = true)]
		[ORKEditorArray(foldout = true, languageFoldout = true, dataType = ORKDataType.Language)]
		public LanguageContent[] gridOrientationCommandText = ArrayHelper.CreateArray<LanguageContent>(ORK.Languages.Count);

		/// <summary>
		/// Battle info texts are shown.
		/// </summary>
		[ORKEditorHelp("Show Info", "Battle info texts are shown when actions are used.", "")]
		[ORKEditorInfo("Battle Info", "The texts shown when actions are used.", "")]
		public bool showInfo = true;

		/// <summary>
		/// Info texts are queued (else a new one replaces the shown one).
		/// </summary>
		[ORKEditorHelp("Queue Infos", "Info texts are queued, else a new text replaces the shown one.", "")]
		[ORKEditorLayout("showInfo", true)]
		public bool queueInfos = false;

		/// <summary>
		/// The info of abilities.
		/// </summary>
		[ORKEditorInfo("Ability Info", "The info text of abilities.", "", endFoldout = true)]
		public BattleInfo abilityInfo = new BattleInfo("%: %n");

		/// <summary>
		/// The info of items.
		/// </summary>
		[ORKEditorInfo("Item Info", "The info text of items.", "", endFoldout = true)]
		public BattleInfo itemInfo = new BattleInfo("%: %n");

		/// <summary>
		/// The info of defending.
		/// </summary>
		[ORKEditorInfo("Defend Info", "The info text of the defend command.", "", endFoldout = true)]
		public BattleInfo defendInfo = new BattleInfo("% defends");

		/// <summary>
		/// The info of escaping.
		/// </summary>
		[ORKEditorInfo("Escape Info", "The info text of the escape command.", "", endFoldout = true)]
		public BattleInfo escapeInfo = new BattleInfo("% tries to escape");

		/// <summary>
		/// The info of joining the battle.
		/// </summary>
		[ORKEditorInfo("Join Battle Info", "The info text of combatants joining the battle.", "", endFoldout = true)]
		[ORKEditorLayout(endCheckGroup = true)]
		public BattleInfo joinBattleInfo = new BattleInfo("% joins the battle");

		/// <summary>
		/// The flying texts of status effects.
		/// </summary>
		[ORKEditorArray(false, "Add Flying Text", "Adds a status effect flying text.", "",
			"Remove", "Removes the flying text.", "", foldout = true,
			foldoutText = new string[] {"Status Effect Flying Text", "The flying text of status effects.", ""})]
		public FlyingTextGroup<StatusEffectFlyingTextSettings>[] statusEffectFlyingText = new FlyingTextGroup<StatusEffectFlyingTextSettings>[0];

		/// <summary>
		/// The flying texts shown on a combatant for a blocked action.
		/// </summary>
		[ORKEditorArray(false, "Add Flying Text", "Adds a block flying text.", "",
			"Remove", "Removes the flying text.", "", foldout = true,
			foldoutText = new string[] {"Block Flying Text", "The flying text shown for a blocked action.", ""})]
		public FlyingTextGroup<FlyingTextSettings>[] blockFlyingText = new FlyingTextGroup<FlyingTextSettings>[0];

		/// <summary>
		/// The flying texts shown on a combatant for a missed action.
		/// </summary>
		[ORKEditorArray(false, "Add Flying Text", "Adds a miss flying text.", "",
			"Remove", "Removes the flying text.", "", foldout = true,
			foldoutText = new string[] {"Miss Flying Text", "The flying text shown for a missed action.", ""})]
		public FlyingTextGroup<FlyingTextSettings>[] missFlyingText = new FlyingTextGroup<FlyingTextSettings>[0];

		/// <summary>
		/// The flying texts shown on a combatant for a class level up.
		/// </summary>
		[ORKEditorArray(false, "Add Flying Text", "Adds a class level up flying text.", "",
			"Remove", "Removes the flying text.", "", foldout = true,
			foldoutText = new string[] {"Class Level Up Flying Text", "The flying text shown for a class level up.", ""})]
		public FlyingTextGroup<FlyingTextSettings>[] classLevelUpFlyingText = new FlyingTextGroup<FlyingTextSettings>[0];

		private DefendShortcut dummyDefend;

		private EscapeShortcut dummyEscape;

		private NoneShortcut dummyNone;

		private GridMoveShortcut dummyGridMove;

		private GridExamineShortcut dummyGridExamine;

		private GridOrientationShortcut dummyGridOrientation;

		/// <summary>
		/// Loads the settings from the project.
		/// </summary>
		/// <param name="project">The project.</param>
		public BattleTextsSettings(ORKProjectAsset project)
		{
			this.LoadProject(project);
		}

		/// <summary>
		/// The file name of the data.
		/// </summary>
		public override string FILENAME
		{
			get { return "battleTexts"; }
		}

		/// <summary>
		/// Gets the defend command as content (name, icon, description).
		/// </summary>
		public DefendShortcut DummyDefendAction
		{
			get
			{
				if(this.dummyDefend == null)
				{
					this.dummyDefend = new DefendShortcut();
				}
				return this.dummyDefend;
			}
		}

		/// <summary>
		/// Gets the escape command as content.
		/// </summary>
		public EscapeShortcut DummyEscapeAction
		{
			get
			{
				if(this.dummyEscape == null)
				{
					this.dummyEscape = new EscapeShortcut();
				}
				return this.dummyEscape;
			}
		}

		/// <summary>
		/// Gets the none command as content.
		/// </summary>
		public NoneShortcut DummyNoneAction
		{
			get
			{
				if(this.dummyNone == null)
				{
					this.dummyNone = new NoneShortcut();
				}
				return this.dummyNone;
			}
		}

		/// <summary>
		/// Gets the grid move command as content.
		/// </summary>
		public GridMoveShortcut DummyGridMoveAction
		{
			get
			{
				if(this.dummyGridMove == null)
				{
					this.dummyGridMove = new GridMoveShortcut(ORK.BattleSystem.gridSettings.moveCommand);
				}
				return this.dummyGridMove;
			}
		}

		/// <summary>
		/// Gets the grid examine command as content.
		/// </summary>
		public GridExamineShortcut DummyGridExamineAction
		{
			get
			{
				if(this.dummyGridExamine == null)
				{
					this.dummyGridExamine = new GridExamineShortcut();
				}
				return this.dummyGridExamine;
			}
		}

		/// <summary>
		/// Gets the grid orientation command as content.
		/// </summary>
		public GridOrientationShortcut DummyGridOrientationAction
		{
			get
			{
				if(this.dummyGridOrientation == null)
				{
					this.dummyGridOrientation = new GridOrientationShortcut(false);
				}
				return this.dummyGridOrientation;
			}
		}
	}
}
