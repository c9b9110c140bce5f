namespace MivoDor
{
	/// <summary>
	/// How the player is moved to an interaction (before it starts by clicking).
	/// </summary>
	public class MoveToInteractionSettings : BaseData
	{
		/// <summary>
		/// The radius around the interaction the player moves into.
		/// </summary>
		[ORKEditorHelp("Interaction Radius", "The radius around the interaction the player moves into.", "")]
		[ORKEditorLimit(0.0f, false)]
		public float interactionRadius = 1;

		/// <summary>
		/// The distance to the destination at which the player stops.
		/// </summary>
		[ORKEditorHelp("Stop Distance", "The distance to the destination at which the player stops.", "")]
		[ORKEditorLimit(0.0f, false)]
		public float stopDistance = 0.1f;

		/// <summary>
		/// How the player is moved.
		/// </summary>
		[ORKEditorHelp("Move Component", "Select how the player is moved:\n" +
			"- Default: The transform is moved towards the interaction.\n" +
			"- Nav Mesh Agent: A NavMeshAgent component is used.\n" +
			"- Custom: A custom component is used (called by the defined methods).", "")]
		[ORKEditorInfo(callbackAfter = "button:movecomopnent")]
		public MoveComponentType compType = MoveComponentType.Default;

		/// <summary>
		/// The name of the custom component.
		/// </summary>
		[ORKEditorHelp("Component Name", "The name of the custom component.", "")]
		[ORKEditorInfo(expandWidth = true)]
		[ORKEditorLayout("compType", MoveComponentType.Custom)]
		public string compName = "";

		/// <summary>
		/// The method (float parameter) that sets the speed.
		/// </summary>
		[ORKEditorHelp("Speed Method", "The name of the method (float parameter) that sets the speed.", "")]
		[ORKEditorInfo(expandWidth = true)]
		public string compSpeedMethod = "";

		/// <summary>
		/// The method (Vector3 parameter) that sets the destination.
		/// </summary>
		[ORKEditorHelp("Position Method", "The name of the method (Vector3 parameter) that sets the destination.", "")]
		[ORKEditorInfo(expandWidth = true)]
		public string compPositionMethod = "";

		/// <summary>
		/// The method (no parameter) that stops the movement.
		/// </summary>
		[ORKEditorHelp("Stop Method", "The name of the method (no parameter) that stops the movement.", "")]
		[ORKEditorInfo(expandWidth = true)]
		[ORKEditorLayout(endCheckGroup = true)]
		public string compStopMethod = "";

		/// <summary>
		/// Creates the settings.
		/// </summary>
		public MoveToInteractionSettings()
		{
		}
	}
}
