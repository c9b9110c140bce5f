namespace MivoDor
{
	/// <summary>
	/// A sound type, used to play a combatant's sounds.
	/// </summary>
	public class SoundType : BaseLanguageData
	{
		/// <summary>
		/// Creates an entry.
		/// </summary>
		public SoundType()
		{
		}

		/// <summary>
		/// Creates an entry with a name.
		/// </summary>
		/// <param name="name">The name.</param>
		public SoundType(string name) : base(name)
		{
		}
	}
}
