using System.Collections.Generic;
using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// Holds the music and sound channels and the global, music and sound volumes (with fades);
	/// saved with save games.
	/// </summary>
	public class AudioHandler
	{
		private static AudioHandler instance;

		private List<MusicChannel> musicChannels = new List<MusicChannel>();

		private List<SoundChannel> soundChannels = new List<SoundChannel>();

		private float globalVolume = 1;

		private float musicVolume = 1;

		private float soundVolume = 1;

		private FloatFader globalFade;

		private FloatFader musicFade;

		private FloatFader soundFade;

		private AudioHandler()
		{
		}

		/// <summary>
		/// The audio handler instance, created on first use.
		/// </summary>
		public static AudioHandler Instance
		{
			get
			{
				if(instance == null)
				{
					instance = new AudioHandler();
				}
				return instance;
			}
		}

		/// <summary>
		/// Resets the channels, volumes and fades.
		/// </summary>
		public void Init()
		{
			this.StopMusic();
			this.musicChannels.Clear();
			this.soundChannels.Clear();
			this.globalFade = null;
			this.musicFade = null;
			this.soundFade = null;
			this.GlobalVolume = 1;
			this.musicVolume = 1;
			this.soundVolume = 1;
		}

		#region Channels
		/// <summary>
		/// Returns the music channel with the index, created when first used.
		/// </summary>
		public MusicChannel GetMusicChannel(int index)
		{
			while(this.musicChannels.Count <= index)
			{
				this.musicChannels.Add(new MusicChannel());
			}
			return this.musicChannels[index];
		}

		/// <summary>
		/// Returns the sound channel with the index, created when first used.
		/// </summary>
		public SoundChannel GetSoundChannel(int index)
		{
			while(this.soundChannels.Count <= index)
			{
				this.soundChannels.Add(new SoundChannel());
			}
			return this.soundChannels[index];
		}

		/// <summary>
		/// Stops the music of all music channels.
		/// </summary>
		public void StopMusic()
		{
			for(int i = 0; i < this.musicChannels.Count; i++)
			{
				this.musicChannels[i].Stop();
			}
		}
		#endregion

		#region Volumes
		/// <summary>
		/// The global volume (of the audio listener).
		/// </summary>
		public float GlobalVolume
		{
			get { return this.globalVolume; }
			set
			{
				this.globalVolume = Mathf.Clamp01(value);
				AudioListener.volume = this.globalVolume;
			}
		}

		/// <summary>
		/// The volume of all music.
		/// </summary>
		public float MusicVolume
		{
			get { return this.musicVolume; }
			set { this.musicVolume = Mathf.Clamp01(value); }
		}

		/// <summary>
		/// The volume of all sounds.
		/// </summary>
		public float SoundVolume
		{
			get { return this.soundVolume; }
			set { this.soundVolume = Mathf.Clamp01(value); }
		}

		/// <summary>
		/// Fades the global volume to a value over time.
		/// </summary>
		public void FadeGlobalVolume(float volume, EaseType interpolation, float time)
		{
			this.globalFade = new FloatFader(interpolation, time);
			this.globalFade.Start(this.globalVolume, volume);
		}

		/// <summary>
		/// Fades the music volume to a value over time.
		/// </summary>
		public void FadeMusicVolume(float volume, EaseType interpolation, float time)
		{
			this.musicFade = new FloatFader(interpolation, time);
			this.musicFade.Start(this.musicVolume, volume);
		}

		/// <summary>
		/// Fades the sound volume to a value over time.
		/// </summary>
		public void FadeSoundVolume(float volume, EaseType interpolation, float time)
		{
			this.soundFade = new FloatFader(interpolation, time);
			this.soundFade.Start(this.soundVolume, volume);
		}
		#endregion

		#region Tick
		/// <summary>
		/// Runs the volume fades and the channels.
		/// </summary>
		public void Tick()
		{
			float delta = ORK.Core.GUITimeDelta;
			if(this.globalFade != null)
			{
				float volume = this.globalVolume;
				this.globalFade.Fade(ref volume, delta);
				this.GlobalVolume = volume;
				if(!this.globalFade.Fading)
				{
					this.globalFade = null;
				}
			}
			if(this.musicFade != null)
			{
				float volume = this.musicVolume;
				this.musicFade.Fade(ref volume, delta);
				this.MusicVolume = volume;
				if(!this.musicFade.Fading)
				{
					this.musicFade = null;
				}
			}
			if(this.soundFade != null)
			{
				float volume = this.soundVolume;
				this.soundFade.Fade(ref volume, delta);
				this.SoundVolume = volume;
				if(!this.soundFade.Fading)
				{
					this.soundFade = null;
				}
			}
			for(int i = 0; i < this.musicChannels.Count; i++)
			{
				this.musicChannels[i].Tick();
			}
			for(int i = 0; i < this.soundChannels.Count; i++)
			{
				this.soundChannels[i].Tick();
			}
		}
		#endregion

		#region Save game
		/// <summary>
		/// Stores the volumes and the music channels.
		/// </summary>
		public DataObject SaveGame()
		{
			DataObject data = new DataObject();
			data.Set("globalVolume", this.globalVolume);
			data.Set("musicVolume", this.musicVolume);
			data.Set("soundVolume", this.soundVolume);
			DataObject[] channels = new DataObject[this.musicChannels.Count];
			for(int i = 0; i < channels.Length; i++)
			{
				channels[i] = this.musicChannels[i].SaveGame();
			}
			data.Set("musicChannels", channels);
			return data;
		}

		/// <summary>
		/// Loads the volumes and the music channels.
		/// </summary>
		public void LoadGame(DataObject data)
		{
			if(data != null)
			{
				float volume = this.globalVolume;
				data.Get("globalVolume", ref volume);
				this.GlobalVolume = volume;
				data.Get("musicVolume", ref this.musicVolume);
				data.Get("soundVolume", ref this.soundVolume);
				DataObject[] channels = data.GetFileArray("musicChannels");
				if(channels != null)
				{
					for(int i = 0; i < channels.Length; i++)
					{
						this.GetMusicChannel(i).LoadGame(channels[i]);
					}
				}
			}
		}
		#endregion
	}
}
