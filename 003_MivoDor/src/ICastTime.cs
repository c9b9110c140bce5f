namespace MivoDor
{
	/// <summary>
	/// A shortcut that can be cast before it's used.
	/// </summary>
	public interface ICastTime
	{
		/// <summary>
		/// Gets the cast time settings.
		/// </summary>
		CastTimeSettings CastTimeSettings
		{
			get;
		}

		/// <summary>
		/// Gets the cast time of a user.
		/// </summary>
		/// <returns>The cast time, 0 for none.</returns>
		/// <param name="user">The user.</param>
		float GetCastTime(Combatant user);

		/// <summary>
		/// Plays the cast sound of a user.
		/// </summary>
		/// <param name="user">The user.</param>
		void PlayCastAudio(Combatant user);
	}
}
