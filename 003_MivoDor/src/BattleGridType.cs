namespace MivoDor
{
	/// <summary>
	/// The cell layout of a battle grid.
	/// </summary>
	public enum BattleGridType { Square, Hexagonal }
}
