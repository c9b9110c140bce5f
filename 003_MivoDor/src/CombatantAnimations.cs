namespace MivoDor
{
	/// <summary>
	/// Part of a combatant.
	/// </summary>
	public class CombatantAnimations
	{
		private Combatant owner;

		/// <summary>
		/// Creates the part for the combatant.
		/// </summary>
		/// <param name="owner">The combatant.</param>
		public CombatantAnimations(Combatant owner)
		{
			this.owner = owner;
		}
	}
}
