namespace MivoDor
{
	/// <summary>
	/// An action combo of the project: combatants gain it by events and abilities check it.
	/// </summary>
	public class ActionCombo : BaseLanguageData
	{
		/// <summary>
		/// Creates an entry.
		/// </summary>
		public ActionCombo()
		{
		}

		/// <summary>
		/// Creates an entry with a name.
		/// </summary>
		/// <param name="name">The name.</param>
		public ActionCombo(string name) : base(name)
		{
		}
	}
}
