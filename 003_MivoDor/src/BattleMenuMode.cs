namespace MivoDor
{
	/// <summary>
	/// What a battle menu shows.
	/// </summary>
	public enum BattleMenuMode { List, Target, AIBehaviour, AIBehaviourSlot, AIRuleset, AIRulesetSlot, AIType, ChangeMember, Equipment, GridMove, GridExamine, GridOrientation }
}
