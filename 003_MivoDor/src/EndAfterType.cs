namespace MivoDor
{
	/// <summary>
	/// When a status effect ends: never (removed only), after a time, or after turns (at turn start or end).
	/// </summary>
	public enum EndAfterType { None, Time, TurnStart, TurnEnd }
}
