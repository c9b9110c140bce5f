namespace MivoDor
{
	/// <summary>
	/// Which battle grid a battle uses.
	/// </summary>
	public enum GridUseBattleType { NoGrid, DefinedGrid, NearestGrid, Object }
}
