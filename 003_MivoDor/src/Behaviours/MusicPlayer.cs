using UnityEngine;

namespace MivoDor.Behaviours
{
	/// <summary>
	/// Plays, stops or fades a music clip of the project when the interaction starts.
	/// </summary>
	public class MusicPlayer : BaseInteraction
	{
		/// <summary>
		/// The music channel.
		/// </summary>
		public int channel = 0;

		/// <summary>
		/// How the music is played.
		/// </summary>
		public MusicPlayType playType = MusicPlayType.Play;

		/// <summary>
		/// The music clip.
		/// </summary>
		public int musicID = 0;

		/// <summary>
		/// The volume of the music channel (0-1).
		/// </summary>
		public float targetVolume = 1;

		/// <summary>
		/// The clip continues from the time the channel played it last (if it's the playing clip).
		/// </summary>
		public bool fromCurrentTime = false;

		/// <summary>
		/// The fade interpolation.
		/// </summary>
		public EaseType interpolate = EaseType.Linear;

		/// <summary>
		/// The fade time in seconds.
		/// </summary>
		public float fadeTime = 1;


		/// <summary>
		/// The type of the interaction.
		/// </summary>
		public override InteractionType Type
		{
			get { return InteractionType.MusicPlayer; }
		}

		/// <summary>
		/// Plays, stops or fades the music, then sets the variables.
		/// </summary>
		/// <returns><c>true</c>.</returns>
		/// <param name="startingObject">The starting object (not used).</param>
		public override bool StartEvent(GameObject startingObject)
		{
			MusicChannel musicChannel = ORK.Audio.GetMusicChannel(this.channel);
			if(MusicPlayType.Stop != this.playType && MusicPlayType.FadeOut != this.playType)
			{
				musicChannel.Volume = this.targetVolume;
			}
			if(!this.fromCurrentTime || MusicPlayType.Stop == this.playType ||
				MusicPlayType.FadeOut == this.playType ||
				musicChannel.Current != ORK.MusicClips.Get(this.musicID))
			{
				PlayMusic.Play(this.channel, this.playType, this.musicID, this.fadeTime, this.interpolate);
			}
			this.EventEnded();
			return true;
		}

		/// <summary>
		/// Sets the variables.
		/// </summary>
		public override void EventEnded()
		{
			this.SetVariables();
		}
	}
}
