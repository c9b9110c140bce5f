namespace MivoDor
{
	/// <summary>
	/// Targeting a position by a raycast (e.g. a mouse click) instead of a combatant.
	/// </summary>
	public class TargetRaycast : BaseData
	{
		/// <summary>
		/// A raycast target is used.
		/// </summary>
		[ORKEditorHelp("Use Raycast", "A position is targeted by raycast.", "")]
		public bool active = false;

		/// <summary>
		/// The player selects the position (mouse/touch); else the raycast goes from the user forward.
		/// </summary>
		[ORKEditorHelp("Mouse/Touch Control", "The player selects the raycast position with mouse or touch.", "")]
		[ORKEditorLayout("active", true)]
		public bool mouseTouch = true;

		/// <summary>
		/// The maximum distance of the raycast.
		/// </summary>
		[ORKEditorHelp("Distance", "The maximum distance of the raycast.", "")]
		[ORKEditorLayout(endCheckGroup = true)]
		public float distance = 100;

		/// <summary>
		/// Creates the settings.
		/// </summary>
		public TargetRaycast()
		{
		}

		/// <summary>
		/// Checks if the player must select the raycast position.
		/// </summary>
		/// <returns><c>true</c> if the player selects the position.</returns>
		public bool NeedInteraction()
		{
			return this.active && this.mouseTouch;
		}
	}
}
