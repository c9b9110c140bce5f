namespace MivoDor.AI
{
	/// <summary>
	/// How often a move AI checks its target's position, from a distance to the target on.
	/// </summary>
	public class TargetCheckDistance : BaseData
	{
		[ORKEditorHelp("Distance", "The distance to the target from which on this check interval is used.\n" +
			"The first distance is always 0, each distance is at least the distance before.", "")]
		[ORKEditorLimit(0.0f, false)]
		public float distance = 0;

		[ORKEditorHelp("Interval (s)", "The time in seconds between two checks of the target's position.", "")]
		[ORKEditorLimit(0.0f, false)]
		public float interval = 0;

		/// <summary>
		/// Creates a target check distance.
		/// </summary>
		public TargetCheckDistance()
		{
		}
	}
}
