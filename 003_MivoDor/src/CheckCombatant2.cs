namespace MivoDor
{
	/// <summary>
	/// Checks a target combatant for a user.
	/// </summary>
	/// <param name="user">The user.</param>
	/// <param name="target">The target.</param>
	public delegate bool CheckCombatant2(Combatant user, Combatant target);
}
