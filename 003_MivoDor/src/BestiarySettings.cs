namespace MivoDor
{
	/// <summary>
	/// The bestiary settings (part of the game settings).
	/// </summary>
	public class BestiarySettings : BaseData
	{
		/// <summary>
		/// Whether the bestiary is used.
		/// </summary>
		[ORKEditorHelp("Use Bestiary", "The bestiary records information about encountered combatants.", "")]
		[ORKEditorInfo("Bestiary Settings", "The bestiary records information about the combatants the player encounters, attacks, is attacked by or kills.", "")]
		public bool useBestiary = false;

		/// <summary>
		/// Whether the battle AI of the player group only uses known information.
		/// </summary>
		[ORKEditorHelp("Use in Battle AI", "The battle AI of player controlled combatants only uses the known information.", "")]
		[ORKEditorLayout("useBestiary", true)]
		public bool useInBattleAI = false;

		/// <summary>
		/// Whether entries are separated by class and levels.
		/// </summary>
		[ORKEditorHelp("Separate Entries", "Each class, level and class level of a combatant has its own bestiary entry.\nIf disabled, a combatant has one entry.", "")]
		public bool separation = false;

		/// <summary>
		/// Whether an entry is added on every encounter, attack or death, even when nothing is learned.
		/// </summary>
		[ORKEditorHelp("Auto Add Entry", "An entry is added when a combatant is encountered, attacked or killed, even if nothing is learned.", "")]
		public bool autoAddEntry = true;

		/// <summary>
		/// How multiple notifications are displayed.
		/// </summary>
		[ORKEditorHelp("Queue Notifications", "Select how multiple bestiary notifications are displayed:\n" +
			"- Add: Notifications are displayed immediately while previous notifications are still displayed.\n" +
			"- Replace: Notifications are displayed immediately, closing the previous notification.\n" +
			"- Queue: Notifications are queued, displaying them after previous notifications where closed.", "")]
		[ORKEditorInfo(endFoldout = true)]
		public NotificationQueueType queueNotifications = NotificationQueueType.Queue;

		/// <summary>
		/// How status values are learned.
		/// </summary>
		[ORKEditorInfo("Status Value Settings", "How the status values of a combatant are learned.", "", endFoldout = true)]
		public BestiaryStatusValueSettings statusValue = new BestiaryStatusValueSettings();

		/// <summary>
		/// How the equipment is learned.
		/// </summary>
		[ORKEditorInfo("Equipment Settings", "How the equipment of a combatant is learned.", "", endFoldout = true)]
		public BestiaryEquipmentSettings equipment = new BestiaryEquipmentSettings();

		/// <summary>
		/// How the attack attributes are learned.
		/// </summary>
		[ORKEditorInfo("Attack Attribute Settings", "How the attack attributes of a combatant are learned.", "", endFoldout = true)]
		public BestiaryAttackAttributeSettings attackAttribute = new BestiaryAttackAttributeSettings();

		/// <summary>
		/// How the defence attributes are learned.
		/// </summary>
		[ORKEditorInfo("Defence Attribute Settings", "How the defence attributes of a combatant are learned.", "", endFoldout = true)]
		public BestiaryDefenceAttributeSettings defenceAttribute = new BestiaryDefenceAttributeSettings();

		/// <summary>
		/// How the defence attribute IDs are learned.
		/// </summary>
		[ORKEditorInfo("Defence Attribute ID Settings", "How the defence attribute IDs of a combatant are learned.", "", endFoldout = true)]
		public BestiaryDefenceAttributeIDSettings defenceAttributeID = new BestiaryDefenceAttributeIDSettings();

		/// <summary>
		/// Shown when an entry is added.
		/// </summary>
		[ORKEditorInfo("Entry Added Notification", "Displayed when a bestiary entry is added.", "", endFoldout = true)]
		public BestiaryNotification entryAddedNotification = new BestiaryNotification();

		/// <summary>
		/// Shown when an entry learned something new.
		/// </summary>
		[ORKEditorInfo("Entry Updated Notification", "Displayed when a bestiary entry learned new information.", "", endFoldout = true)]
		public BestiaryNotification entryUpdatedNotification = new BestiaryNotification();

		/// <summary>
		/// Shown when an entry is complete.
		/// </summary>
		[ORKEditorInfo("Entry Completed Notification", "Displayed when a bestiary entry is complete.", "", endFoldout = true)]
		public BestiaryNotification entryCompletedNotification = new BestiaryNotification();

		/// <summary>
		/// Shown when an entry is removed.
		/// </summary>
		[ORKEditorInfo("Entry Removed Notification", "Displayed when a bestiary entry is removed.", "", endFoldout = true)]
		public BestiaryNotification entryRemovedNotification = new BestiaryNotification();

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.BestiarySettings"/> class.
		/// </summary>
		public BestiarySettings()
		{
		}
	}
}
