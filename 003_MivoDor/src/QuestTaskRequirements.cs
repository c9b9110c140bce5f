namespace MivoDor
{
	/// <summary>
	/// Collects all data to set up quest task requirements.
	/// </summary>
	public class QuestTaskRequirements : BaseData
	{
		/// <summary>
		/// Creates a new QuestTaskRequirements instance.
		/// </summary>
		public QuestTaskRequirements()
		{
			// Every array starts empty rather than null. HasRequirements and the text builders
			// read .Length without null checks.
			finishedTasksNeeded = Needed.All;
			finishedTask = new int[0];
			// Each group defaults to Needed.All, so every entry in a group must be met unless the
			// group is switched to Any.
			itemsNeeded = Needed.All;
			item = new QuestItemRequirement[0];
			enemyKillsNeeded = Needed.All;
			enemyKill = new QuestEnemyKillRequirement[0];
			countsNeeded = Needed.All;
			count = new QuestCountRequirement[0];
			// The variable condition object always exists, so variables.Has can be read directly.
			variables = new VariableCondition();
		}

		/// <summary>
		/// Does the task have any requirements?
		/// </summary>
		/// <returns>Returns true if the task has at least one finish requirement.</returns>
		public bool HasRequirements()
		{
			// A task has requirements if any group has at least one entry or any variable
			// condition is set. A task with all groups empty has none.
			return finishedTask.Length != 0 || item.Length != 0 || enemyKill.Length != 0 || variables.Has || count.Length != 0;
		}
		
		/// <summary>
		/// Are one or all task requirements needed to activate this task?
		/// </summary>
        [ORKEditorHelp("Needed", "Either all or only one of the quest tasks must be finished.", "")]
        [ORKEditorInfo("Finished Tasks", "A quest task can be made dependent on other tasks (also from other quests) to be finished.", "", isEnumToolbar=true, toolbarWidth=75f)]
        public Needed finishedTasksNeeded;
		/// <summary>
		/// If the task is dependent of other quests' tasks, a list of needed tasks can be set up.
		/// </summary>
        [ORKEditorHelp("Finished Task", "Select the quest task that must be finished.", "")]
        [ORKEditorArray(false, "Add Quest Task", "Adds a quest task that must be finished.", "", "Remove", "Removes this quest task.", "", isHorizontal=true)]
		public int[] finishedTask;

		/// <summary>
		/// Are one or all item requirements needed to activate the task?
		/// </summary>
        [ORKEditorHelp("Needed", "Either all or only one of the item requirements must be valid.", "")]
        [ORKEditorInfo("Items", "A quest task can be made dependent on items in the player's inventory or newly collected by the player.", "", isEnumToolbar=true, toolbarWidth=75f)]
        public Needed itemsNeeded;
        /// <summary>
        /// Set up item requirements by adding new elements to this array.
        /// </summary>
        [ORKEditorInfo(endFoldout=true)]
        [ORKEditorArray(false, "Add Item", "Adds a new item requirement.", "", "Remove", "Removes this item requirement.", "", foldout=true, foldoutText = new string[] { "Item Requirement", "Define the needed item and quantity.", "" })]
		public QuestItemRequirement[] item;

		/// <summary>
		/// Are one or all enemy kill requirements needed to activate the task?
		/// </summary>
        [ORKEditorHelp("Needed", "Either all or only one of the kill requirements must be valid.", "")]
        [ORKEditorInfo("Enemies Kills", "A quest task can be made dependent on enemies killed by the player.", "", isEnumToolbar=true, toolbarWidth=75f)]
        public Needed enemyKillsNeeded;
        /// <summary>
        /// Set up enemy kill requirements by adding new elements to this array.
        /// </summary>
        [ORKEditorInfo(endFoldout=true)]
        [ORKEditorArray(false, "Add Enemy Kill", "Adds a new enemy kill requirement.", "", "Remove", "Removes this enemy kill requirement.", "", foldout=true, foldoutText = new string[] { "Kill Requirement", "Define the enemy and quantity that must be killed.", "" })]
		public QuestEnemyKillRequirement[] enemyKill;

		/// <summary>
		/// Are one or all counter requirements needed to activate the task?
		/// </summary>
        [ORKEditorHelp("Needed", "Either all or only one of the count requirements must be valid.", "")]
        [ORKEditorInfo("Count", "A quest task can be made dependent on a counter.", "", isEnumToolbar=true, toolbarWidth=75f)]
        public Needed countsNeeded;
		/// <summary>
		/// Set up count requirements by adding new elements to this array.
		/// </summary>
        [ORKEditorInfo(endFoldout=true)]
        [ORKEditorArray(false, "Add Count", "Adds a new count requirement.", "", "Remove", "Removes this count requirement.", "", foldout=true, foldoutText = new string[] { "Count Requirement", "Define the tag and target count that must be reached.", "" })]
        public QuestCountRequirement[] count;

        /// <summary>
        /// Variable conditions, a task can be set dependent to.
        /// </summary>
        [ORKEditorInfo("Variable Conditions", "A quest task can be made available when game variable conditions are met.", "", endFoldout=true)]
        public VariableCondition variables;
	}
}
