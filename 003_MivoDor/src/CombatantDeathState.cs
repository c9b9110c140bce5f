namespace MivoDor
{
	/// <summary>
	/// The death state of a combatant: alive, dying (death being handled) or dead.
	/// </summary>
	public enum CombatantDeathState { Alive, Dying, Dead }
}
