namespace MivoDor
{
	/// <summary>
	/// Where a grid range comes from.
	/// </summary>
	public enum BattleRangeType { Template, Custom }
}
