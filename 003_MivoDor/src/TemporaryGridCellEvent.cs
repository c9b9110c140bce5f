namespace MivoDor
{
	/// <summary>
	/// A grid cell event added to a cell for a time or a number of turns.
	/// </summary>
	public class TemporaryGridCellEvent
	{
		/// <summary>
		/// The key identifying the event on the cell.
		/// </summary>
		public string key;

		/// <summary>
		/// The cell event.
		/// </summary>
		public GridCellEvent cellEvent;

		/// <summary>
		/// When the event is removed.
		/// </summary>
		public EndAfter removeType;

		/// <summary>
		/// The time or turns left until the event is removed.
		/// </summary>
		public float removeAfter;

		/// <summary>
		/// Creates a temporary cell event.
		/// </summary>
		/// <param name="key">The key.</param>
		/// <param name="cellEvent">The cell event.</param>
		/// <param name="removeType">When the event is removed.</param>
		/// <param name="removeAfter">The time or turns until the event is removed, -1 for never.</param>
		public TemporaryGridCellEvent(string key, GridCellEvent cellEvent, EndAfter removeType, float removeAfter)
		{
			this.key = key;
			this.cellEvent = cellEvent;
			this.removeType = removeType;
			this.removeAfter = removeAfter;
		}

		/// <summary>
		/// Counts down the remove time or turns.
		/// </summary>
		/// <returns><c>true</c> if the event is to be removed.</returns>
		/// <param name="type">The passed kind (time or turn).</param>
		/// <param name="value">The passed time or turns.</param>
		public bool Tick(EndAfter type, float value)
		{
			if(this.removeType == type && EndAfter.None != type)
			{
				this.removeAfter -= value;
				return this.removeAfter <= 0;
			}
			return false;
		}
	}
}
