namespace MivoDor.Formulas.Steps
{
	/// <summary>
	/// A comment in the node graph: does nothing and goes on with the next step.
	/// </summary>
	[ORKEditorHelp("Comment", "Leaves a comment in the node graph.\n" +
		"The step does nothing, the next step is executed right away.", "")]
	[ORKNodeInfo("Base")]
	public class CommentStep : BaseFormulaStep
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
		/// Leaves the result unchanged; returns the next step.
		/// </summary>
		/// <param name="call">The formula call.</param>
		public override int Calculate(FormulaCall call)
		{
			return this.next;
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
