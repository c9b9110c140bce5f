using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// Plays an audio clip on a combatant's game object.
	/// </summary>
	public class PlayAudioCombatant : BaseData
	{
		/// <summary>
		/// The audio clip.
		/// </summary>
		[ORKEditorHelp("Audio Clip", "Select the audio clip that will be played.", "")]
		public AudioClip audioClip;

		/// <summary>
		/// The volume.
		/// </summary>
		[ORKEditorHelp("Volume", "The volume the audio clip is played at (0-1).", "")]
		[ORKEditorLimit(0.0f, 1.0f)]
		public float volume = 1;

		/// <summary>
		/// Creates the audio settings.
		/// </summary>
		public PlayAudioCombatant()
		{
		}

		/// <summary>
		/// Plays the audio clip on the combatant's audio source (if spawned).
		/// </summary>
		/// <param name="combatant">The combatant.</param>
		public void Play(Combatant combatant)
		{
			if(this.audioClip != null && combatant != null && combatant.GameObject != null)
			{
				AudioSource source = combatant.Object.GetAudioSource();
				if(source != null)
				{
					source.PlayOneShot(this.audioClip, this.volume);
				}
			}
		}
	}
}
