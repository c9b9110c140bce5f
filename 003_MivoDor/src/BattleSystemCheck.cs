namespace MivoDor
{
	/// <summary>
	/// Checks the running battle system (or no battle).
	/// </summary>
	public class BattleSystemCheck : BaseData
	{
		/// <summary>
		/// Valid outside of battles.
		/// </summary>
		[ORKEditorHelp("Field", "Valid outside of battles.", "")]
		public bool field = true;

		/// <summary>
		/// Valid in turn based battles.
		/// </summary>
		[ORKEditorHelp("Turn Based", "Valid in turn based battles.", "")]
		public bool turnBased = true;

		/// <summary>
		/// Valid in active time battles.
		/// </summary>
		[ORKEditorHelp("Active Time", "Valid in active time battles.", "")]
		public bool activeTime = true;

		/// <summary>
		/// Valid in real time battles.
		/// </summary>
		[ORKEditorHelp("Real Time", "Valid in real time battles.", "")]
		public bool realTime = true;

		/// <summary>
		/// Valid in phase battles.
		/// </summary>
		[ORKEditorHelp("Phase", "Valid in phase battles.", "")]
		public bool phase = true;

		/// <summary>
		/// Creates the check.
		/// </summary>
		public BattleSystemCheck()
		{
		}

		/// <summary>
		/// Checks the running battle system.
		/// </summary>
		/// <returns><c>true</c> if valid.</returns>
		public bool Check()
		{
			if(!ORK.Battle.IsBattleRunning())
			{
				return this.field;
			}
			return (this.turnBased && ORK.Battle.IsTurnBased()) ||
				(this.activeTime && ORK.Battle.IsActiveTime()) ||
				(this.realTime && ORK.Battle.IsRealTime()) ||
				(this.phase && ORK.Battle.IsPhase());
		}
	}
}
