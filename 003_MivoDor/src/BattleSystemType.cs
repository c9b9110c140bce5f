namespace MivoDor
{
	/// <summary>
	/// The battle system of a battle.
	/// </summary>
	public enum BattleSystemType { TurnBased, ActiveTime, RealTime, Phase }
}
