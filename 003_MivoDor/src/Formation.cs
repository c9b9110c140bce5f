namespace MivoDor
{
	/// <summary>
	/// A formation of the project: where group members stand relative to the leader.
	/// </summary>
	public class Formation : BaseLanguageData
	{
		/// <summary>
		/// Creates an entry.
		/// </summary>
		public Formation()
		{
		}

		/// <summary>
		/// Creates an entry with a name.
		/// </summary>
		/// <param name="name">The name.</param>
		public Formation(string name) : base(name)
		{
		}
	}
}
