namespace MivoDor
{
	/// <summary>
	/// What an auto attack uses.
	/// </summary>
	public enum AutoAttackType { None, BaseAttack, CounterAttack, Ability, ShortcutSlotAbility }
}
