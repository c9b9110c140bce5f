namespace MivoDor
{
	/// <summary>
	/// The transition of a camera control to a new target: the camera moves to the new target over time.
	/// </summary>
	public class CameraControlTargetTransition : BaseData
	{
		/// <summary>
		/// The time in seconds of the transition (0 changes the target at once).
		/// </summary>
		[ORKEditorHelp("Transition Time (s)", "The time in seconds the camera needs to move to the new target.\n" +
			"Set to 0 to change the target at once.", "")]
		[ORKEditorLimit(0.0f, false)]
		public float time = 0;

		/// <summary>
		/// The interpolation of the transition.
		/// </summary>
		[ORKEditorHelp("Interpolation", "The interpolation used for the transition.", "")]
		public EaseType interpolation = EaseType.Linear;

		/// <summary>
		/// Creates a transition.
		/// </summary>
		public CameraControlTargetTransition()
		{
		}
	}
}
