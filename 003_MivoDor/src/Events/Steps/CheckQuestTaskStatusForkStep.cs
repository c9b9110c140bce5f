namespace MivoDor.Events.Steps
{
	/// <summary>
	/// Goes on with the first valid quest task status check.
	/// </summary>
	[ORKEditorHelp("Check Quest Task Status Fork", "Checks the status of quest tasks.\n" +
		"The first valid quest task status check's next step will be executed.\n" +
		"If no check is valid, 'Failed' will be executed.", "")]
	[ORKEventStep(typeof(BaseEvent))]
	[ORKNodeInfo("Game/Quest", "Check/Game")]
	public class CheckQuestTaskStatusForkStep : BaseEventForkStep
	{
		/// <summary>
		/// The quest task status checks and their next steps.
		/// </summary>
		[ORKEditorArray(false, "Add Check", "Adds a quest task status check.", "",
			"Remove", "Removes this quest task status check.", "",
			noRemoveCount = 1, isCopy = true, isMove = true,
			foldout = true, foldoutText = new string[] { "Quest Task Status", "Define the quest task and its status.", "" })]
		public CheckQuestTaskStatusNextNode[] check = new CheckQuestTaskStatusNextNode[] { new CheckQuestTaskStatusNextNode() };

		/// <summary>
		/// Creates a check quest task status fork step.
		/// </summary>
		public CheckQuestTaskStatusForkStep()
		{
		}

		/// <summary>
		/// Gets the number of checks.
		/// </summary>
		protected override int NodeCount
		{
			get { return this.check.Length; }
		}

		/// <summary>
		/// Checks if a quest task status check is valid.
		/// </summary>
		protected override bool IsChosen(int index, BaseEvent baseEvent)
		{
			return this.check[index].Check();
		}

		/// <summary>
		/// Gets the next step of a check.
		/// </summary>
		protected override int GetNodeNext(int index)
		{
			return this.check[index].next;
		}

		/// <summary>
		/// Sets the next step of a check.
		/// </summary>
		protected override void SetNodeNext(int index, int next)
		{
			this.check[index].next = next;
		}

		/// <summary>
		/// Gets the info text of a check.
		/// </summary>
		protected override string GetNodeInfo(int index)
		{
			return this.check[index].GetInfoText();
		}
	}
}
