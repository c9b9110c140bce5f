namespace MivoDor
{
	/// <summary>
	/// The use range settings of abilities, items and battle settings.
	/// </summary>
	public class UseRangeSettings : BaseData
	{
		/// <summary>
		/// The range.
		/// </summary>
		public UseRange range = new UseRange();

		/// <summary>
		/// Creates the settings.
		/// </summary>
		public UseRangeSettings()
		{
		}

		/// <summary>
		/// Gets the use range of a user.
		/// </summary>
		/// <returns>The use range.</returns>
		/// <param name="user">The user.</param>
		public UseRange GetUseRange(Combatant user)
		{
			return this.range;
		}
	}
}
