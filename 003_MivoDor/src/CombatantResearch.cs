namespace MivoDor
{
	/// <summary>
	/// Part of a combatant.
	/// </summary>
	public class CombatantResearch
	{
		private Combatant owner;

		/// <summary>
		/// Creates the part for the combatant.
		/// </summary>
		/// <param name="owner">The combatant.</param>
		public CombatantResearch(Combatant owner)
		{
			this.owner = owner;
		}
	}
}
