namespace MivoDor.Events.Steps
{
	/// <summary>
	/// A comment in the node graph: does nothing and goes on with the next step.
	/// </summary>
	[ORKEditorHelp("Comment", "Leaves a comment in the node graph.\n" +
		"The step does nothing, the next step is executed right away.", "")]
	[ORKEventStep(typeof(BaseEvent))]
	[ORKNodeInfo("Base")]
	public class CommentStep : BaseEventStep
	{
		/// <summary>
		/// The comment.
		/// </summary>
		[ORKEditorHelp("Comment", "The comment.", "")]
		[ORKEditorInfo(expandWidth = true)]
		public string comment = "";

		/// <summary>
		/// Creates a comment step.
		/// </summary>
		public CommentStep()
		{
		}

		/// <summary>
		/// Executes the next step.
		/// </summary>
		/// <param name="baseEvent">The event that executes the step.</param>
		public override void Execute(BaseEvent baseEvent)
		{
			baseEvent.StepFinished(this.next);
		}

		/// <summary>
		/// Gets the comment as the node details.
		/// </summary>
		public override string GetNodeDetails()
		{
			return this.comment;
		}
	}
}
