namespace MivoDor
{
	/// <summary>
	/// The speed a combatant moves with: its walk, run or sprint speed, or a defined speed.
	/// </summary>
	public class MoveSpeed : BaseData
	{
		/// <summary>
		/// The type of the speed.
		/// </summary>
		[ORKEditorHelp("Speed Type", "Select the speed that is used:\n" +
			"- Walk: The combatant's walk speed.\n" +
			"- Run: The combatant's run speed.\n" +
			"- Sprint: The combatant's sprint speed.\n" +
			"- Value: A defined speed.", "")]
		public MoveSpeedType type = MoveSpeedType.Run;

		/// <summary>
		/// The defined speed in world units per second.
		/// </summary>
		[ORKEditorHelp("Speed", "The speed in world units per second.", "")]
		[ORKEditorLayout("type", MoveSpeedType.Value, endCheckGroup = true)]
		[ORKEditorLimit(0.0f, false)]
		public float speed = 5;

		/// <summary>
		/// Creates a move speed.
		/// </summary>
		public MoveSpeed()
		{
		}

		/// <summary>
		/// Creates a move speed of a type.
		/// </summary>
		/// <param name="type">The type of the speed.</param>
		/// <param name="speed">The defined speed.</param>
		public MoveSpeed(MoveSpeedType type, float speed)
		{
			this.type = type;
			this.speed = speed;
		}

		/// <summary>
		/// Gets the speed: the defined speed, or the player control's move speed with the
		/// combatant's walk, run or sprint bonus.
		/// </summary>
		/// <returns>The speed in world units per second.</returns>
		/// <param name="combatant">The moving combatant (can be null).</param>
		public float GetSpeed(Combatant combatant)
		{
			if(MoveSpeedType.Value == this.type)
			{
				return this.speed;
			}
			float bonus = combatant == null ? 0 : (MoveSpeedType.Walk == this.type ? combatant.Status.GetWalkBonus() :
				(MoveSpeedType.Run == this.type ? combatant.Status.GetRunBonus() : combatant.Status.GetSprintBonus()));
			return ORK.GameControls.playerControl.moveSpeed + bonus;
		}

	}
}
