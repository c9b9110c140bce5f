namespace MivoDor
{
	/// <summary>
	/// How a damage dealer hits damage zones: by its trigger (once per combatant), or by its trigger
	/// repeatedly while combatants stay within it (damage every).
	/// </summary>
	public enum DamageDealerType { Trigger, VariousTrigger }
}
