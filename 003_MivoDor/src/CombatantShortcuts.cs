namespace MivoDor
{
	/// <summary>
	/// Part of a combatant.
	/// </summary>
	public class CombatantShortcuts
	{
		private Combatant owner;

		/// <summary>
		/// Creates the part for the combatant.
		/// </summary>
		/// <param name="owner">The combatant.</param>
		public CombatantShortcuts(Combatant owner)
		{
			this.owner = owner;
		}
	}
}
