namespace MivoDor
{
	/// <summary>
	/// The battle animation of a combatant.
	/// </summary>
	public enum BattleAnimationType { Attack, AbilityStart, AbilityEnd, ItemStart, ItemEnd, Defend, Escape, Death, JoinBattle, ChangeMember, GridMove }
}
