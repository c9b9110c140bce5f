namespace MivoDor
{
	using System;

	/// <summary>
	/// Type of object you can get the for step events.
	/// </summary>
	public enum StepObjectType
	{
		/// <summary>
		/// The event object.
		/// If not available, the player.
		/// </summary>
		Actor = 0,
		/// <summary>
		/// A waypoint object.
		/// </summary>
		Waypoint = 1,
		/// <summary>
		/// A prefab object.
		/// </summary>
		Prefab = 2,
		/// <summary>
		/// A list of found objects.
		/// </summary>
		FoundObjects = 3,
		/// <summary>
		/// The global event.
		/// </summary>
		GlobalObjects = 4,
		/// <summary>
		/// Selected battle data (action, item, ...).
		/// </summary>
		SelectedData = 5
	}
}
