namespace MivoDor
{
	/// <summary>
	/// A portrait type, used to select a combatant's portraits.
	/// </summary>
	public class PortraitType : BaseLanguageData
	{
		/// <summary>
		/// Creates an entry.
		/// </summary>
		public PortraitType()
		{
		}

		/// <summary>
		/// Creates an entry with a name.
		/// </summary>
		/// <param name="name">The name.</param>
		public PortraitType(string name) : base(name)
		{
		}
	}
}
