namespace MivoDor
{
	/// <summary>
	/// A game event started on a grid cell when combatants move to, from or over it.
	/// </summary>
	public class GridCellEvent : BaseData
	{
		/// <summary>
		/// When the event starts.
		/// </summary>
		[ORKEditorHelp("Start Type", "Select when the event starts.", "")]
		public GridCellEventStartType type = GridCellEventStartType.MoveTo;

		/// <summary>
		/// The game event.
		/// </summary>
		[ORKEditorHelp("Game Event", "Select the game event that is started.", "")]
		public ORKGameEvent gameEvent;

		/// <summary>
		/// Creates the settings.
		/// </summary>
		public GridCellEvent()
		{
		}

		/// <summary>
		/// Checks if the event starts for a start type.
		/// </summary>
		/// <returns><c>true</c> if the event starts.</returns>
		/// <param name="startType">The start type, <c>None</c> starts all events.</param>
		public bool IsStart(GridCellEventStartType startType)
		{
			return this.gameEvent != null &&
				(GridCellEventStartType.None == startType || GridCellEventStartType.Any == this.type ||
				startType == this.type);
		}
	}
}
