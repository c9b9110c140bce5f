namespace MivoDor
{
	/// <summary>
	/// The status the player needs for a player variable (list).
	/// </summary>
	public enum StatusNeeded
	{
		/// <summary>
		/// If the status value is not 0.
		/// </summary>
		StatusValue = 0,
		/// <summary>
		/// If the person has the status effect.
		/// </summary>
		StatusEffect = 1,
		/// <summary>
		/// If the person has more attack than the entered value.
		/// </summary>
		AttackAttribute = 2,
		/// <summary>
		/// If the person has more defence than the entered value.
		/// </summary>
		DefenceAttribute = 3,
		/// <summary>
		/// If the person has a higher level than the entered value.
		/// </summary>
		Level = 4,
		/// <summary>
		/// If the person has learned an ability.
		/// </summary>
		Ability = 5,
		/// <summary>
		/// If the person has a certain class.
		/// </summary>
		Class = 6,
		/// <summary>
		/// If the person is dead or more than the entered value.
		/// </summary>
		Death = 7,
		/// <summary>
		/// If the person has equipped a weapon/more of the specific weapon.
		/// </summary>
		Weapon = 8,
		/// <summary>
		/// If the person has equipped an armor/more of the specific armor.
		/// </summary>
		Armor = 9,
		/// <summary>
		/// If the person has this combatant connected.
		/// </summary>
		Combatant = 10,
		/// <summary>
		/// If the current party leader is the entered value.
		/// </summary>
		GroupLeader = 11,
		/// <summary>
		/// If the size of the group is the this amount (if false, less).
		/// </summary>
		GroupSize = 12,
		/// <summary>
		/// If the inventory of the person contains the object / higher amount.
		/// </summary>
		Inventory = 13,
		/// <summary>
		/// If the person has a status effect with a certain type.
		/// </summary>
		StatusEffectType = 14,
		/// <summary>
		/// If the person has equipped a type of weapon.
		/// </summary>
		WeaponItemType = 15,
		/// <summary>
		/// If the person has equipped a type of armor.
		/// </summary>
		ArmorItemType = 16,
		/// <summary>
		/// If the person has a combatant with a specific type.
		/// </summary>
		CombatantType = 17,
		/// <summary>
		/// If the person is ready in battle (not dead or hiding).
		/// </summary>
		InBattle = 18,
		/// <summary>
		/// If the person is acting.
		/// </summary>
		InAction = 19,
		/// <summary>
		/// If the person is casting.
		/// </summary>
		IsCasting = 20,
		/// <summary>
		/// If the person has chosen their action.
		/// </summary>
		IsChoosing = 21,
		/// <summary>
		/// If the person is in the turn state.
		/// </summary>
		TurnState = 22,
		/// <summary>
		/// If the person is in a grid battle and has free moving points.
		/// </summary>
		GridMoveRange = 23,
		/// <summary>
		/// If person has researched an item in a specific research tree.
		/// </summary>
		ResearchTree = 24,
		/// <summary>
		/// If a person has researched a research item from any tree.
		/// </summary>
		ResearchItem = 25,
		/// <summary>
		/// If combatant has the specified AI type.
		/// </summary>
		AIType = 26,
		/// <summary>
		/// If combatant has slot or specific AI behaviour in a behaviour slot.
		/// </summary>
		AIBehaviour = 27,
		/// <summary>
		/// If combatant has slot or specific AI ruleset in a ruleset slot.
		/// </summary>
		AIRuleset = 28,
		/// <summary>
		/// If combatant has a number of used AI behaviour slots.
		/// </summary>
		AIBehaviourSlotCount = 29,
		/// <summary>
		/// If combatant has a number of used AI ruleset slots.
		/// </summary>
		AIRulesetSlotCount = 30,
	}
}
