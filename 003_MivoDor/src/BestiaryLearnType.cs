namespace MivoDor
{
	/// <summary>
	/// When a bestiary entry learns a piece of information about a combatant.
	/// </summary>
	public enum BestiaryLearnType { None, Encounter, Attack, AttackedBy, Death }
}
