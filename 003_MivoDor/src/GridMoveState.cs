namespace MivoDor
{
	/// <summary>
	/// Whether a combatant can move on the grid this turn.
	/// </summary>
	public enum GridMoveState { Available, Selected, Performed }
}
