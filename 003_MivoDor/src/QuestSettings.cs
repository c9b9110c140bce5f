namespace MivoDor
{
	/// <summary>
	/// The quest settings: the number of active quests and the quest notifications.
	/// </summary>
	public class QuestSettings : BaseSettings
	{
		/// <summary>
		/// The number of quests that can be active at the same time.
		/// </summary>
		[ORKEditorHelp("Active Quests", "The number of quests that can be active at the same time.\n" +
			"Activating another quest inactivates an active quest.", "")]
		[ORKEditorInfo("Quest Settings", "Define the base settings of quests.", "")]
		[ORKEditorLimit(1, false)]
		public int activeQuests = 100;

		/// <summary>
		/// Whether the notifications of the initial tasks are displayed when adding a quest.
		/// </summary>
		[ORKEditorHelp("Display Initial Tasks", "The notifications of a quest's initial tasks are displayed when the quest is added.", "")]
		public bool displayInitialTasks = false;

		/// <summary>
		/// How multiple task notifications are displayed.
		/// </summary>
		[ORKEditorHelp("Queue Task Notifications", "Select how multiple task notifications are displayed:\n" +
			"- Add: Notifications are displayed immediately while previous notifications are still displayed.\n" +
			"- Replace: Notifications are displayed immediately, closing the previous notification.\n" +
			"- Queue: Notifications are queued, displaying them after previous notifications where closed.", "")]
		[ORKEditorInfo(endFoldout = true)]
		public NotificationQueueType queueTaskNotifications = NotificationQueueType.Queue;

		/// <summary>
		/// The default quest notifications.
		/// </summary>
		[ORKEditorInfo("Quest Notifications", "The default notifications of quests and tasks.", "", endFoldout = true)]
		public QuestNotificationSettings questNotifications = new QuestNotificationSettings();

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.QuestSettings"/> class.
		/// </summary>
		/// <param name="project">Project.</param>
		public QuestSettings(ORKProjectAsset project)
		{
			this.LoadProject(project);
		}

		/// <summary>
		/// Gets the filename.
		/// </summary>
		public override string FILENAME
		{
			get
			{
				return "questSettings";
			}
		}
	}
}
