using System.Collections.Generic;
using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// A music channel: plays, fades and stores music clips on its own audio source (created on a
	/// kept game object when first used). Saved with save games.
	/// </summary>
	public class MusicChannel : ISaveData
	{
		private AudioSource source;

		private MusicClip current;

		private float volume = 1;

		private Dictionary<int, MusicClipStored> stored = new Dictionary<int, MusicClipStored>();

		// fading
		private float fade = 1;

		private float fadeStart = 1;

		private float fadeEnd = 1;

		private float fadeTime = 0;

		private float fadeElapsed = 0;

		private MusicClip fadeToClip;

		private float fadeToTime = 0;

		private bool stopAfterFade = false;

		private float volumeStart = 1;

		private float volumeEnd = 1;

		private float volumeTime = 0;

		private float volumeElapsed = 0;

		/// <summary>
		/// Creates a music channel.
		/// </summary>
		public MusicChannel()
		{
		}

		private AudioSource Source
		{
			get
			{
				if(this.source == null)
				{
					GameObject gameObject = new GameObject("_MusicChannel");
					GameObject.DontDestroyOnLoad(gameObject);
					this.source = gameObject.AddComponent<AudioSource>();
					this.source.playOnAwake = false;
				}
				return this.source;
			}
		}

		/// <summary>
		/// Gets the music clip that is played (null if none).
		/// </summary>
		public MusicClip Current
		{
			get { return this.current; }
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
				this.volumeTime = 0;
				this.UpdateVolume();
			}
		}

		private void UpdateVolume()
		{
			if(this.source != null)
			{
				this.source.volume = this.volume * this.fade * ORK.Audio.MusicVolume;
			}
		}


		#region Play
		/// <summary>
		/// Plays a music clip (stops the playing clip).
		/// </summary>
		/// <param name="clip">The music clip.</param>
		public void Play(MusicClip clip)
		{
			this.fadeTime = 0;
			this.fade = 1;
			this.stopAfterFade = false;
			this.fadeToClip = null;
			this.Start(clip, 0);
		}

		/// <summary>
		/// Plays a music clip of the project from a time with a volume.
		/// </summary>
		/// <param name="musicID">The music clip.</param>
		/// <param name="volume">The volume (0-1).</param>
		/// <param name="time">The time in seconds.</param>
		public void PlayFromTime(int musicID, float volume, float time)
		{
			this.Volume = volume;
			this.Play(ORK.MusicClips.Get(musicID));
			this.SetTime(time);
		}

		private void Start(MusicClip clip, float time)
		{
			this.current = clip;
			AudioSource source = this.Source;
			source.Stop();
			source.clip = clip != null ? clip.AudioClip : null;
			source.loop = clip != null && clip.loop;
			this.UpdateVolume();
			if(source.clip != null)
			{
				source.Play();
				source.time = time;
			}
		}

		/// <summary>
		/// Sets the time of the playing clip.
		/// </summary>
		/// <param name="time">The time in seconds.</param>
		public void SetTime(float time)
		{
			if(this.source != null && this.source.clip != null)
			{
				this.source.time = time;
			}
		}

		/// <summary>
		/// Stops the channel.
		/// </summary>
		public void Stop()
		{
			this.fadeTime = 0;
			this.fadeToClip = null;
			this.stopAfterFade = false;
			this.current = null;
			if(this.source != null)
			{
				this.source.Stop();
				this.source.clip = null;
			}
		}

		/// <summary>
		/// Fades in a music clip (stops the playing clip).
		/// </summary>
		/// <param name="clip">The music clip.</param>
		/// <param name="time">The fade time in seconds.</param>
		/// <param name="interpolation">The interpolation.</param>
		public void FadeIn(MusicClip clip, float time, EaseType interpolation)
		{
			this.Play(clip);
			this.StartFade(0, 1, time);
		}

		/// <summary>
		/// Fades out the playing clip and stops the channel.
		/// </summary>
		/// <param name="time">The fade time in seconds.</param>
		/// <param name="interpolation">The interpolation.</param>
		public void FadeOut(float time, EaseType interpolation)
		{
			this.fadeToClip = null;
			this.stopAfterFade = true;
			this.StartFade(this.fade, 0, time);
		}

		/// <summary>
		/// Fades from the playing clip to a new clip: the playing clip fades out in the first half
		/// of the time, the new clip fades in in the second half.
		/// </summary>
		/// <param name="clip">The music clip.</param>
		/// <param name="time">The fade time in seconds.</param>
		/// <param name="interpolation">The interpolation.</param>
		public void FadeTo(MusicClip clip, float time, EaseType interpolation)
		{
			if(this.current == null || this.source == null || !this.source.isPlaying)
			{
				this.FadeIn(clip, time, interpolation);
			}
			else
			{
				this.stopAfterFade = false;
				this.fadeToClip = clip;
				this.fadeToTime = time / 2;
				this.StartFade(this.fade, 0, time / 2);
			}
		}

		private void StartFade(float start, float end, float time)
		{
			this.fadeStart = start;
			this.fadeEnd = end;
			this.fadeElapsed = 0;
			this.fadeTime = time;
			if(time <= 0)
			{
				this.fadeElapsed = 1;
				this.fadeTime = 1;
				this.Tick();
			}
			else
			{
				this.fade = start;
				this.UpdateVolume();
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
			this.volumeStart = this.volume;
			this.volumeEnd = Mathf.Clamp01(volume);
			this.volumeElapsed = 0;
			this.volumeTime = time;
			if(time <= 0)
			{
				this.Volume = volume;
			}
		}

		/// <summary>
		/// Runs the fades and the loop times of the playing clip.
		/// </summary>
		public void Tick()
		{
			if(this.volumeTime > 0)
			{
				this.volumeElapsed += ORK.Core.GUITimeDelta;
				this.volume = Mathf.Lerp(this.volumeStart, this.volumeEnd, this.volumeElapsed / this.volumeTime);
				if(this.volumeElapsed >= this.volumeTime)
				{
					this.volumeTime = 0;
				}
			}
			if(this.fadeTime > 0)
			{
				this.fadeElapsed += ORK.Core.GUITimeDelta;
				this.fade = Mathf.Lerp(this.fadeStart, this.fadeEnd, this.fadeElapsed / this.fadeTime);
				if(this.fadeElapsed >= this.fadeTime)
				{
					this.fadeTime = 0;
					if(this.stopAfterFade)
					{
						this.Stop();
						this.fade = 1;
					}
					else if(this.fadeToClip != null)
					{
						MusicClip clip = this.fadeToClip;
						this.fadeToClip = null;
						this.Start(clip, 0);
						this.StartFade(0, 1, this.fadeToTime);
					}
				}
			}
			if(this.source != null)
			{
				this.UpdateVolume();
				if(this.current != null && this.source.isPlaying)
				{
					this.current.CheckLoop(this.source);
				}
			}
		}
		#endregion


		#region Stored
		/// <summary>
		/// Stores the playing clip and its time.
		/// </summary>
		/// <param name="storedID">The ID the clip is stored with.</param>
		public void StoreCurrent(int storedID)
		{
			this.stored[storedID] = new MusicClipStored(this.current,
				this.source != null ? this.source.time : 0);
		}

		/// <summary>
		/// Plays a stored clip from its stored time.
		/// </summary>
		/// <param name="storedID">The ID the clip is stored with.</param>
		public void PlayStored(int storedID)
		{
			MusicClipStored clip;
			if(this.stored.TryGetValue(storedID, out clip))
			{
				clip.Play(this);
			}
		}

		/// <summary>
		/// Fades in a stored clip from its stored time.
		/// </summary>
		/// <param name="storedID">The ID the clip is stored with.</param>
		/// <param name="time">The fade time in seconds.</param>
		/// <param name="interpolation">The interpolation.</param>
		public void FadeInStored(int storedID, float time, EaseType interpolation)
		{
			MusicClipStored clip;
			if(this.stored.TryGetValue(storedID, out clip))
			{
				clip.FadeIn(this, time, interpolation);
			}
		}

		/// <summary>
		/// Fades to a stored clip from its stored time.
		/// </summary>
		/// <param name="storedID">The ID the clip is stored with.</param>
		/// <param name="time">The fade time in seconds.</param>
		/// <param name="interpolation">The interpolation.</param>
		public void FadeToStored(int storedID, float time, EaseType interpolation)
		{
			MusicClipStored clip;
			if(this.stored.TryGetValue(storedID, out clip))
			{
				clip.FadeTo(this, time, interpolation);
			}
		}
		#endregion


		#region Save game
		/// <summary>
		/// Saves the playing clip, its time and the volume.
		/// </summary>
		public DataObject SaveGame()
		{
			DataObject data = new DataObject();
			data.Set("volume", this.volume);
			if(this.current != null)
			{
				data.Set("musicID", this.current.RealID);
				data.Set("time", this.source != null ? this.source.time : 0);
			}
			return data;
		}

		/// <summary>
		/// Loads the volume and plays the saved clip from its time.
		/// </summary>
		/// <param name="data">The save data.</param>
		public void LoadGame(DataObject data)
		{
			if(data != null)
			{
				data.Get("volume", ref this.volume);
				int musicID = -1;
				data.Get("musicID", ref musicID);
				if(musicID >= 0 && musicID < ORK.MusicClips.Count)
				{
					float time = 0;
					data.Get("time", ref time);
					this.Play(ORK.MusicClips.Get(musicID));
					this.SetTime(time);
				}
				else
				{
					this.Stop();
				}
			}
		}
		#endregion
	}
}
