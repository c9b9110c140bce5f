using UnityEngine;

namespace MivoDor.Behaviours
{
	/// <summary>
	/// Uses an audio source as a sound channel: sounds played on the channel use this audio source.
	/// </summary>
	public class SoundChannelComponent : MonoBehaviour
	{
		/// <summary>
		/// The sound channel.
		/// </summary>
		public int channel = 0;

		/// <summary>
		/// The audio source (the game object's audio source if none is set).
		/// </summary>
		public AudioSource audioSource;


		/// <summary>
		/// Sets the audio source as the sound channel's audio source.
		/// </summary>
		protected virtual void Awake()
		{
			if(this.audioSource == null)
			{
				this.audioSource = this.GetComponent<AudioSource>();
			}
			if(this.audioSource != null)
			{
				ORK.Audio.GetSoundChannel(this.channel).Source = this.audioSource;
			}
		}

		/// <summary>
		/// Plays an audio clip once on the sound channel.
		/// </summary>
		/// <returns><c>true</c> if the clip was played.</returns>
		/// <param name="clip">The audio clip.</param>
		/// <param name="volume">The volume of the clip (0-1).</param>
		public bool PlayOneShot(AudioClip clip, float volume)
		{
			if(clip != null && this.audioSource != null)
			{
				ORK.Audio.GetSoundChannel(this.channel).PlayOneShot(clip, volume);
				return true;
			}
			return false;
		}
	}
}
