namespace MivoDor
{
	/// <summary>
	/// The overall outcome of an action.
	/// </summary>
	public enum BattleActionResult { None, Hit, Critical, Miss, Block }
}
