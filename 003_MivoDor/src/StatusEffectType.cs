namespace MivoDor
{
	/// <summary>
	/// A status effect type, used to group status effects.
	/// </summary>
	public class StatusEffectType : BaseLanguageData
	{
		/// <summary>
		/// Creates an entry.
		/// </summary>
		public StatusEffectType()
		{
		}

		/// <summary>
		/// Creates an entry with a name.
		/// </summary>
		/// <param name="name">The name.</param>
		public StatusEffectType(string name) : base(name)
		{
		}
	}
}
