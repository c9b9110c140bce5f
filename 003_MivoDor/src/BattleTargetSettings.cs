namespace MivoDor
{
	/// <summary>
	/// How targets are shown and selected in battle.
	/// </summary>
	public class BattleTargetSettings : BaseSettings
	{
		/// <summary>
		/// A cursor is shown on the selected target.
		/// </summary>
		[ORKEditorHelp("Use Target Cursor", "A cursor prefab is shown on the selected target.", "")]
		[ORKEditorInfo("Target Cursor", "The cursor shown on the selected target.", "")]
		public bool useTargetCursor = false;

		/// <summary>
		/// The cursor prefab.
		/// </summary>
		[ORKEditorLayout("useTargetCursor", true)]
		public UnityEngine.Object cursorPrefab;

		/// <summary>
		/// Where the cursor is mounted on the target.
		/// </summary>
		[ORKEditorInfo(endFoldout = true)]
		[ORKEditorLayout(endCheckGroup = true, autoInit = true)]
		public MountSettings cursorMount;

		/// <summary>
		/// The selected target blinks.
		/// </summary>
		[ORKEditorHelp("Use Blink", "The selected target blinks.", "")]
		[ORKEditorInfo("Target Blink", "The selected target blinks.", "")]
		public bool useBlink = false;

		/// <summary>
		/// The blink of the target.
		/// </summary>
		[ORKEditorLayout("useBlink", true, autoInit = true)]
		public FadeColorSettings blink;

		/// <summary>
		/// The blink includes the target's child objects.
		/// </summary>
		[ORKEditorHelp("Blink Children", "The child objects of the target blink, too.", "")]
		[ORKEditorInfo(endFoldout = true)]
		[ORKEditorLayout(endCheckGroup = true)]
		public bool blinkChildren = true;

		/// <summary>
		/// The HUD of the selected target blinks.
		/// </summary>
		[ORKEditorHelp("Use Blink HUD", "The HUD of the selected target blinks.", "")]
		public bool useBlinkHUD = false;

		/// <summary>
		/// The blink of the target's HUD.
		/// </summary>
		[ORKEditorLayout("useBlinkHUD", true, endCheckGroup = true, autoInit = true)]
		public FadeColorSettings blinkHUD;

		/// <summary>
		/// The keys selecting group targets.
		/// </summary>
		[ORKEditorArray(false, "Add Group Target Selection", "Adds a group target selection.", "",
			"Remove", "Removes the group target selection.", "", foldout = true,
			foldoutText = new string[] {"Group Target Selection", "Selects a target for the whole group.", ""})]
		public TargetSelectionSetting[] groupTargetSelection = new TargetSelectionSetting[0];

		/// <summary>
		/// The keys selecting individual targets.
		/// </summary>
		[ORKEditorArray(false, "Add Individual Target Selection", "Adds an individual target selection.", "",
			"Remove", "Removes the individual target selection.", "", foldout = true,
			foldoutText = new string[] {"Individual Target Selection", "Selects a target for one combatant.", ""})]
		public TargetSelectionSetting[] individualTargetSelection = new TargetSelectionSetting[0];

		/// <summary>
		/// Loads the settings from the project.
		/// </summary>
		/// <param name="project">The project.</param>
		public BattleTargetSettings(ORKProjectAsset project)
		{
			this.LoadProject(project);
		}

		/// <summary>
		/// The file name of the data.
		/// </summary>
		public override string FILENAME
		{
			get { return "battleTargetSettings"; }
		}
	}
}
