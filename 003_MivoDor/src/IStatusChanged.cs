namespace MivoDor
{
	/// <summary>
	/// Listens to the status changes of a combatant.
	/// </summary>
	public interface IStatusChanged
	{
		/// <summary>
		/// A status value changed.
		/// </summary>
		void StatusValueChanged(Combatant combatant, int id, int change);

		/// <summary>
		/// A status effect changed.
		/// </summary>
		void StatusEffectChanged(Combatant combatant, StatusEffect effect);

		/// <summary>
		/// The level changed.
		/// </summary>
		void LevelChanged(Combatant combatant, int id);

		/// <summary>
		/// The class level changed.
		/// </summary>
		void ClassLevelChanged(Combatant combatant, int id);

		/// <summary>
		/// The class changed.
		/// </summary>
		void ClassChanged(Combatant combatant, int id);

		/// <summary>
		/// The death state changed.
		/// </summary>
		void CombatantDeathStateChanged(Combatant combatant);
	}
}
