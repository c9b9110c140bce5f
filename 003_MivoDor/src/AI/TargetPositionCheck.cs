namespace MivoDor.AI
{
	/// <summary>
	/// How often a move AI checks its target's position, depending on the distance to the target
	/// (e.g. rarely when far away, often when close).
	/// </summary>
	public class TargetPositionCheck : BaseData
	{
		[ORKEditorArray(false, "Add Check", "Adds a target position check.", "",
			"Remove", "Removes this check.", "", noRemoveCount = 1, isMove = true, isCopy = true,
			foldout = true, foldoutText = new string[] {"Target Check", "The check interval from a distance on.", ""})]
		public TargetCheckDistance[] targetCheck = new TargetCheckDistance[] {new TargetCheckDistance()};

		/// <summary>
		/// Creates a target position check.
		/// </summary>
		public TargetPositionCheck()
		{
		}

		/// <summary>
		/// Gets the check interval for a distance to the target: the interval of the last check
		/// whose distance is reached.
		/// </summary>
		/// <param name="distance">The distance to the target.</param>
		public float GetInterval(float distance)
		{
			float interval = 0;
			for(int i = 0; i < this.targetCheck.Length; i++)
			{
				if(distance >= this.targetCheck[i].distance)
				{
					interval = this.targetCheck[i].interval;
				}
			}
			return interval;
		}
	}
}
