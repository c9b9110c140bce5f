using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// Plays an audio clip.
	/// </summary>
	public class PlayAudioSettings : BaseData
	{
		[ORKEditorHelp("Play One Shot", "The audio clip is played once without replacing the audio source's clip.\n" +
			"If disabled, the clip is set as the audio source's clip and played.", "")]
		public bool playOneShot = true;

		[ORKEditorHelp("Volume", "The volume used to play the audio clip.", "")]
		[ORKEditorLimit(0.0f, 1.0f)]
		public float volume = 1.0f;

		[ORKEditorHelp("Loop", "The audio clip is looped.", "")]
		[ORKEditorLayout("playOneShot", false, endCheckGroup = true)]
		public bool loop = false;

		/// <summary>
		/// Initializes a new instance of the <see cref="PlayAudioSettings"/> class.
		/// </summary>
		public PlayAudioSettings() : base()
		{
		}

		/// <summary>
		/// Plays an audio clip on an audio source.
		/// </summary>
		/// <returns>The length of the clip in seconds.</returns>
		/// <param name="source">The audio source.</param>
		/// <param name="clip">The audio clip.</param>
		public float PlayAudio(AudioSource source, AudioClip clip)
		{
			if(this.playOneShot)
			{
				source.PlayOneShot(clip, this.volume);
			}
			else
			{
				source.clip = clip;
				source.volume = this.volume;
				source.loop = this.loop;
				source.Play();
			}
			return clip.length;
		}

		/// <summary>
		/// Plays an audio clip on a sound channel.
		/// </summary>
		/// <returns>The length of the clip in seconds.</returns>
		/// <param name="channel">The sound channel.</param>
		/// <param name="clip">The audio clip.</param>
		public float PlayAudio(SoundChannel channel, AudioClip clip)
		{
			if(this.playOneShot)
			{
				channel.PlayOneShot(clip, this.volume);
				return clip.length;
			}
			return this.PlayAudio(channel.Source, clip);
		}
	}
}
