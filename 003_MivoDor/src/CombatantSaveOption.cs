namespace MivoDor
{
	/// <summary>
	/// Which spawned combatants are saved with a save game.
	/// </summary>
	public enum CombatantSaveOption { DoNotSave, Current, All }
}
