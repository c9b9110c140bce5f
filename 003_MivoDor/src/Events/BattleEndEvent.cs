namespace MivoDor.Events
{
	/// <summary>
	/// A battle end event: runs when a battle ends.
	/// Actors: 0 player group, 1 ally group, 2 enemy group, 3 camera.
	/// Waypoints: 0 player spots, 1 ally spots, 2 enemy spots (the combatants' positions), 3 arena.
	/// </summary>
	public class BattleEndEvent : BaseBattleEvent
	{
		/// <summary>
		/// Creates a new battle end event.
		/// </summary>
		public BattleEndEvent()
		{
		}
	}
}
