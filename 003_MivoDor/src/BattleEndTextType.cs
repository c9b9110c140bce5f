namespace MivoDor
{
	/// <summary>
	/// Window types of the battle end text.
	/// </summary>
	public enum BattleEndTextType
	{
		/// <summary>
		/// Normal gains list.
		/// </summary>
		Gains,
		/// <summary>
		/// List of level ups.
		/// </summary>
		LevelUp
	}
}
