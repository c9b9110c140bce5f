using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// Plays, stops or fades a music clip of the project on a music channel.
	/// </summary>
	public class PlayMusic : BaseData
	{
		/// <summary>
		/// The music channel.
		/// </summary>
		[ORKEditorHelp("Music Channel", "Define the music channel that will be used." +
			"\nThe default channel is 0.", "")]
		[ORKEditorLimit(0, false)]
		public int channel = 0;

		/// <summary>
		/// How the music is played.
		/// </summary>
		[ORKEditorHelp("Play Type", "Select how the music clip is played:\n" +
			"- Play: Plays the music clip.\n" +
			"- Stop: Stops the music.\n" +
			"- Fade In: Fades in the music clip.\n" +
			"- Fade Out: Fades out the music.\n" +
			"- Fade To: Fades from the playing music clip to the music clip.", "")]
		public MusicPlayType type = MusicPlayType.Play;

		/// <summary>
		/// The music clip.
		/// </summary>
		[ORKEditorHelp("Music Clip", "Select the music clip that will be played.", "")]
		[ORKEditorInfo(ORKDataType.MusicClips)]
		public int musicID = 0;

		/// <summary>
		/// The fade time in seconds.
		/// </summary>
		[ORKEditorHelp("Fade Time (s)", "The time in seconds used to fade the music.", "")]
		[ORKEditorLimit(0.0f, false)]
		public float fade = 1;

		/// <summary>
		/// The fade interpolation.
		/// </summary>
		[ORKEditorHelp("Interpolation", "The interpolation used for fading.", "")]
		public EaseType interpolation = EaseType.Linear;

		/// <summary>
		/// Creates the settings.
		/// </summary>
		public PlayMusic()
		{
		}

		/// <summary>
		/// Plays, stops or fades the music.
		/// </summary>
		public void Play()
		{
			PlayMusic.Play(this.channel, this.type, this.musicID, this.fade, this.interpolation);
		}

		/// <summary>
		/// Plays, stops or fades a music clip on a music channel.
		/// </summary>
		/// <param name="channel">The music channel.</param>
		/// <param name="type">How the music is played.</param>
		/// <param name="musicID">The music clip.</param>
		/// <param name="fade">The fade time in seconds.</param>
		/// <param name="interpolation">The fade interpolation.</param>
		public static void Play(int channel, MusicPlayType type, int musicID, float fade, EaseType interpolation)
		{
			MusicChannel musicChannel = ORK.Audio.GetMusicChannel(channel);
			if(MusicPlayType.Play == type)
			{
				musicChannel.Play(ORK.MusicClips.Get(musicID));
			}
			else if(MusicPlayType.Stop == type)
			{
				musicChannel.Stop();
			}
			else if(MusicPlayType.FadeIn == type)
			{
				musicChannel.FadeIn(ORK.MusicClips.Get(musicID), fade, interpolation);
			}
			else if(MusicPlayType.FadeOut == type)
			{
				musicChannel.FadeOut(fade, interpolation);
			}
			else if(MusicPlayType.FadeTo == type)
			{
				musicChannel.FadeTo(ORK.MusicClips.Get(musicID), fade, interpolation);
			}
		}
	}
}
