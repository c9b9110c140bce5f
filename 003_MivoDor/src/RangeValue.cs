namespace MivoDor
{
	/// <summary>
	/// A maximum distance between two combatants.
	/// </summary>
	public class RangeValue : BaseData
	{
		[ORKEditorHelp("Range", "The maximum distance.", "")]
		[ORKEditorLimit(0.0f)]
		public float range = 0;

		[ORKEditorHelp("Ignore Height Distance", "The height difference (on the game's horizontal plane) isn't used.", "")]
		public bool ignoreHeight = false;

		/// <summary>
		/// Creates a range of 0.
		/// </summary>
		public RangeValue()
		{
		}

		/// <summary>
		/// Creates a range.
		/// </summary>
		public RangeValue(float range)
		{
			this.range = range;
		}

		/// <summary>
		/// True if the target is within the range of the user.
		/// </summary>
		public bool InRange(Combatant user, Combatant target)
		{
			return user != null && target != null && user.GameObject != null && target.GameObject != null &&
				VectorHelper.Distance(user.GameObject.transform.position,
					target.GameObject.transform.position, this.ignoreHeight) <= this.range;
		}
	}
}
