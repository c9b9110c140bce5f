namespace MivoDor
{
	/// <summary>
	/// The chance and value bonuses of combatants (index into the chance bonus array).
	/// </summary>
	public enum ChanceType { Hit, Counter, Critical, Block, Escape, Walk, Run, Sprint, ItemSteal, MoneySteal, ItemLimit, RandomBattle, ExpFactor, GridMoveRange }
}
