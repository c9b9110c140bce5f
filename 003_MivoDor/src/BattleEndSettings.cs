using MivoDor.UI;

namespace MivoDor
{
	/// <summary>
	/// What happens at the end of a battle: who gets experience, the level up texts and the loot
	/// dialogues that hand out the gains.
	/// </summary>
	public class BattleEndSettings : BaseSettings
	{
		/// <summary>
		/// The whole player group gets experience (else only the battle group).
		/// </summary>
		[ORKEditorHelp("Whole Party Experience", "The whole player group gets experience, else only the battle group.", "")]
		[ORKEditorInfo("Gains", "Who gets the gains.", "")]
		public bool wholePartyExp = false;

		/// <summary>
		/// Dead members get experience.
		/// </summary>
		[ORKEditorHelp("Dead Experience", "Dead members get experience.", "")]
		public bool deadExp = false;

		/// <summary>
		/// Dead members get normal status value gains.
		/// </summary>
		[ORKEditorHelp("Dead Normal Status Values", "Dead members get normal status value gains.", "")]
		[ORKEditorInfo(endFoldout = true)]
		public bool deadNormalSV = false;

		/// <summary>
		/// The gains are shown in a dialogue.
		/// </summary>
		[ORKEditorHelp("Show Gains", "The gains are shown in the loot dialogue.", "")]
		[ORKEditorInfo("Loot Dialogue", "How the gains are handed out.", "")]
		public bool showGains = true;

		/// <summary>
		/// The dialogue closes after a time.
		/// </summary>
		[ORKEditorHelp("Auto Close", "The dialogue closes after a time (0 doesn't close it).", "")]
		public float autoClose = 0;

		/// <summary>
		/// The loot dialogues.
		/// </summary>
		[ORKEditorArray(false, "Add Loot Dialogue", "Adds a loot dialogue.", "",
			"Remove", "Removes the loot dialogue.", "", foldout = true,
			foldoutText = new string[] {"Loot Dialogue", "A loot dialogue used for battle outcomes.", ""})]
		[ORKEditorInfo(endFoldout = true)]
		public LootDialogueSettings[] lootDialogue = new LootDialogueSettings[] {new LootDialogueSettings()};

		/// <summary>
		/// The level up texts.
		/// </summary>
		[ORKEditorInfo("Level Up Texts", "The texts of level ups.", "", endFoldout = true)]
		public LevelUpText levelUp = new LevelUpText();

		/// <summary>
		/// Loads the settings from the project.
		/// </summary>
		/// <param name="project">The project.</param>
		public BattleEndSettings(ORKProjectAsset project)
		{
			this.LoadProject(project);
		}

		/// <summary>
		/// The file name of the data.
		/// </summary>
		public override string FILENAME
		{
			get { return "battleEnd"; }
		}

		/// <summary>
		/// Hands out the gains of the battle through the loot dialogue of the battle outcome.
		/// </summary>
		/// <param name="immediateCollection">The gains are collected during the battle.</param>
		public void CollectGains(bool immediateCollection)
		{
			this.CollectGains(immediateCollection, this.showGains, this.autoClose, false, null, -1);
		}

		/// <summary>
		/// Hands out the gains of the battle through the loot dialogue of the battle outcome.
		/// </summary>
		/// <param name="immediateCollection">The gains are collected during the battle.</param>
		/// <param name="show">The gains are shown.</param>
		/// <param name="close">The dialogue closes after this time (0 doesn't close it).</param>
		/// <param name="blockAccept">The dialogue can't be accepted (only closes by time).</param>
		/// <param name="baseEvent">The event waiting for the dialogue, or <c>null</c>.</param>
		/// <param name="next">The next step of the event.</param>
		public void CollectGains(bool immediateCollection, bool show, float close, bool blockAccept,
			Events.BaseEvent baseEvent, int next)
		{
			for(int i = 0; i < this.lootDialogue.Length; i++)
			{
				if(this.lootDialogue[i].CheckOutcome(immediateCollection))
				{
					this.lootDialogue[i].settings.CollectGains(true, true, show, close, !blockAccept,
						false, false, "", baseEvent, next);
					return;
				}
			}
			if(baseEvent != null)
			{
				baseEvent.StepFinished(next);
			}
		}
	}
}
