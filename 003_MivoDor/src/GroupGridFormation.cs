namespace MivoDor
{
	/// <summary>
	/// Part of a group.
	/// </summary>
	public class GroupGridFormation
	{
		private Group owner;

		/// <summary>
		/// Creates the part for the group.
		/// </summary>
		/// <param name="owner">The group.</param>
		public GroupGridFormation(Group owner)
		{
			this.owner = owner;
		}
	}
}
