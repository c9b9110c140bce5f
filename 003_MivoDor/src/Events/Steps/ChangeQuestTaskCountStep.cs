namespace MivoDor.Events.Steps
{
	/// <summary>
	/// Changes the counts of a quest task's count requirements that match a tag.
	/// </summary>
	[ORKEditorHelp("Change Quest Task Count", "Changes the count of a quest task's count requirements.\n" +
		"The counts matching the defined tag are changed (the activate requirements of an inactive task, " +
		"the finish and fail requirements of an active task).", "")]
	[ORKEventStep(typeof(BaseEvent))]
	[ORKNodeInfo("Game/Quest")]
	public class ChangeQuestTaskCountStep : BaseEventStep
	{
		/// <summary>
		/// The quest task.
		/// </summary>
		[ORKEditorHelp("Quest Task", "Select the quest task whose counts will be changed.", "")]
		[ORKEditorInfo(ORKDataType.QuestTask)]
		public int taskID = 0;

		/// <summary>
		/// The tag of the counts.
		/// </summary>
		[ORKEditorHelp("Tag", "The tag of the counts that will be changed.", "")]
		[ORKEditorInfo(expandWidth = true)]
		public string tag = "";

		/// <summary>
		/// The value the counts are changed by.
		/// </summary>
		[ORKEditorInfo(separator = true, labelText = "Change Value")]
		public EventInteger changeValue = new EventInteger();

		/// <summary>
		/// How the counts are changed.
		/// </summary>
		[ORKEditorHelp("Operator", "Defines how the count will be changed.", "")]
		public FormulaOperator countOperator = FormulaOperator.Add;

		/// <summary>
		/// Creates a change quest task count step.
		/// </summary>
		public ChangeQuestTaskCountStep()
		{
		}

		/// <summary>
		/// Changes the counts of the task if the player has its quest.
		/// </summary>
		/// <param name="baseEvent">The event.</param>
		public override void Execute(BaseEvent baseEvent)
		{
			QuestTask task = ORK.Game.Quests.GetTask(this.taskID);
			if(task != null)
			{
				task.ChangeCount(this.tag, this.changeValue.GetValue(baseEvent), this.countOperator);
			}
			baseEvent.StepFinished(this.next);
		}

		/// <summary>
		/// The task, tag and change.
		/// </summary>
		public override string GetNodeDetails()
		{
			return ORK.QuestTasks.GetName(this.taskID) + " " + this.tag + ": " +
				this.countOperator.ToString() + " " + this.changeValue.GetInfoText();
		}
	}
}
