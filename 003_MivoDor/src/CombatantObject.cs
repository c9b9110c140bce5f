namespace MivoDor
{
	/// <summary>
	/// Part of a combatant.
	/// </summary>
	public class CombatantObject
	{
		private Combatant owner;

		/// <summary>
		/// Creates the part for the combatant.
		/// </summary>
		/// <param name="owner">The combatant.</param>
		public CombatantObject(Combatant owner)
		{
			this.owner = owner;
		}
	}
}
