using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// A sound channel: an audio source that plays sounds, with its own (fadeable) volume.
	/// The audio source is created on a kept game object, unless a sound channel component sets one.
	/// </summary>
	public class SoundChannel
	{
		private AudioSource source;

		private float volume = 1;

		private float fadeStart = 1;

		private float fadeEnd = 1;

		private float fadeTime = 0;

		private float fadeElapsed = 0;

		/// <summary>
		/// Creates a sound channel.
		/// </summary>
		public SoundChannel()
		{
		}

		/// <summary>
		/// Gets or sets the audio source of the channel (created when first used).
		/// </summary>
		public AudioSource Source
		{
			get
			{
				if(this.source == null)
				{
					GameObject gameObject = new GameObject("_SoundChannel");
					GameObject.DontDestroyOnLoad(gameObject);
					this.source = gameObject.AddComponent<AudioSource>();
					this.source.playOnAwake = false;
					this.UpdateVolume();
				}
				return this.source;
			}
			set
			{
				this.source = value;
				if(this.source != null)
				{
					this.UpdateVolume();
				}
			}
		}

		/// <summary>
		/// Gets or sets the volume of the channel (0-1).
		/// </summary>
		public float Volume
		{
			get { return this.volume; }
			set
			{
				this.volume = Mathf.Clamp01(value);
				this.fadeTime = 0;
				this.UpdateVolume();
			}
		}

		private void UpdateVolume()
		{
			if(this.source != null)
			{
				this.source.volume = this.volume * ORK.Audio.SoundVolume;
			}
		}

		/// <summary>
		/// Plays an audio clip once.
		/// </summary>
		/// <param name="clip">The audio clip.</param>
		/// <param name="volumeScale">The volume of the clip (0-1).</param>
		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			if(clip != null)
			{
				this.Source.PlayOneShot(clip, volumeScale);
			}
		}

		/// <summary>
		/// Stops the channel.
		/// </summary>
		public void Stop()
		{
			if(this.source != null)
			{
				this.source.Stop();
			}
		}

		/// <summary>
		/// Fades the volume of the channel to a value over time.
		/// </summary>
		/// <param name="volume">The volume (0-1).</param>
		/// <param name="interpolation">The interpolation.</param>
		/// <param name="time">The time in seconds.</param>
		public void FadeVolume(float volume, EaseType interpolation, float time)
		{
			this.fadeStart = this.volume;
			this.fadeEnd = Mathf.Clamp01(volume);
			this.fadeTime = time;
			this.fadeElapsed = 0;
			if(time <= 0)
			{
				this.Volume = volume;
			}
		}

		/// <summary>
		/// Runs the volume fade.
		/// </summary>
		public void Tick()
		{
			if(this.fadeTime > 0)
			{
				this.fadeElapsed += ORK.Core.GUITimeDelta;
				this.volume = Mathf.Lerp(this.fadeStart, this.fadeEnd, this.fadeElapsed / this.fadeTime);
				if(this.fadeElapsed >= this.fadeTime)
				{
					this.fadeTime = 0;
				}
			}
			this.UpdateVolume();
		}
	}
}
