namespace MivoDor.Events
{
	/// <summary>
	/// A battle start event: runs when a battle starts.
	/// Actors: 0 player group, 1 ally group, 2 enemy group, 3 camera.
	/// Waypoints: 0 player spots, 1 ally spots, 2 enemy spots (the combatants' positions), 3 arena.
	/// </summary>
	public class BattleStartEvent : BaseBattleEvent
	{
		/// <summary>
		/// Creates a new battle start event.
		/// </summary>
		public BattleStartEvent()
		{
		}
	}
}
