namespace MivoDor
{
	/// <summary>
	/// How a battle ended.
	/// </summary>
	public enum BattleOutcome { None, Victory, Defeat, Escape, LeaveArena }
}
