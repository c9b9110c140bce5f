namespace MivoDor
{
	/// <summary>
	/// Where an ability shortcut comes from: learned, a base or counter attack, an equipment or a
	/// temporary ability; normal is an ability used on its own (e.g. a formula test).
	/// </summary>
	public enum AbilityState { None, BaseAttack, CounterAttack, Equipment, Temporary, Normal }
}
