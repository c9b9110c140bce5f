namespace MivoDor
{
	/// <summary>
	/// Listens to the status changes of a combatant.
	/// </summary>
	public interface IStatusChanged
	{
		/// <summary>
		/// An attack attribute changed.
		/// </summary>
		void AttackAttributeChanged(Combatant combatant, int id, int id2, float change);

		/// <summary>
		/// A defence attribute changed.
		/// </summary>
		void DefenceAttributeChanged(Combatant combatant, int id, int id2, float change);

		/// <summary>
		/// A defence attribute ID changed.
		/// </summary>
		void DefenceAttributeIDChanged(Combatant combatant, int id, int id2);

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
		/// The abilities changed.
		/// </summary>
		void AbilitiesChanged(Combatant combatant);

		/// <summary>
		/// The equipment changed.
		/// </summary>
		void EquipmentChanged(Combatant combatant);

		/// <summary>
		/// The group changed.
		/// </summary>
		void CombatantGroupChanged(Combatant combatant);

		/// <summary>
		/// The inventory changed.
		/// </summary>
		void CombatantInventoryChanged(Combatant combatant);

		/// <summary>
		/// The battle state changed.
		/// </summary>
		void CombatantBattleStateChanged(Combatant combatant);

		/// <summary>
		/// The action state changed.
		/// </summary>
		void CombatantActionStateChanged(Combatant combatant);

		/// <summary>
		/// The casting state changed.
		/// </summary>
		void CombatantCastingStateChanged(Combatant combatant);

		/// <summary>
		/// The choosing state changed.
		/// </summary>
		void CombatantChoosingStateChanged(Combatant combatant);

		/// <summary>
		/// The turn state changed.
		/// </summary>
		void CombatantTurnStateChanged(Combatant combatant);

		/// <summary>
		/// The grid move range changed.
		/// </summary>
		void CombatantGridMoveRangeChanged(Combatant combatant);

		/// <summary>
		/// The research changed.
		/// </summary>
		void CombatantResearchChanged(Combatant combatant);

		/// <summary>
		/// The AI changed.
		/// </summary>
		void CombatantAIChanged(Combatant combatant);

		/// <summary>
		/// The action bar changed.
		/// </summary>
		void CombatantActionBarChanged(Combatant combatant);

		/// <summary>
		/// The death state changed.
		/// </summary>
		void CombatantDeathStateChanged(Combatant combatant);
	}
}
