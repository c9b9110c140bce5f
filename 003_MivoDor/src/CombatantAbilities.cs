namespace MivoDor
{
	/// <summary>
	/// Part of a combatant.
	/// </summary>
	public class CombatantAbilities
	{
		private Combatant owner;

		/// <summary>
		/// Creates the part for the combatant.
		/// </summary>
		/// <param name="owner">The combatant.</param>
		public CombatantAbilities(Combatant owner)
		{
			this.owner = owner;
		}
	}
}
