namespace MivoDor
{
	/// <summary>
	/// Plays an audio clip, or the combatant's sound of a sound type, on a combatant's game object.
	/// </summary>
	public class PlayAudioCombatant : PlayAudioCombatantForComponent
	{
		/// <summary>
		/// Creates the audio settings.
		/// </summary>
		public PlayAudioCombatant()
		{
		}
	}
}
