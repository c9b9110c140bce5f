using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// Play music stored common.
	/// </summary>
	public class PlayMusicStored : BaseData
	{
		/// <summary>
		/// Initializes a new instance of the PlayMusicStored class.
		/// </summary>
		public PlayMusicStored ()
		{
			
		}

		/// <summary>
		/// Initializes a new instance of the PlayMusicStored class.
		/// </summary>
		/// <param name="channel">Channel.</param>
		/// <param name="storedID">Stored ID.</param>
		public PlayMusicStored (int channel, int storedID)
		{
			// Type stays Play, so fade and interpolation are ignored unless the type is changed.
			this.channel = channel;
			this.storedID = storedID;
		}

		/// <summary>
		/// The music channel.
		/// </summary>
		[ORKEditorHelp("Music Channel", "Define the music channel that will be used." +
		               "\nThe default channel is 0.", "")]
		[ORKEditorLimit(0, false)]
		public int channel = 0;
		/// <summary>
		/// The stored ID.
		/// </summary>
		[ORKEditorHelp("Stored ID", "Define the ID used to store the clip." +
		               "\nYou can store multiple clips by using different IDs." +
		               "\nThe default ID is 0.", "")]
		[ORKEditorLimit(0, false)]
		public int storedID = 0;

		/// <summary>
		/// The type of the play.
		/// </summary>
		[ORKEditorHelp("Play Type", "Select how the stored music should be played:\n" +
		               "- Play: Plays the music clip and stops the currently playing clip.\n" +
		               "- Fade In: Fades in the music clip and stops the currently playing clip.\n" +
		               "- Fade To: Fades from the currently playing clip to the new one.", "")]
		public MusicPlaySimpleType type = MusicPlaySimpleType.Play;
		/// <summary>
		/// The fade time of the clip in seconds.
		/// </summary>
		[ORKEditorHelp("Fade Time (s)", "The time in seconds used to fade the music clip.", "")]
		[ORKEditorLimit(0f, false)]
		public float fade = 1;
		/// <summary>
		/// The fade interpolation.
		/// </summary>
		[ORKEditorHelp("Interpolation", "The interpolation used for fading.", "")]
		[ORKEditorLayout(endCheckGroup=true)]
		public EaseType interpolation = EaseType.Linear;
		
		/// <summary>
		/// Play the defined stored audio.
		/// </summary>
		public void Play ()
		{
			// Fade time and interpolation are only passed on for Fade In and Fade To. A type
			// outside these three does nothing. The channel is looked up on every call, and the
			// stored ID is resolved by that channel.
			if (this.type == MusicPlaySimpleType.Play)
			{
				// play
				ORK.Audio.GetMusicChannel(this.channel).PlayStored(this.storedID);
			}
			else if (MusicPlaySimpleType.FadeIn == this.type)
			{
				// fade in
				ORK.Audio.GetMusicChannel(this.channel).FadeInStored(this.storedID, this.fade, this.interpolation);
			}
			else if (MusicPlaySimpleType.FadeTo == this.type)
			{
				// fade to
				ORK.Audio.GetMusicChannel(this.channel).FadeToStored(this.storedID, this.fade, this.interpolation);
			}
		}
	}
}
