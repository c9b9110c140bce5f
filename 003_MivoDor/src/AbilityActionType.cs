namespace MivoDor
{
	/// <summary>
	/// What an ability shortcut is used as.
	/// </summary>
	public enum AbilityActionType { BaseAttack, CounterAttack, Ability }
}
