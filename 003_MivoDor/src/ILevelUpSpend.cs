namespace MivoDor
{
	/// <summary>
	/// Something that levels up by spending the combatant's experience.
	/// </summary>
	public interface ILevelUpSpend
	{
		/// <summary>
		/// True if the combatant can spend experience to level this up.
		/// </summary>
		/// <param name="combatant">The combatant.</param>
		bool CanLevelUpSpend(Combatant combatant);

		/// <summary>
		/// Spends the combatant's experience to level this up.
		/// </summary>
		/// <param name="combatant">The combatant.</param>
		void SpendExperience(Combatant combatant);
	}
}
