namespace MivoDor.Events.Steps
{
	/// <summary>
	/// Goes on with the first valid quest status check.
	/// </summary>
	[ORKEditorHelp("Check Quest Status Fork", "Checks the status of quests.\n" +
		"The first valid quest status check's next step will be executed.\n" +
		"If no check is valid, 'Failed' will be executed.", "")]
	[ORKEventStep(typeof(BaseEvent))]
	[ORKNodeInfo("Game/Quest", "Check/Game")]
	public class CheckQuestStatusForkStep : BaseEventForkStep
	{
		/// <summary>
		/// The quest status checks and their next steps.
		/// </summary>
		[ORKEditorArray(false, "Add Check", "Adds a quest status check.", "",
			"Remove", "Removes this quest status check.", "",
			noRemoveCount = 1, isCopy = true, isMove = true,
			foldout = true, foldoutText = new string[] { "Quest Status", "Define the quest and its status.", "" })]
		public CheckQuestStatusNextNode[] check = new CheckQuestStatusNextNode[] { new CheckQuestStatusNextNode() };

		/// <summary>
		/// Creates a check quest status fork step.
		/// </summary>
		public CheckQuestStatusForkStep()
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
		/// Checks if a quest status check is valid.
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
