namespace MivoDor {
	/// <summary>
	/// Defines a move option for a battle ai grid.
	/// </summary>
	public enum BattleAIGridMove {
		/// <summary>
		/// Targetting moving battlers will move into the direction of the target.
		/// </summary>
		MoveTowardTarget = 0,

		/// <summary>
		/// Targetting moving battlers will flee from the target.
		/// </summary>
		FleeFromTarget = 1,

		/// <summary>
		/// Targetting moving battlers will move in a random direction.
		/// </summary>
		Random = 2,
	}
}
