namespace MivoDor
{
	/// <summary>
	/// A content with level up costs.
	/// </summary>
	public interface ILevelUpCostText
	{
		/// <summary>
		/// Gets the text of the level up costs.
		/// </summary>
		string GetLevelUpCostString(Combatant combatant);
	}
}
